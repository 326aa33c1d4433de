/*
 * Describes one template page with a DisplaySequence number, a background image, an optional
 * IsTopLayer flag, and lists of page texts and page pictures.
 */
using System.Collections.Generic;

namespace MiroLia.Moblile.Shared.Entities
{
        public class TemplatePage
    {
        public int TemplatePageId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int DisplaySequence { get; set; }
        public string BackgroundImage { get; set; }
        public bool? IsTopLayer { get; set; } // top layer is on top of the photo prints
        public IList<TemplatePageText> TemplatePageTexts { get; set; }
        public IList<TemplatePagePicture> TemplatePagePictures { get; set; }    
    }
}
