/*
 * Holds per-site settings as a data object derived from BaseDOType: a site code from the service
 * enum, a category version number, reserve-price rules, an attribute system version string and a
 * last-updated time. Each property wraps its own field, and each setter assigns only when the
 * value differs and calls no other code.
 */
using Common;
using Common.DataObject;
using eBayAPIManager.ebaySvc;
using System;

namespace Main.DataObject
{
    public class SitePropertiesDOType : BaseDOType
    {
        /// <summary>
        /// An enum field, so a new instance holds the enum's default value until SiteCode is set.
        /// </summary>
        private SiteCodeType _siteCode;

        public SiteCodeType SiteCode
        {
            get { return _siteCode; }
            set
            {
                if (_siteCode != value)
                {
                    _siteCode = value;
                }
            }
        }

        /// <summary>
        /// A plain long, so 0 is the value before anything is assigned, and a reader cannot tell an
        /// unset version from a stored 0.
        /// </summary>
        private long _latestCategoryVersion;

        public long LatestCategoryVersion
        {
            get { return _latestCategoryVersion; }
            set
            {
                if (_latestCategoryVersion != value)
                {
                    _latestCategoryVersion = value;
                }
            }
        }

        private double? _minimumReservePrice;

        public double? MinimumReservePrice
        {
            get { return _minimumReservePrice; }
            set
            {
                if (_minimumReservePrice != value)
                {
                    _minimumReservePrice = value;
                }
            }
        }

        /// <summary>
        /// Both reserve flags are nullable, so null is distinct from false; each is set on its own,
        /// and neither setter consults MinimumReservePrice.
        /// </summary>
        private bool? _reduceReserveAllowed;

        public bool? ReduceReserveAllowed
        {
            get { return _reduceReserveAllowed; }
            set
            {
                if (_reduceReserveAllowed != value)
                {
                    _reduceReserveAllowed = value;
                }
            }
        }

        private bool? _reservePriceAllowed;

        public bool? ReservePriceAllowed
        {
            get { return _reservePriceAllowed; }
            set
            {
                if (_reservePriceAllowed != value)
                {
                    _reservePriceAllowed = value;
                }
            }
        }

        private string _attributeSystemVersion;

        public string AttributeSystemVersion
        {
            get { return _attributeSystemVersion; }
            set
            {
                if (_attributeSystemVersion != value)
                {
                    _attributeSystemVersion = value;
                }
            }
        }

        /// <summary>
        /// Nullable DateTime uses lifted equality, so moving from null to any time, or between two
        /// times that differ by a single tick, assigns the new value.
        /// </summary>
        private DateTime? _lastUpdatedOn;

        public DateTime? LastUpdatedOn
        {
            get { return _lastUpdatedOn; }
            set
            {
                if (_lastUpdatedOn != value)
                {
                    _lastUpdatedOn = value;
                }
            }
        }
    }
}
