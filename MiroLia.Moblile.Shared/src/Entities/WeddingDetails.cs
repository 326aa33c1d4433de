/*
 * Holds a couple's names and an optional wedding date, and formats that date as an ordinal day
 * followed by month and year.
 */
using System;

namespace MiroLia.Moblile.Shared.Entities
{
    public class WeddingDetails
    {
        public string HerName { get; set; }
        public string HisName { get; set; }
        public DateTime? DateMarried { get; set; }

        public string DateMarriedDisplay
        {
            get
            {
                if (!DateMarried.HasValue)
                    return null;           

                // dd always gives two digits, so day 3 yields 03rd followed by the full month name
                // and year in the current culture.
                var val = $"{DateMarried.Value:dd}{GetDaySuffix(DateMarried.Value.Day)} {DateMarried.Value:MMMM yyyy}";
                // Dropping the leading zero turns 03rd into 3rd; days 10 and up never start with
                // 0.
                if (val.StartsWith("0"))
                    return val.Substring(1);

                return val;
            }
        }

        /// <summary>
        /// Days 11, 12 and 13 fall to the default, giving 11th, 12th and 13th rather than 11st.
        /// </summary>
        private string GetDaySuffix(int day)
        {
            switch (day)
            {
                case 1:
                case 21:
                case 31:
                    return "st";
                case 2:
                case 22:
                    return "nd";
                case 3:
                case 23:
                    return "rd";
                default:
                    return "th";
            }
        }
    }
}
