/*
 * Copies each eBay item's return policy fields into a return-policy profile object keyed by the
 * item's ID. Items without a return policy get no entry, so the result can hold fewer entries than
 * the input.
 */
namespace Main.DatabaseManager
{
    using eBayAPIManager.ebaySvc;
    using Main.DataObject;
    using System.Collections.Generic;
    
    public class eBayListingReturnPolicyProfileBuilderType
    {        
        /// <summary>
        /// Values are copied one-to-one with no normalisation; a repeated ItemID among items with
        /// policies makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public static Dictionary<string, ReturnPolicyProfileDOType> CreateListingReturnPolicyProfileDOs(ItemType[] items)
        {
            Dictionary<string, ReturnPolicyProfileDOType> returnPolicyProfileDictionary = 
                new Dictionary<string, ReturnPolicyProfileDOType>();

            foreach(ItemType item in items)
            {
                // Items lacking a ReturnPolicy are left out rather than stored with an empty
                // profile.
                if (item.ReturnPolicy == null)
                {
                    continue;
                }

                ReturnPolicyProfileDOType returnPolicyProfile = new ReturnPolicyProfileDOType();
                returnPolicyProfile.Description = item.ReturnPolicy.Description;
                returnPolicyProfile.RefundOption = item.ReturnPolicy.RefundOption;
                returnPolicyProfile.ReturnsAcceptedOption = item.ReturnPolicy.ReturnsAcceptedOption;
                returnPolicyProfile.ReturnsWithinOption = item.ReturnPolicy.ReturnsWithinOption;
                returnPolicyProfile.ShippingCostPaidByOption = item.ReturnPolicy.ShippingCostPaidByOption;
                returnPolicyProfile.WarrantyDurationOption = item.ReturnPolicy.WarrantyDurationOption;
                returnPolicyProfile.WarrantyOfferedOption = item.ReturnPolicy.WarrantyOfferedOption;
                returnPolicyProfile.WarrantyTypeOption = item.ReturnPolicy.WarrantyTypeOption;
                returnPolicyProfile.RestockingFeeValueOption = item.ReturnPolicy.RestockingFeeValueOption;

                returnPolicyProfileDictionary.Add(item.ItemID, returnPolicyProfile);
            }

            return returnPolicyProfileDictionary;
        }
    }
}
