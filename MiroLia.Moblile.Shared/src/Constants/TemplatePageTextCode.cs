/*
 * Names the kinds of template page text, covering baby details, wedding names and date, and static
 * text, and gathers all nine codes in one list.
 */
using System.Collections.Generic;

namespace MiroLia.Moblile.Shared.Constants
{
    public class TemplatePageTextCode
    {
        /// <summary>
        /// Holds the nine codes in declaration order; because they are const, the initializer can
        /// use them before they are declared. It is a public mutable field, so any change to it is
        /// seen by every reader.
        /// </summary>
        public static List<string> List = new List<string> { 
            TemplatePageTextCode.BabyName, 
            TemplatePageTextCode.BabyBirthDate, 
            TemplatePageTextCode.BabyBirthTime, 
            TemplatePageTextCode.BabyWeight, 
            TemplatePageTextCode.WeddingNameHer, 
            TemplatePageTextCode.WeddingNameHis, 
            TemplatePageTextCode.WeddingNameHerANdHis, 
            TemplatePageTextCode.WeddingDate, 
            TemplatePageTextCode.StaticText };

        public const string BabyName = "BabyName";
        public const string BabyBirthDate = "BabyBirthDate";
        public const string BabyBirthTime = "BabyBirthTime";
        public const string BabyWeight = "BabyWeight";
        public const string WeddingNameHer = "WeddingNameHer";
        public const string WeddingNameHis = "WeddingNameHis";
        public const string WeddingNameHerANdHis = "WeddingNameHerANdHis";
        public const string WeddingDate = "WeddingDate";
        public const string StaticText = "StaticText";

    }
}
