/*
 * Baby details with display texts: the date reuses WeddingDetails' DateMarriedDisplay by putting
 * the birth date into DateMarried, and the time shows as 24-hour, e.g. 14:05, or null when unset.
 */
using System;

namespace MiroLia.Moblile.Shared.Entities
{
    public class BabyDetails
    {
        public string BabyName { get; set; }
        public DateTime? BabyBirthDate { get; set; }
        public DateTime? BabyBirthTime { get; set; }
        public string BabyWeight { get; set; }

        public string BabyNameDisplay => BabyName;
        public string BabyBirthDateDisplay => new WeddingDetails { DateMarried = BabyBirthDate }.DateMarriedDisplay;
        public string BabyBirthTimeDisplay => BabyBirthTime.HasValue ? $"{BabyBirthTime.Value:HH:mm}" : null;
        public string BabyWeightDisplay => BabyWeight;
    }
}
