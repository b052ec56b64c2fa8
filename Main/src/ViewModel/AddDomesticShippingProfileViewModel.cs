/*
 * Backs an editor for the domestic part of a shipping profile: a shipping type (flat, calculated
 * or freight), four ordered service slots with costs and surcharges, a handling time, a handling
 * cost and a package. SetSite loads the site's service, handling-time and package lists from the
 * database and re-selects earlier choices by their stored values. Initialize fills the editor from
 * a stored profile row plus its per-service rows, and AddProfile resets it for a new profile.
 * Slots are kept contiguous: after initialization, clearing one shifts the later ones up, and a
 * slot becomes selectable only once the one before it is filled. PopulateShippingProfile writes
 * the current state into a ShippingPolicyInfo, and SetSite must run before any type flag is set
 * true, because those setters filter AvailableShippingServices.
 */
using System;
using System.Data;
using System.Linq;
using Main.Helper;
using eBayAPIManager;
using eBayAPIManager.SellerProfilesManagementService;
using Main.DatabaseManager;

namespace Main.ViewModel
{
    /// <summary>
    /// Many getters here are derived values with no setter, so they refresh in the UI only because
    /// the setters that affect them raise their names explicitly through the base class's
    /// OnPropertyChanged.
    /// </summary>
    public class AddDomesticShippingProfileViewModel : BaseViewModel
    {
        /// <summary>
        /// Each removal command only nulls a slot through its property setter, so removing a slot
        /// from the UI gets the same shift-up behaviour as clearing it in code.
        /// </summary>
        private RelayCommand _removeAllShippingServicesCommand;
        private RelayCommand _removeShippingService1Command;
        private RelayCommand _removeShippingService2Command;
        private RelayCommand _removeShippingService3Command;
        private RelayCommand _removeShippingService4Command;


        /// <summary>
        /// Setting one of these true clears the other two, so at most one is true after a true
        /// assignment; setting one false leaves all three false until another is chosen.
        /// </summary>
        private bool _isFlat;
        private bool _isCalculated;
        private bool _isFreight;

        /// <summary>
        /// The site's service list, narrowed by RowFilter to the current type; the slot fields hold
        /// rows of this view, and their ShippingService and SurchargeApplicable columns are read
        /// when exporting.
        /// </summary>
        private DataView _availableShippingServices;
        private DataRowView _shippingService1;
        private DataRowView _shippingService2;
        private DataRowView _shippingService3;
        private DataRowView _shippingService4;
        private bool _isFirstServiceFree;

        /// <summary>
        /// Null means not entered; the flat export sends a null cost or additional cost as 0.
        /// </summary>
        private Double? _shippingCost1;        
        private Double? _shippingCost2;
        private Double? _shippingCost3;
        private Double? _shippingCost4;

        private Double? _additionalShippingCost1;
        private Double? _additionalShippingCost2;
        private Double? _additionalShippingCost3;
        private Double? _additionalShippingCost4;

        /// <summary>
        /// A surcharge is sent only when its slot's service row marks SurchargeApplicable true and
        /// a value is present.
        /// </summary>
        private Double? _surcharge1;
        private Double? _surcharge2;
        private Double? _surcharge3;
        private Double? _surcharge4;

        /// <summary>
        /// Handling times and packages are rows from the site's eBay details tables, remembered and
        /// matched again through their ExtraInfo column.
        /// </summary>
        private DataView _availableHandlingTimes;
        private DataRowView _handlingTime;
        private Double? _handlingCost;
        private bool _getItFast;

        private DataView _availableShippingPackages;
        private DataRowView _selectedShippingPackage;

        /// <summary>
        /// Starts false, so the slot setters never shift slots until the first SetSite call has
        /// finished.
        /// </summary>
        private bool _initializationCompleted = false;
        /// <summary>
        /// Owner and site of the profile being edited; Initialize and AddProfile set them, and
        /// Initialize uses both to load the per-service rows.
        /// </summary>
        private string _eBayUserID = null;
        private eBayAPIManager.ebaySvc.SiteCodeType _siteCode;
        private bool shippingIrregular;

        /// <summary>
        /// Created on first read and cached, so every binding that reads the property gets the same
        /// command instance.
        /// </summary>
        public RelayCommand RemoveAllShippingServicesCommand
        {
            get
            {
                if (_removeAllShippingServicesCommand == null)
                {
                    _removeAllShippingServicesCommand = new RelayCommand(p => this.RemoveAllShippingServices());
                }
                return _removeAllShippingServicesCommand;
            }
        }

        /// <summary>
        /// Clears slot 1; after initialization the later slots move up, so services A, B, C in
        /// slots 1 to 3 become B, C with slot 3 empty.
        /// </summary>
        public RelayCommand RemoveShippingService1Command
        {
            get
            {
                if (_removeShippingService1Command == null)
                {
                    _removeShippingService1Command = new RelayCommand(p => this.RemoveShippingService1());
                }
                return _removeShippingService1Command;
            }
        }

        /// <summary>
        /// Clears slot 2; with A, B, C, D filled the result is A, C, D and an empty slot 4, with
        /// each slot's costs moving along with its service.
        /// </summary>
        public RelayCommand RemoveShippingService2Command
        {
            get
            {
                if (_removeShippingService2Command == null)
                {
                    _removeShippingService2Command = new RelayCommand(p => this.RemoveShippingService2());
                }
                return _removeShippingService2Command;
            }
        }

        /// <summary>
        /// Clears slot 3; with A, B, C, D filled the result is A, B, D and an empty slot 4.
        /// </summary>
        public RelayCommand RemoveShippingService3Command
        {
            get
            {
                if (_removeShippingService3Command == null)
                {
                    _removeShippingService3Command = new RelayCommand(p => this.RemoveShippingService3());
                }
                return _removeShippingService3Command;
            }
        }

        /// <summary>
        /// Clears slot 4; there is no later slot to move, so only slot 4 and its costs and
        /// surcharge are emptied.
        /// </summary>
        public RelayCommand RemoveShippingService4Command
        {
            get
            {
                if (_removeShippingService4Command == null)
                {
                    _removeShippingService4Command = new RelayCommand(p => this.RemoveShippingService4());
                }
                return _removeShippingService4Command;
            }
        }

        public bool IsFlat
        {
            get
            {
                return _isFlat;
            }
            set
            {
                // An unchanged value does nothing, so assigning true again does not reapply the
                // filter to a newly loaded list; SetSite reapplies the filter itself for that
                // reason.
                if (this._isFlat != value)
                {
                    this._isFlat = value;

                    // The other two flags are written to their backing fields, not through their
                    // setters, so their filters are not applied here. AvailableShippingServices
                    // must already be loaded by SetSite, since the filter is assigned on it.
                    if (value)
                    {
                        this._isCalculated = !value;
                        this._isFreight = !value;
                        // Keeps only rows whose ServiceTypes text begins with 'Flat,'.
                        this.AvailableShippingServices.RowFilter = "ServiceTypes LIKE 'Flat,%'";
                    }

                    OnPropertyChanged("IsFlat");
                    // Raised because AllowSelectionOfServices is derived from the three flags and
                    // has no setter of its own.
                    OnPropertyChanged("AllowSelectionOfServices");
                }
            }
        }

        /// <summary>
        /// Same pattern as IsFlat. The filter keeps rows whose ServiceTypes contains 'Calculated,'
        /// anywhere, so a row listed as 'Flat,Calculated,' appears under both flat and calculated.
        /// </summary>
        public bool IsCalculated
        {
            get
            {
                return _isCalculated;
            }
            set
            {
                if (this._isCalculated != value)
                {
                    this._isCalculated = value;

                    if (value)
                    {
                        this._isFlat = !value;
                        this._isFreight = !value;
                        this.AvailableShippingServices.RowFilter = "ServiceTypes LIKE '%Calculated,%'";
                    }

                    OnPropertyChanged("IsCalculated");
                    OnPropertyChanged("AllowSelectionOfServices");
                }
            }
        }

        /// <summary>
        /// Same pattern as IsFlat; freight applies its own filter, makes AllowSelectionOfServices
        /// false, and PopulateShippingProfile sends no services for it.
        /// </summary>
        public bool IsFreight
        {
            get
            {
                return _isFreight;
            }
            set
            {
                if (this._isFreight != value)
                {
                    this._isFreight = value;

                    if (value)
                    {
                        this._isCalculated = !value;
                        this._isFlat = !value;
                        this.AvailableShippingServices.RowFilter = "ServiceTypes = NULL";
                    }

                    OnPropertyChanged("IsFreight");
                    OnPropertyChanged("AllowSelectionOfServices");
                }
            }
        }

        public bool AllowSelectionOfServices
        {
            get
            {
                // False for freight and also when all three flags are false.
                return _isFlat || _isCalculated;
            }
        }

        /// <summary>
        /// SetSite replaces this view for each site; a RowFilter set on the old view does not carry
        /// over to the new one, so SetSite applies the filter again after assigning it.
        /// </summary>
        public DataView AvailableShippingServices
        {
            get
            {
                return _availableShippingServices;
            }
            set
            {
                _availableShippingServices = value;
                OnPropertyChanged("AvailableShippingServices");
            }
        }

        /// <summary>
        /// Slot 1 of four ordered slots. The setter either shifts or notifies, not both, because
        /// MoveShippingServicesUp raises every slot and derived notification itself.
        /// </summary>
        public DataRowView ShippingService1
        {
            get
            {
                return _shippingService1;
            }
            set
            {
                this._shippingService1 = value;

                // Clearing a slot after initialization shifts the later services up instead of
                // leaving a gap. While SetSite is running, _initializationCompleted is false, so a
                // null only clears the slot and raises change notifications, and the other slots
                // keep their order.
                if (value == null && _initializationCompleted)
                {
                    this.MoveShippingServicesUp();
                }
                else
                {
                    // Bindings that re-read IsSurcharge1Applicable after this notification may
                    // null Surcharge1 as a side effect of that getter.
                    OnPropertyChanged("ShippingService1");
                    OnPropertyChanged("IsShippingService2Enabled");
                    OnPropertyChanged("IsShippingCost1Enabled");
                    OnPropertyChanged("IsAdditionalShippingCost1Enabled");
                    OnPropertyChanged("IsSurcharge1Applicable");
                }
            }
        }

        /// <summary>
        /// Same pattern as slot 1; raising IsShippingService3Enabled lets slot 3 become selectable
        /// once slot 2 holds a service.
        /// </summary>
        public DataRowView ShippingService2
        {
            get
            {
                return _shippingService2;
            }
            set
            {
                _shippingService2 = value;

                if (value == null && _initializationCompleted)
                {
                    this.MoveShippingServicesUp();
                }
                else
                {
                    OnPropertyChanged("ShippingService2");
                    OnPropertyChanged("IsShippingService3Enabled");
                    OnPropertyChanged("IsShippingCost2Enabled");
                    OnPropertyChanged("IsAdditionalShippingCost2Enabled");
                    OnPropertyChanged("IsSurcharge2Applicable");
                }
            }
        }

        /// <summary>
        /// Same pattern as slot 1; raising IsShippingService4Enabled lets slot 4 become selectable
        /// once slot 3 holds a service.
        /// </summary>
        public DataRowView ShippingService3
        {
            get
            {
                return _shippingService3;
            }
            set
            {
                _shippingService3 = value;

                if (value == null && _initializationCompleted)
                {
                    this.MoveShippingServicesUp();
                }
                else
                {
                    OnPropertyChanged("ShippingService3");
                    OnPropertyChanged("IsShippingService4Enabled");
                    OnPropertyChanged("IsShippingCost3Enabled");
                    OnPropertyChanged("IsAdditionalShippingCost3Enabled");
                    OnPropertyChanged("IsSurcharge3Applicable");
                }
            }
        }

        /// <summary>
        /// Last slot, so there is no next-slot enabled flag to raise.
        /// </summary>
        public DataRowView ShippingService4
        {
            get
            {
                return _shippingService4;
            }
            set
            {
                _shippingService4 = value;

                if (value == null && _initializationCompleted)
                {
                    this.MoveShippingServicesUp();
                }
                else
                {
                    OnPropertyChanged("ShippingService4");
                    OnPropertyChanged("IsShippingCost4Enabled");
                    OnPropertyChanged("IsAdditionalShippingCost4Enabled");
                    OnPropertyChanged("IsSurcharge4Applicable");
                }
            }
        }

        /// <summary>
        /// Slot 2 is selectable only once slot 1 is filled; together with the shift-up on clearing,
        /// this keeps filled slots at the start with no gaps. Slots 3 and 4 follow the same rule
        /// below.
        /// </summary>
        public bool IsShippingService2Enabled
        {
            get
            {
                return this.ShippingService1 != null;
            }
        }

        public bool IsShippingService3Enabled
        {
            get
            {
                return this.ShippingService2 != null;
            }
        }

        public bool IsShippingService4Enabled
        {
            get
            {
                return this.ShippingService3 != null;
            }
        }

        /// <summary>
        /// Setting true empties the slot 1 cost and additional cost; setting false does not bring
        /// them back. The enabled flags are raised either way because IsShippingCost1Enabled reads
        /// this value.
        /// </summary>
        public bool IsFirstServiceFree
        {
            get
            {
                return _isFirstServiceFree;
            }
            set
            {
                this._isFirstServiceFree = value;

                if (this._isFirstServiceFree)
                {
                    this.ShippingCost1 = null;
                    this.AdditionalShippingCost1 = null;
                    OnPropertyChanged("ShippingCost1");
                    OnPropertyChanged("AdditionalShippingCost1");
                }

                OnPropertyChanged("IsFirstServiceFree");
                OnPropertyChanged("IsShippingCost1Enabled");
                OnPropertyChanged("IsAdditionalShippingCost1Enabled");
            }
        }

        /// <summary>
        /// Slot 1 cost is editable only when slot 1 holds a service, the type is flat and the first
        /// service is not free; for example, calculated with a service selected gives false.
        /// </summary>
        public bool IsShippingCost1Enabled
        {
            get
            {
                if (this.ShippingService1 == null)
                {
                    return false;
                }
                else if (!this.IsFlat)
                {
                    return false;
                }
                else if (this._isFirstServiceFree)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Slots 2 to 4 ignore the free flag; only a filled slot and the flat type decide.
        /// </summary>
        public bool IsShippingCost2Enabled
        {
            get
            {
                if (this.ShippingService2 == null || !this.IsFlat)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public bool IsShippingCost3Enabled
        {
            get
            {
                if (this.ShippingService3 == null || !this.IsFlat)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public bool IsShippingCost4Enabled
        {
            get
            {
                if (this.ShippingService4 == null || !this.IsFlat)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// The additional cost of every slot is editable exactly when that slot's base cost is.
        /// </summary>
        public bool IsAdditionalShippingCost1Enabled
        {
            get
            {
                return this.IsShippingCost1Enabled;
            }
        }
        public bool IsAdditionalShippingCost2Enabled
        {
            get
            {
                return this.IsShippingCost2Enabled;
            }
        }
        public bool IsAdditionalShippingCost3Enabled
        {
            get
            {
                return this.IsShippingCost3Enabled;
            }
        }
        public bool IsAdditionalShippingCost4Enabled
        {
            get
            {
                return this.IsShippingCost4Enabled;
            }
        }

        public Double? ShippingCost1
        {
            get
            {
                return _shippingCost1;
            }
            set
            {
                _shippingCost1 = value;
                OnPropertyChanged("ShippingCost1");
            }
        }

        public Double? ShippingCost2
        {
            get
            {
                return _shippingCost2;
            }
            set
            {
                _shippingCost2 = value;
                OnPropertyChanged("ShippingCost2");
            }
        }

        public Double? ShippingCost3
        {
            get
            {
                return _shippingCost3;
            }
            set
            {
                _shippingCost3 = value;
                OnPropertyChanged("ShippingCost3");
            }
        }

        public Double? ShippingCost4
        {
            get
            {
                return _shippingCost4;
            }
            set
            {
                _shippingCost4 = value;
                OnPropertyChanged("ShippingCost4");
            }
        }

        public Double? AdditionalShippingCost1
        {
            get
            {
                return _additionalShippingCost1;
            }
            set
            {
                _additionalShippingCost1 = value;
                OnPropertyChanged("AdditionalShippingCost1");
            }
        }

        public Double? AdditionalShippingCost2
        {
            get
            {
                return _additionalShippingCost2;
            }
            set
            {
                _additionalShippingCost2 = value;
                OnPropertyChanged("AdditionalShippingCost2");
            }
        }

        public Double? AdditionalShippingCost3
        {
            get
            {
                return _additionalShippingCost3;
            }
            set
            {
                _additionalShippingCost3 = value;
                OnPropertyChanged("AdditionalShippingCost3");
            }
        }

        public Double? AdditionalShippingCost4
        {
            get
            {
                return _additionalShippingCost4;
            }
            set
            {
                _additionalShippingCost4 = value;
                OnPropertyChanged("AdditionalShippingCost4");
            }
        }

        /// <summary>
        /// Getter with a side effect: when slot 1's service row does not hold SurchargeApplicable
        /// true, it nulls Surcharge1 through its setter. A binding re-reading this after
        /// ShippingService1 changes therefore erases a surcharge entered for an earlier,
        /// surchargeable service.
        /// </summary>
        public bool IsSurcharge1Applicable
        {
            get
            {
                if (this._shippingService1 == null) { return false; }

                // 'as Boolean?' yields null for DBNull or a non-bool value, and null == true is
                // false, so those count as not surchargeable.
                bool isSurchargeable = this._shippingService1["SurchargeApplicable"] as Boolean? == true;
                if (!isSurchargeable) 
                { 
                    this.Surcharge1 = null; 
                }
                return isSurchargeable;
            }
        }
        /// <summary>
        /// Same side effect as slot 1: a non-surchargeable slot 2 service nulls Surcharge2 when
        /// this is read; slots 3 and 4 below behave the same way.
        /// </summary>
        public bool IsSurcharge2Applicable
        {
            get
            {
                if (this._shippingService2 == null) { return false; }

                bool isSurchargeable = this._shippingService2["SurchargeApplicable"] as Boolean? == true;
                if (!isSurchargeable) 
                { 
                    this.Surcharge2 = null; 
                }
                return isSurchargeable;
            }
        }
        public bool IsSurcharge3Applicable
        {
            get
            {
                if (this._shippingService3 == null) { return false; }

                bool isSurchargeable = this._shippingService3["SurchargeApplicable"] as Boolean? == true;
                if (!isSurchargeable) 
                { 
                    this.Surcharge3 = null; 
                }
                return isSurchargeable;
            }
        }
        public bool IsSurcharge4Applicable
        {
            get
            {
                if (this._shippingService4 == null) { return false; }

                bool isSurchargeable = this._shippingService4["SurchargeApplicable"] as Boolean? == true;
                if (!isSurchargeable) 
                { 
                    this.Surcharge4 = null; 
                }
                return isSurchargeable;
            }
        }

        public Double? Surcharge1
        {
            get
            {
                return _surcharge1;
            }
            set
            {
                _surcharge1 = value;
                OnPropertyChanged("Surcharge1");
            }
        }

        public Double? Surcharge2
        {
            get
            {
                return _surcharge2;
            }
            set
            {
                _surcharge2 = value;
                OnPropertyChanged("Surcharge2");
            }
        }

        public Double? Surcharge3
        {
            get
            {
                return _surcharge3;
            }
            set
            {
                _surcharge3 = value;
                OnPropertyChanged("Surcharge3");
            }
        }

        public Double? Surcharge4
        {
            get
            {
                return _surcharge4;
            }
            set
            {
                _surcharge4 = value;
                OnPropertyChanged("Surcharge4");
            }
        }

        /// <summary>
        /// Loaded per site in SetSite; HandlingTime is a row of this view, and its ExtraInfo value
        /// is sent as the dispatch time.
        /// </summary>
        public DataView AvailableHandlingTimes
        {
            get
            {
                return _availableHandlingTimes;
            }
            set
            {
                _availableHandlingTimes = value;
                OnPropertyChanged("AvailableHandlingTimes");
            }
        }

        /// <summary>
        /// SelectDomesticHandlingTime also sets this selection, writing the backing field and
        /// raising the same notification without going through this setter.
        /// </summary>
        public DataRowView HandlingTime
        {
            get
            {
                return _handlingTime;
            }
            set
            {
                _handlingTime = value;
                OnPropertyChanged("HandlingTime");
            }
        }

        /// <summary>
        /// Sent only with calculated services, as packagingHandlingCosts; the flat export does not
        /// read it.
        /// </summary>
        public Double? HandlingCost
        {
            get
            {
                return _handlingCost;
            }
            set
            {
                _handlingCost = value;
                OnPropertyChanged("HandlingCost");
            }
        }

        /// <summary>
        /// One flag for the whole profile; Initialize writes it once per service row, so the row
        /// read last decides its value.
        /// </summary>
        public bool GetItFast
        {
            get
            {
                return _getItFast;
            }
            set
            {
                _getItFast = value;
                OnPropertyChanged("GetItFast");
            }
        }

        public DataView AvailableShippingPackages
        {
            get
            {
                return _availableShippingPackages;
            }
            set
            {
                _availableShippingPackages = value;
                OnPropertyChanged("AvailableShippingPackages");
            }
        }

        /// <summary>
        /// SelectShippingPackage also sets the backing field directly, choosing by substring of
        /// ExtraInfo rather than equality.
        /// </summary>
        public DataRowView SelectedShippingPackage
        {
            get
            {
                return _selectedShippingPackage;
            }
            set
            {
                _selectedShippingPackage = value;
                OnPropertyChanged("SelectedShippingPackage");
            }
        }

        public bool ShippingIrregular
        {
            // Plain accessors with no change notification, so a binding does not see changes made
            // from code.
            get => shippingIrregular;
            set => shippingIrregular = value;
        }

        /// <summary>
        /// Only sets the header; the lists stay null until SetSite runs, through Initialize or
        /// AddProfile.
        /// </summary>
        public AddDomesticShippingProfileViewModel(BaseViewModel owner)
            : base(owner)
        {
            this.Header = "Domestic Shipping Profile Editor";
        }

        /// <summary>
        /// Loads a stored profile: SetSite loads the lists and re-selects any slots still held from
        /// earlier use, then the handling time, type and handling cost are set, and finally the
        /// per-service rows are read. Each row's SortOrderId picks slot 1 to 4 and other values are
        /// skipped. SetSite has already set _initializationCompleted, so a service name the
        /// filtered list lacks yields null and shifts the later slots up.
        /// </summary>
        public void Initialize(DataRowView drShippingProfile)
        {
            _eBayUserID = drShippingProfile["eBayUserID"] as String;
            // SiteID must hold the enum name as a string; null or an unknown name makes Enum.Parse
            // throw.
            _siteCode = (eBayAPIManager.ebaySvc.SiteCodeType)Enum.Parse(typeof(eBayAPIManager.ebaySvc.SiteCodeType), drShippingProfile["SiteID"] as String);
            // 'as long?' needs a boxed long; DBNull or another numeric type gives null, and
            // reading Value then throws InvalidOperationException.
            long profileId = (drShippingProfile["ProfileID"] as long?).Value; 
    
            SetSite(_siteCode);

            // Convert.ToString turns DBNull into an empty string, which SelectDomesticHandlingTime
            // treats as no selection.
            string dispatchTimeMax = Convert.ToString(drShippingProfile["DispatchTimeMax"]);
            SelectDomesticHandlingTime(dispatchTimeMax);

            // Set before the service rows are read because SelectShippingService searches the view
            // as filtered by this type. Any text other than the Flat or Calculated names,
            // including an empty value, selects freight.
            string currentlySelectedDomesticShippingType = Convert.ToString(drShippingProfile["DomesticShippingType"]);
            if (currentlySelectedDomesticShippingType == eBayAPIManager.ebaySvc.ShippingTypeCodeType.Flat.ToString())
            {
                this.IsFlat = true;
            }
            else if (currentlySelectedDomesticShippingType == eBayAPIManager.ebaySvc.ShippingTypeCodeType.Calculated.ToString())
            {
                this.IsCalculated = true;
            }
            else
            {
                this.IsFreight = true;
            }

            // With no stored value the earlier HandlingCost stays as it was rather than being
            // cleared.
            if (drShippingProfile["DomesticPackagingHandlingCosts"] != DBNull.Value)
            {
                this.HandlingCost = Convert.ToDouble(drShippingProfile["DomesticPackagingHandlingCosts"]);
            }

            // Row order does not matter, since SortOrderId chooses the slot for each row.
            DataTable domesticShippingPolicyInfo = BaseViewModel.DbManager.GetAllDomesticShippingPolicyInfoService(_eBayUserID, _siteCode, profileId);
            foreach (DataRow domesticShippingPolicyInfoItem in domesticShippingPolicyInfo.Rows)
            {
                int sortOrderId = (domesticShippingPolicyInfoItem["SortOrderId"] as int?).Value;
                string shippingService = domesticShippingPolicyInfoItem["ShippingService"] as String;
                double shippingServiceCost = Convert.ToDouble(domesticShippingPolicyInfoItem["ShippingServiceCost"]);
                double shippingServiceAdditionalCost = Convert.ToDouble(domesticShippingPolicyInfoItem["ShippingServiceAdditionalCost"]);
                double shippingSurcharge = Convert.ToDouble(domesticShippingPolicyInfoItem["ShippingSurcharge"]);
                bool freeShipping = Convert.ToBoolean(domesticShippingPolicyInfoItem["FreeShipping"]);
                bool fastShipping = Convert.ToBoolean(domesticShippingPolicyInfoItem["FastShipping"]);

                if (sortOrderId == 1)
                {
                    this.ShippingService1 = SelectShippingService(shippingService);
                    this.ShippingCost1 = shippingServiceCost;
                    this.AdditionalShippingCost1 = shippingServiceAdditionalCost;
                    this.Surcharge1 = shippingSurcharge;
                    // Set after ShippingCost1 and AdditionalShippingCost1: a true value nulls
                    // both, so a free first service ends with empty costs, whereas in the opposite
                    // order the loaded costs would survive.
                    this.IsFirstServiceFree = freeShipping;
                    // Every slot writes GetItFast, so the flag from the last row processed is the
                    // one kept.
                    this.GetItFast = fastShipping;
                }
                else if (sortOrderId == 2)
                {
                    this.ShippingService2 = SelectShippingService(shippingService);
                    this.ShippingCost2 = shippingServiceCost;
                    this.AdditionalShippingCost2 = shippingServiceAdditionalCost;
                    this.Surcharge2 = shippingSurcharge;
                    this.GetItFast = fastShipping;
                }
                else if (sortOrderId == 3)
                {
                    this.ShippingService3 = SelectShippingService(shippingService);
                    this.ShippingCost3 = shippingServiceCost;
                    this.AdditionalShippingCost3 = shippingServiceAdditionalCost;
                    this.Surcharge3 = shippingSurcharge;
                    this.GetItFast = fastShipping;
                }
                else if (sortOrderId == 4)
                {
                    this.ShippingService4 = SelectShippingService(shippingService);
                    this.ShippingCost4 = shippingServiceCost;
                    this.AdditionalShippingCost4 = shippingServiceAdditionalCost;
                    this.Surcharge4 = shippingSurcharge;
                    this.GetItFast = fastShipping;
                }
            }

            // SetSite may have re-selected slots left from an earlier profile, so slots beyond the
            // row count are cleared from the last slot up. With two rows, if slot 3 were cleared
            // first, slot 4's stale service would move into slot 3 and survive. With zero rows or
            // four or more, nothing is cleared here.
            if (domesticShippingPolicyInfo.Rows.Count == 1)
            {
                this.ShippingService4 = null;
                this.ShippingService3 = null;
                this.ShippingService2 = null;
            }
            else if (domesticShippingPolicyInfo.Rows.Count == 2)
            {
                this.ShippingService4 = null;
                this.ShippingService3 = null;
            }
            else if (domesticShippingPolicyInfo.Rows.Count == 3)
            {
                this.ShippingService4 = null;
            }
        }

        /// <summary>
        /// Resets the editor for a new profile on the given site and uses Flat as the default type.
        /// The services are cleared from the last slot up, so no filled slot is shifted into a
        /// slot that was already cleared.
        /// </summary>
        internal void AddProfile(eBayAPIManager.ebaySvc.SiteCodeType siteCode, String eBayUserID)
        {
            _siteCode = siteCode;
            _eBayUserID = eBayUserID;
            // SetSite comes first: it loads the list the flat filter is applied to, and it ends
            // with _initializationCompleted true, so the slot clears below shift slots.
            SetSite(siteCode);

            this.IsFlat = true;
            // Cleared before the slots; the costs it would leave behind are emptied by the slot
            // clears that follow.
            this.IsFirstServiceFree = false;

            this.ShippingService4 = null;
            this.ShippingCost4 = null;
            this.AdditionalShippingCost4 = null;
            this.Surcharge4 = null;

            this.ShippingService3 = null;
            this.ShippingCost3 = null;
            this.AdditionalShippingCost3 = null;
            this.Surcharge3 = null;

            this.ShippingService2 = null;
            this.ShippingCost2 = null;
            this.AdditionalShippingCost2 = null;
            this.Surcharge2 = null;

            this.ShippingService1 = null;
            this.ShippingCost1 = null;
            this.AdditionalShippingCost1 = null;
            this.Surcharge1 = null;

            // Handling time, handling cost and the fast flag are reset too, while the package
            // stays as SetSite re-selected it.
            this.HandlingTime = null;
            this.HandlingCost = null;
            this.GetItFast = false;
        }

        /// <summary>
        /// Writes the editor state into the given policy: the dispatch time first, then services
        /// for the active type, with currencyId copied into every Amount it creates. When no type
        /// flag is true, only the dispatch time is written.
        /// </summary>
        internal void PopulateShippingProfile(ShippingPolicyInfo shippingPolicyInfo, String currencyId)
        {
            this.SetDomesticHandlingTime(shippingPolicyInfo);

            if (this.IsFlat)
            {
                this.PopulateProfileForDomesticFlatServices(shippingPolicyInfo, currencyId);
            }
            else if (this.IsCalculated)
            {
                this.PopulateProfileForDomesticCalculatedServices(shippingPolicyInfo, currencyId);
            }
            else if (this.IsFreight)
            {
                // Freight sends only the type; no service array is created.
                shippingPolicyInfo.domesticShippingType = eBayAPIManager.ebaySvc.ShippingTypeCodeType.Freight.ToString();
            }
        }

        /// <summary>
        /// Switches the editor to a site while keeping choices the new lists still offer. It
        /// captures identifying values of the current selections, replaces the three lists, and
        /// selects again by those values. A choice the new lists lack becomes null without shifting
        /// other slots.
        /// </summary>
        public void SetSite(eBayAPIManager.ebaySvc.SiteCodeType siteCode)
        {
            this._initializationCompleted = false;
            // The finally block sets _initializationCompleted back to true even if a database call
            // or lookup throws, so slot clears shift again afterwards.
            try
            {
                // Names are read before the list is replaced, because the slot rows belong to the
                // old view.
                string shippingService1Name = this._shippingService1 != null ? this._shippingService1["ShippingService"] as string : string.Empty;
                string shippingService2Name = this._shippingService2 != null ? this._shippingService2["ShippingService"] as string : string.Empty;
                string shippingService3Name = this._shippingService3 != null ? this._shippingService3["ShippingService"] as string : string.Empty;
                string shippingService4Name = this._shippingService4 != null ? this._shippingService4["ShippingService"] as string : string.Empty;

                this.AvailableShippingServices = BaseViewModel.DbManager.GetDomesticShippingServices(siteCode).AsDataView();
                // The freshly loaded view has no filter, so the current type's filter is applied
                // before selecting again; a slot whose service does not fit the type is dropped.
                if (this._isFlat)
                {
                    this.AvailableShippingServices.RowFilter = "ServiceTypes LIKE 'Flat,%'";
                }
                else if (this._isCalculated)
                {
                    this.AvailableShippingServices.RowFilter = "ServiceTypes LIKE '%Calculated,%'";
                }
                else
                {
                    this.AvailableShippingServices.RowFilter = "ServiceTypes = NULL";
                }

                // Only the services are selected again here; costs and surcharges stay in their
                // slots, including a slot whose service came back null.
                this.ShippingService1 = this.SelectShippingService(shippingService1Name);
                this.ShippingService2 = this.SelectShippingService(shippingService2Name);
                this.ShippingService3 = this.SelectShippingService(shippingService3Name);
                this.ShippingService4 = this.SelectShippingService(shippingService4Name);                

                // The handling time is remembered by its ExtraInfo value; no current selection
                // leaves an empty value, which selects nothing.
                string dispatchTimeMax = String.Empty;
                if (this._handlingTime != null)
                {
                    dispatchTimeMax = this._handlingTime["ExtraInfo"] as String;
                }
                MySqlResponseType mySqlResponse;
                this.AvailableHandlingTimes = BaseViewModel.DbManager.GeteBayDetailsForSite(out mySqlResponse, siteCode, eBayDetailsDetailTypeEnum.DispatchTimeMaxDetails).AsDataView();
                this.SelectDomesticHandlingTime(dispatchTimeMax);

                // The package is remembered by its ExtraInfo value and found again by substring
                // match in SelectShippingPackage.
                string shippingPackage = this._selectedShippingPackage != null ? this._selectedShippingPackage["ExtraInfo"] as String : String.Empty;
                this.AvailableShippingPackages = BaseViewModel.DbManager.GeteBayDetailsForSite(out mySqlResponse, siteCode, eBayDetailsDetailTypeEnum.ShippingPackageDetails).AsDataView();
                this.SelectShippingPackage(shippingPackage);
            }
            finally
            {
                this._initializationCompleted = true;
            }
        }

        /// <summary>
        /// Searches the view as filtered for the current type, so it returns null both for an
        /// unknown name and for a service the type excludes. The match is exact and case-sensitive,
        /// the first match wins, and a row whose ShippingService is null makes Equals throw.
        /// </summary>
        private DataRowView SelectShippingService(string shippingService)
        {
            DataRowView foundShippingService = null;

            foreach (DataRowView availableDomesticShippingService in this.AvailableShippingServices)
            {
                if ((availableDomesticShippingService["ShippingService"] as string).Equals(shippingService))
                {
                    foundShippingService = availableDomesticShippingService;
                    break;
                }
            }
            return foundShippingService;
        }

        /// <summary>
        /// Writes the backing field directly, so exactly one HandlingTime notification is raised
        /// whether or not a row is found. Matching ignores case under the current culture; a null
        /// or blank value, or a list not yet loaded, leaves no selection.
        /// </summary>
        private void SelectDomesticHandlingTime(string dispatchTimeMax)
        {
            this._handlingTime = null;
            if (this.AvailableHandlingTimes != null && !string.IsNullOrWhiteSpace(dispatchTimeMax))
            {
                foreach (DataRowView availableHandlingTime in this.AvailableHandlingTimes)
                {
                    if ((availableHandlingTime["ExtraInfo"] as string).Equals(dispatchTimeMax, StringComparison.CurrentCultureIgnoreCase))
                    {
                        this._handlingTime = availableHandlingTime;
                        break;
                    }
                }
            }
            OnPropertyChanged("HandlingTime");
        }

        /// <summary>
        /// Maps a combined shipping type to the domestic flag, counting the mixed types by their
        /// domestic part; for example, FlatDomesticCalculatedInternational selects flat. A value
        /// outside these six changes no flag, and a name Enum.Parse does not know throws.
        /// </summary>
        private void SetShippingType(DataRow drShippingProfile)
        {
            string shippingType = drShippingProfile["ShippingType"] as string;
            eBayAPIManager.ebaySvc.ShippingTypeCodeType shippingTypeCodeType = (eBayAPIManager.ebaySvc.ShippingTypeCodeType)Enum.Parse(typeof(eBayAPIManager.ebaySvc.ShippingTypeCodeType), shippingType);

            if (shippingTypeCodeType == eBayAPIManager.ebaySvc.ShippingTypeCodeType.Flat)
            {
                IsFlat = true;
            }
            else if (shippingTypeCodeType == eBayAPIManager.ebaySvc.ShippingTypeCodeType.FlatDomesticCalculatedInternational)
            {
                IsFlat = true;
            }
            else if (shippingTypeCodeType == eBayAPIManager.ebaySvc.ShippingTypeCodeType.Calculated)
            {
                IsCalculated = true;
            }
            else if (shippingTypeCodeType == eBayAPIManager.ebaySvc.ShippingTypeCodeType.CalculatedDomesticFlatInternational)
            {
                IsCalculated = true;
            }
            else if (shippingTypeCodeType == eBayAPIManager.ebaySvc.ShippingTypeCodeType.Freight)
            {
                IsFreight = true;
            }
            else if (shippingTypeCodeType == eBayAPIManager.ebaySvc.ShippingTypeCodeType.FreightFlat)
            {
                IsFreight = true;
            }
        }

        /// <summary>
        /// Picks the first package whose ExtraInfo contains the given text, so a remembered value
        /// found inside several entries selects the earliest in view order. Like the handling-time
        /// lookup, it writes the field directly and always raises one notification.
        /// </summary>
        private void SelectShippingPackage(string currentlySelectedShippingPackage)
        {
            this._selectedShippingPackage = null;
            if (this._availableShippingPackages != null && !string.IsNullOrWhiteSpace(currentlySelectedShippingPackage))
            {
                foreach (DataRowView availableShippingPackage in this._availableShippingPackages)
                {
                    if ((availableShippingPackage["ExtraInfo"] as String).Contains(currentlySelectedShippingPackage))
                    {
                        this._selectedShippingPackage = availableShippingPackage;
                        break;
                    }
                }
            }
            OnPropertyChanged("SelectedShippingPackage");
        }

        /// <summary>
        /// Sizes the array to the number of filled slots and fills it in slot order with no gaps;
        /// for example, slots 1 and 3 filled give a two-element array holding slot 1 then slot 3.
        /// With no filled slot the array is not assigned.
        /// </summary>
        private void PopulateProfileForDomesticFlatServices(ShippingPolicyInfo shippingPolicyInfo, String currencyId)
        {
            shippingPolicyInfo.domesticShippingType = eBayAPIManager.ebaySvc.ShippingTypeCodeType.Flat.ToString();
            int numOfServicesOffered = this.DetermineNumOfServicesOffered();
            if (numOfServicesOffered == 0)
            {
                // Don't know if this is actually possible
            }
            else
            {
                shippingPolicyInfo.domesticShippingPolicyInfoService = new ShippingPolicyInfoService[numOfServicesOffered];
                int policyIndex = 0;
                if (this._shippingService1 != null)
                {
                    // The slot index passed, not policyIndex, decides which slot's values are
                    // read.
                    shippingPolicyInfo.domesticShippingPolicyInfoService[policyIndex++] = this.PopulateProfileUsingDomesticFlatService(0, currencyId);
                }
                if (this._shippingService2 != null)
                {
                    shippingPolicyInfo.domesticShippingPolicyInfoService[policyIndex++] = this.PopulateProfileUsingDomesticFlatService(1, currencyId);
                }
                if (this._shippingService3 != null)
                {
                    shippingPolicyInfo.domesticShippingPolicyInfoService[policyIndex++] = this.PopulateProfileUsingDomesticFlatService(2, currencyId);
                }
                if (this._shippingService4 != null)
                {
                    shippingPolicyInfo.domesticShippingPolicyInfoService[policyIndex++] = this.PopulateProfileUsingDomesticFlatService(3, currencyId);
                }
            }
        }

        /// <summary>
        /// Builds one flat service entry from slot index 0 to 3; the caller passes an index only
        /// for a filled slot, so the row lookup has a row to read. Any index outside 0 to 3 would
        /// leave the defaults of zero and an empty name.
        /// </summary>
        private ShippingPolicyInfoService PopulateProfileUsingDomesticFlatService(int shippingServicesSpecifiedIdx, String currencyId)
        {
            string shippingService = String.Empty;
            double? shippingCost = 0;
            double? additionalShippingCost = 0;
            double? surcharge = 0;
            bool isSurchargeApplicable = false;

            if (shippingServicesSpecifiedIdx == 0)
            {
                shippingService = _shippingService1["ShippingService"] as String;
                shippingCost = this._shippingCost1;
                additionalShippingCost = this._additionalShippingCost1;
                surcharge = this._surcharge1;
                // Reading the applicability getter can null _surcharge1, but the local copy was
                // taken first; the check below still drops it because applicability is then false.
                isSurchargeApplicable = this.IsSurcharge1Applicable;
            }
            else if (shippingServicesSpecifiedIdx == 1)
            {
                shippingService = _shippingService2["ShippingService"] as String;
                shippingCost = this._shippingCost2;
                additionalShippingCost = this._additionalShippingCost2;
                surcharge = this._surcharge2;
                isSurchargeApplicable = this.IsSurcharge2Applicable;
            }
            else if (shippingServicesSpecifiedIdx == 2)
            {
                shippingService = _shippingService3["ShippingService"] as String;
                shippingCost = this._shippingCost3;
                additionalShippingCost = this._additionalShippingCost3;
                surcharge = this._surcharge3;
                isSurchargeApplicable = this.IsSurcharge3Applicable;
            }
            else if (shippingServicesSpecifiedIdx == 3)
            {
                shippingService = _shippingService4["ShippingService"] as String;
                shippingCost = this._shippingCost4;
                additionalShippingCost = this._additionalShippingCost4;
                surcharge = this._surcharge4;
                isSurchargeApplicable = this.IsSurcharge4Applicable;
            }            

            ShippingPolicyInfoService shippingPolicyInfoService = new ShippingPolicyInfoService();
            shippingPolicyInfoService.shippingService = shippingService;

            // The free-shipping flag is written only for the first service.
            if (shippingServicesSpecifiedIdx == 0)
            {
                shippingPolicyInfoService.freeShipping = this.IsFirstServiceFree;
                shippingPolicyInfoService.freeShippingSpecified = true;
            }

            shippingPolicyInfoService.shippingServiceCost = new Amount();
            // A null cost is sent as 0; a free first service has had its cost nulled, so it goes
            // out as 0.
            shippingPolicyInfoService.shippingServiceCost.Value = shippingCost.HasValue? shippingCost.Value : 0;
            shippingPolicyInfoService.shippingServiceCost.currencyId = currencyId;

            shippingPolicyInfoService.shippingServiceAdditionalCost = new Amount();
            if (additionalShippingCost.HasValue)
            {
                shippingPolicyInfoService.shippingServiceAdditionalCost.Value = additionalShippingCost.Value;
            }
            else
            {
                shippingPolicyInfoService.shippingServiceAdditionalCost.Value = 0;
            }
            shippingPolicyInfoService.shippingServiceAdditionalCost.currencyId = currencyId;

            // A surcharge entry is created only when the service allows it and a value exists;
            // otherwise shippingSurcharge is not assigned here.
            if (isSurchargeApplicable && surcharge.HasValue)
            {
                shippingPolicyInfoService.shippingSurcharge = new Amount();
                shippingPolicyInfoService.shippingSurcharge.Value = surcharge.Value;
                shippingPolicyInfoService.shippingSurcharge.currencyId = currencyId;
            }

            return shippingPolicyInfoService;
        }

        /// <summary>
        /// Calculated export sends only service names, in slot order and without costs, and
        /// attaches an entered handling cost to the policy. When no slot is filled, nothing beyond
        /// the type is written, not even the handling cost.
        /// </summary>
        private void PopulateProfileForDomesticCalculatedServices(ShippingPolicyInfo shippingPolicyInfo, String currencyId)
        {
            shippingPolicyInfo.domesticShippingType = eBayAPIManager.ebaySvc.ShippingTypeCodeType.Calculated.ToString();
            int numOfServicesOffered = this.DetermineNumOfServicesOffered();
            if (numOfServicesOffered == 0)
            {
                // Don't know if this is actually possible
            }
            else
            {
                shippingPolicyInfo.domesticShippingPolicyInfoService = new ShippingPolicyInfoService[numOfServicesOffered];
                int policyIndex = 0;
                if (this._shippingService1 != null)
                {
                    // The entry is created first, then policyIndex advances in the same statement
                    // that sets its name.
                    shippingPolicyInfo.domesticShippingPolicyInfoService[policyIndex] = new ShippingPolicyInfoService();
                    shippingPolicyInfo.domesticShippingPolicyInfoService[policyIndex++].shippingService = this._shippingService1["ShippingService"] as String;
                }
                if (this._shippingService2 != null)
                {
                    shippingPolicyInfo.domesticShippingPolicyInfoService[policyIndex] = new ShippingPolicyInfoService();
                    shippingPolicyInfo.domesticShippingPolicyInfoService[policyIndex++].shippingService = this._shippingService2["ShippingService"] as String;
                }
                if (this._shippingService3 != null)
                {
                    shippingPolicyInfo.domesticShippingPolicyInfoService[policyIndex] = new ShippingPolicyInfoService();
                    shippingPolicyInfo.domesticShippingPolicyInfoService[policyIndex++].shippingService = this._shippingService3["ShippingService"] as String;
                }
                if (this._shippingService4 != null)
                {
                    shippingPolicyInfo.domesticShippingPolicyInfoService[policyIndex] = new ShippingPolicyInfoService();
                    shippingPolicyInfo.domesticShippingPolicyInfoService[policyIndex++].shippingService = this._shippingService4["ShippingService"] as String;
                }

                if (this._handlingCost.HasValue)
                {
                    shippingPolicyInfo.packagingHandlingCosts = new Amount();
                    shippingPolicyInfo.packagingHandlingCosts.Value = this._handlingCost.Value;
                    shippingPolicyInfo.packagingHandlingCosts.currencyId = currencyId;
                }
            }
        }

        /// <summary>
        /// Counts the filled slots, giving 0 to 4 regardless of their positions.
        /// </summary>
        private int DetermineNumOfServicesOffered()
        {
            int num = 0;
            if (this._shippingService1 != null)
            {
                num++;
            }
            if (this._shippingService2 != null)
            {
                num++;
            }
            if (this._shippingService3 != null)
            {
                num++;
            }
            if (this._shippingService4 != null)
            {
                num++;
            }
            return num;
        }

        /// <summary>
        /// Dispatch time is written only when one is selected. ExtraInfo must be an integer string:
        /// Convert.ToInt32 throws FormatException on other text and returns 0 for null.
        /// </summary>
        private void SetDomesticHandlingTime(ShippingPolicyInfo shippingPolicyInfo)
        {
            if (this._handlingTime != null)
            {
                String dispatchTimeMax = this._handlingTime["ExtraInfo"] as String;
                shippingPolicyInfo.dispatchTimeMax = Convert.ToInt32(dispatchTimeMax);
                shippingPolicyInfo.dispatchTimeMaxSpecified = true;
            }
        }

        /// <summary>
        /// Closes the first gap among slots 1 to 3 by moving each later slot's service, cost,
        /// additional cost and surcharge up one, then empties slot 4 every time; one call closes
        /// one gap. It works on backing fields, so no setter re-enters it, and then raises every
        /// slot and derived notification itself.
        /// </summary>
        private void MoveShippingServicesUp()
        {
            // Clearing slot 1 of A, B, C: slot 1 takes B, slot 2 takes C, and slot 3 takes the
            // empty slot 4.
            if (this._shippingService1 == null)
            {
                this._shippingService1 = this._shippingService2;
                this._shippingService2 = this._shippingService3;
                this._shippingService3 = this._shippingService4;

                this._shippingCost1 = this._shippingCost2;
                this._shippingCost2 = this._shippingCost3;
                this._shippingCost3 = this._shippingCost4;

                this._additionalShippingCost1 = this._additionalShippingCost2;
                this._additionalShippingCost2 = this._additionalShippingCost3;
                this._additionalShippingCost3 = this._additionalShippingCost4;

                this._surcharge1 = this._surcharge2;
                this._surcharge2 = this._surcharge3;
                this._surcharge3 = this._surcharge4;

                // A free first service keeps no cost, so the cost moved up from slot 2 is dropped,
                // while its additional cost still moves up.
                if (this.IsFirstServiceFree)
                {
                    this._shippingCost1 = default(Double?);
                }
            }
            else if (this._shippingService2 == null)
            {
                this._shippingService2 = this._shippingService3;
                this._shippingService3 = this._shippingService4;

                this._shippingCost2 = this._shippingCost3;
                this._shippingCost3 = this._shippingCost4;

                this._additionalShippingCost2 = this._additionalShippingCost3;
                this._additionalShippingCost3 = this._additionalShippingCost4;

                this._surcharge2 = this._surcharge3;
                this._surcharge3 = this._surcharge4;
            }
            else if (this._shippingService3 == null)
            {
                this._shippingService3 = this._shippingService4;
                this._shippingCost3 = this._shippingCost4;
                this._additionalShippingCost3 = this._additionalShippingCost4;
                this._surcharge3 = this._surcharge4;
            }

            // Runs for every gap position; when slots 1 to 3 are all filled, the gap was slot 4
            // itself and this is the only change.
            this._shippingService4 = null;
            this._shippingCost4 = default(Double?);
            this._additionalShippingCost4 = default(Double?);
            this._surcharge4 = default(Double?);

            OnPropertyChanged("ShippingService1");
            OnPropertyChanged("ShippingService2");
            OnPropertyChanged("ShippingService3");
            OnPropertyChanged("ShippingService4");

            OnPropertyChanged("ShippingCost1");
            OnPropertyChanged("ShippingCost2");
            OnPropertyChanged("ShippingCost3");
            OnPropertyChanged("ShippingCost4");

            OnPropertyChanged("AdditionalShippingCost1");
            OnPropertyChanged("AdditionalShippingCost2");
            OnPropertyChanged("AdditionalShippingCost3");
            OnPropertyChanged("AdditionalShippingCost4");

            OnPropertyChanged("Surcharge1");
            OnPropertyChanged("Surcharge2");
            OnPropertyChanged("Surcharge3");
            OnPropertyChanged("Surcharge4");

            OnPropertyChanged("IsShippingService2Enabled");
            OnPropertyChanged("IsShippingService3Enabled");
            OnPropertyChanged("IsShippingService4Enabled");

            OnPropertyChanged("IsShippingCost1Enabled");
            OnPropertyChanged("IsShippingCost2Enabled");
            OnPropertyChanged("IsShippingCost3Enabled");
            OnPropertyChanged("IsShippingCost4Enabled");

            OnPropertyChanged("IsAdditionalShippingCost1Enabled");
            OnPropertyChanged("IsAdditionalShippingCost2Enabled");
            OnPropertyChanged("IsAdditionalShippingCost3Enabled");
            OnPropertyChanged("IsAdditionalShippingCost4Enabled");

            // Bindings re-reading these getters null the surcharge of any slot whose new service
            // is not surchargeable.
            OnPropertyChanged("IsSurcharge1Applicable");
            OnPropertyChanged("IsSurcharge2Applicable");
            OnPropertyChanged("IsSurcharge3Applicable");
            OnPropertyChanged("IsSurcharge4Applicable");
        }

        private void RemoveShippingService1()
        {
            this.ShippingService1 = null;
        }

        private void RemoveShippingService2()
        {
            this.ShippingService2 = null;
        }

        private void RemoveShippingService3()
        {
            this.ShippingService3 = null;
        }

        private void RemoveShippingService4()
        {
            this.ShippingService4 = null;
        }

        /// <summary>
        /// Clears from slot 4 down, so each clear finds the gap at the last filled slot and only
        /// empty slots move. In the order 1 to 4, A, B, C, D would end as B, D with two slots still
        /// filled.
        /// </summary>
        private void RemoveAllShippingServices()
        {
            this.ShippingService4 = null;
            this.ShippingService3 = null;
            this.ShippingService2 = null;
            this.ShippingService1 = null;
        }
    }
}
