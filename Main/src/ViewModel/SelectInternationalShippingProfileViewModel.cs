/*
 * Shows the international part of one shipping profile. Initialize copies the shipping type and
 * handling cost out of a profile row and loads that profile's international shipping services into
 * ShippingPolicyInfoServices as a DataView for binding. Each property raises a change notification
 * only when its value actually changes.
 */
using System.Data;
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DataObject;
using Main.Helper;
using System;

namespace Main.ViewModel
{
    public class SelectInternationalShippingProfileViewModel : BaseViewModel
    {
        string _shippingType;
        public string ShippingType
        {
            get
            {
                return _shippingType;
            }
            private set
            {
                if (_shippingType != value)
                {
                    _shippingType = value;
                    OnPropertyChanged("ShippingType");
                }
            }
        }

        string _globalShipping;
        public string GlobalShipping
        {
            get
            {
                return _globalShipping;
            }
            private set
            {
                if (_globalShipping != value)
                {
                    _globalShipping = value;
                    OnPropertyChanged("GlobalShipping");
                }
            }
        }

        decimal _handlingCost;
        public decimal HandlingCost
        {
            get
            {
                return _handlingCost;
            }
            private set
            {
                if (_handlingCost != value)
                {
                    _handlingCost = value;
                    OnPropertyChanged("HandlingCost");
                }
            }
        }

        System.Data.DataView _shippingPolicyInfoServices;
        public System.Data.DataView ShippingPolicyInfoServices
        {
            get
            {
                return _shippingPolicyInfoServices;
            }
            set
            {
                if (_shippingPolicyInfoServices != value)
                {
                    _shippingPolicyInfoServices = value;
                    OnPropertyChanged("ShippingPolicyInfoServices");
                }
            }
        }

        public SelectInternationalShippingProfileViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Select International Shipping Profile";
        }

        /// <summary>
        /// A null row leaves every property as it was.
        /// </summary>
        public void Initialize(DataRowView drShippingProfile)
        {
            if (drShippingProfile != null)
            {
                // Convert.ToString turns a DBNull shipping type into an empty string.
                ShippingType = Convert.ToString(drShippingProfile["InternationalShippingType"]);
                // A DBNull handling cost is skipped, so the earlier value stays.
                if (drShippingProfile["InternationalPackagingHandlingCosts"] != DBNull.Value)
                {
                    HandlingCost = Convert.ToDecimal(drShippingProfile["InternationalPackagingHandlingCosts"]);
                }
                string eBayUserID = drShippingProfile["eBayUserID"] as string;
                // SiteID must be a SiteCodeType member name, and ProfileID must be present because
                // .Value throws otherwise. Together with eBayUserID they select the services that
                // DbManager returns.
                SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), drShippingProfile["SiteID"] as string);
                long? ProfileID = drShippingProfile["ProfileID"] as long?;

                ShippingPolicyInfoServices = DbManager.GetAllInternationalShippingPolicyInfoService(eBayUserID, siteCode, ProfileID.Value).AsDataView();
            }
        }
    }
}
