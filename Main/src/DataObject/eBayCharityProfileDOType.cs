/*
 * Holds one charity a listing donates to, as a data object derived from BaseDOType, with no logic
 * of its own.
 */
using Common.DataObject;

namespace Main.DataObject
{
    /// <summary>
    /// The charity a listing donates to (CharityProfiles table).
    /// </summary>
    public class eBayCharityProfileDOType : BaseDOType
    {
        public long CharityProfileID { get; set; }
        public string CharityID { get; set; }
        public string CharityName { get; set; }
        /// <summary>
        /// Nullable, so a missing number stays null rather than reading as zero.
        /// </summary>
        public int? CharityNumber { get; set; }
        public float? DonationPercent { get; set; }
        public string LogoURL { get; set; }
        public string Status { get; set; }
    }
}
