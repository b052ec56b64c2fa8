/*
 * Shows one domestic shipping profile row together with the shipping services stored for it.
 * Initialize takes the profile row, reads the user, site and profile ID from it, and loads the
 * matching service rows from the local database as a view. A null row leaves the service list as
 * it was.
 */
using System;
using System.Data;

using eBayAPIManager.ebaySvc;
using Main.Helper;
using Main.DatabaseManager;

namespace Main.ViewModel
{
    public class SelectDomesticShippingProfileViewModel : BaseViewModel
    {
        /// <summary>
        /// Public field; writing to it directly skips the ShippingProfile change notice.
        /// </summary>
        public DataRowView _drShippingProfile;
        public DataRowView ShippingProfile
        {
            get { return _drShippingProfile; }
            private set
            {
                if (_drShippingProfile != value)
                {
                    _drShippingProfile = value;
                    OnPropertyChanged("ShippingProfile");
                }
            }
        }

        DataView _shippingPolicyInfoServices;
        public DataView ShippingPolicyInfoServices
        {
            get { return _shippingPolicyInfoServices; }
            set
            {
                if (_shippingPolicyInfoServices != value)
                {
                    _shippingPolicyInfoServices = value;
                    OnPropertyChanged("ShippingPolicyInfoServices");
                }
            }
        }

        public SelectDomesticShippingProfileViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Select Domestic Shipping Profile";
        }

        public void Initialize(DataRowView drShippingProfile)
        {
            ShippingProfile = drShippingProfile;

            if (ShippingProfile != null)
            {
                String eBayUserId = drShippingProfile["eBayUserID"] as String;
                // Enum.Parse throws when SiteID does not hold a SiteCodeType name.
                SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), drShippingProfile["SiteID"] as String);
                // Throws InvalidOperationException when ProfileID is DBNull or not stored as a
                // long.
                long profileId = (drShippingProfile["ProfileID"] as long?).Value;
              
                ShippingPolicyInfoServices = (DbManager.GetAllDomesticShippingPolicyInfoService(eBayUserId, siteCode, profileId)).AsDataView();
            }
        }
    }
}
