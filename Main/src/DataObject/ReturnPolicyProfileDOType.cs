/*
 * A plain data holder for a return policy profile: a numeric ID plus ten string settings, each a
 * private field behind a get/set property with no checks. SameAs compares nine of the strings,
 * leaving out ReturnProfileID and Name, so two profiles with different IDs or names can still
 * count as the same.
 */
using System;

namespace Main.DataObject
{
    public class ReturnPolicyProfileDOType
    {
        /// <summary>
        /// Backs ReturnProfileID; it defaults to 0 until set, and SameAs does not read it.
        /// </summary>
        private long ppReturnProfileID;

        public long ReturnProfileID
        {
            get { return ppReturnProfileID; }
            set { ppReturnProfileID = value; }
        }

        /// <summary>
        /// Backs Name; like the ID, it is not part of the SameAs comparison.
        /// </summary>
        private string ppName;

        public string Name
        {
            get { return ppName; }
            set { ppName = value; }
        }

        private string ppDescription;

        public string Description
        {
            get { return ppDescription; }
            set { ppDescription = value; }
        }

        private string ppRefundOption;

        public string RefundOption
        {
            get { return ppRefundOption; }
            set { ppRefundOption = value; }
        }

        private string ppReturnsAcceptedOption;

        public string ReturnsAcceptedOption
        {
            get { return ppReturnsAcceptedOption; }
            set { ppReturnsAcceptedOption = value; }
        }

        private string ppReturnsWithinOption;

        public string ReturnsWithinOption
        {
            get { return ppReturnsWithinOption; }
            set { ppReturnsWithinOption = value; }
        }

        private string ppShippingCostPaidByOption;

        public string ShippingCostPaidByOption
        {
            get { return ppShippingCostPaidByOption; }
            set { ppShippingCostPaidByOption = value; }
        }

        private string ppWarrantyDurationOption;
        
        public string WarrantyDurationOption
        {
            get { return ppWarrantyDurationOption; }
            set { ppWarrantyDurationOption = value; }
        }

        private string ppWarrantyOfferedOption;
        
        public string WarrantyOfferedOption
        {
            get { return ppWarrantyOfferedOption; }
            set { ppWarrantyOfferedOption = value; }
        }

        private string ppWarrantyTypeOption;

        public string WarrantyTypeOption
        {
            get { return ppWarrantyTypeOption; }
            set { ppWarrantyTypeOption = value; }
        }

        private string ppRestockingFeeValueOption;

        public string RestockingFeeValueOption
        {
            get { return ppRestockingFeeValueOption; }
            set { ppRestockingFeeValueOption = value; }
        }

        /// <summary>
        /// check return policy to compare
        /// </summary>
        public bool SameAs(ReturnPolicyProfileDOType anotherProfile)
        {
            // Equals is called on the argument's value, so a null argument or a null field on the
            // argument throws NullReferenceException. A null only on this object's side makes
            // Equals return false.
            if (!anotherProfile.Description.Equals(this.Description)) return false;
            if (!anotherProfile.RefundOption.Equals(this.RefundOption)) return false;
            if (!anotherProfile.ReturnsAcceptedOption.Equals(this.ReturnsAcceptedOption)) return false;
            if (!anotherProfile.ReturnsWithinOption.Equals(this.ReturnsWithinOption)) return false;
            if (!anotherProfile.ShippingCostPaidByOption.Equals(this.ShippingCostPaidByOption)) return false;
            if (!anotherProfile.WarrantyDurationOption.Equals(this.WarrantyDurationOption)) return false;
            if (!anotherProfile.WarrantyOfferedOption.Equals(this.WarrantyOfferedOption)) return false;
            if (!anotherProfile.WarrantyTypeOption.Equals(this.WarrantyTypeOption)) return false;
            if (!anotherProfile.RestockingFeeValueOption.Equals(this.RestockingFeeValueOption)) return false;
            // Reached only when all nine compared strings match exactly.
            return true;
        }
    }
}
