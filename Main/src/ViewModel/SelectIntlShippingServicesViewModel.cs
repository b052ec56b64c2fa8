/*
 * Holds up to five international flat-rate shipping service choices for a listing. Each choice has
 * its own cost, additional-item cost and set of ship-to locations, and there is also one handling
 * cost value. Initialize must run first: it loads the service and location lists for a site and
 * filters them. The slots fill in order, because each slot's service enables the next one.
 * Clearing the service in slots 1 to 4 runs MoveShippingServicesUp, which shifts later slots up so
 * the filled ones stay packed from slot 1, and turning UseGSP on or off empties slot 5. Validate
 * and BuildIntlShippingServiceOptions then read the slots to check the choice and to build the
 * option array, one entry per filled slot with its slot number as priority.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;

using Common;
using eBayAPIManager.ebaySvc;
using Main.Helper;

namespace Main.ViewModel
{
    public class SelectIntlShippingServicesViewModel : BaseViewModel
    {
        #region Commands

        /// <summary>
        /// Each removal command is created on first access and then reused. The five commands
        /// differ only in which slot they clear, and they ignore the command parameter.
        /// </summary>
        private RelayCommand _removeShippingService1Command;
        public RelayCommand RemoveShippingService1Command
        {
            get
            {
                if (_removeShippingService1Command == null)
                    _removeShippingService1Command = new RelayCommand(p => RemoveShippingService1());
                return _removeShippingService1Command;
            }
        }

        private RelayCommand _removeShippingService2Command;
        public RelayCommand RemoveShippingService2Command
        {
            get
            {
                if (_removeShippingService2Command == null)
                    _removeShippingService2Command = new RelayCommand(p => RemoveShippingService2());
                return _removeShippingService2Command;
            }
        }

        private RelayCommand _removeShippingService3Command;
        public RelayCommand RemoveShippingService3Command
        {
            get
            {
                if (_removeShippingService3Command == null)
                    _removeShippingService3Command = new RelayCommand(p => RemoveShippingService3());
                return _removeShippingService3Command;
            }
        }

        private RelayCommand _removeShippingService4Command;
        public RelayCommand RemoveShippingService4Command
        {
            get
            {
                if (_removeShippingService4Command == null)
                    _removeShippingService4Command = new RelayCommand(p => RemoveShippingService4());
                return _removeShippingService4Command;
            }
        }

        private RelayCommand _removeShippingService5Command;
        public RelayCommand RemoveShippingService5Command
        {
            get
            {
                if (_removeShippingService5Command == null)
                    _removeShippingService5Command = new RelayCommand(p => RemoveShippingService5());
                return _removeShippingService5Command;
            }
        }

        #endregion

        #region Data Members

        /// <summary>
        /// Starts false, so all five slots can be used until UseGSP is turned on.
        /// </summary>
        private bool _useGSP = false;

        /*
        DataView should only contain available international flat-rate shipping services  
        and available international ship-to-locations for the mode flat rate
        */
        private DataView _availableShippingServices;

        /// <summary>
        /// The selected service row for each slot, where null means the slot is empty. The enabled
        /// flags and MoveShippingServicesUp read these fields directly, and MoveShippingServicesUp
        /// uses them to find the first empty slot.
        /// </summary>
        private DataRowView _shippingService1;
        private DataRowView _shippingService2;
        private DataRowView _shippingService3;
        private DataRowView _shippingService4;
        private DataRowView _shippingService5;

        /// <summary>
        /// Per-slot amounts. Null means nothing was entered, and BuildIntlShippingServiceOptions
        /// sends a null amount as 0.
        /// </summary>
        private double? _shippingCost1;
        private double? _shippingCost2;
        private double? _shippingCost3;
        private double? _shippingCost4;
        private double? _shippingCost5;
        private double? _additionalShippingCost1;
        private double? _additionalShippingCost2;
        private double? _additionalShippingCost3;
        private double? _additionalShippingCost4;
        private double? _additionalShippingCost5;
        /// <summary>
        /// A single value not tied to any slot, so MoveShippingServicesUp and the slot resets leave
        /// it untouched.
        /// </summary>
        private double? _handlingCost;

        /// <summary>
        /// The ship-to location rows for the site. Initialize filters out rows whose ExtraInfo is
        /// 'None', and every slot picks its locations from this same view.
        /// </summary>
        private DataView _availableShipToLocations;

        /// <summary>
        /// The locations chosen for each slot. The constructor and every slot reset assign a new
        /// empty collection rather than null.
        /// </summary>
        private Collection<DataRowView> _shipToLocations1;
        private Collection<DataRowView> _shipToLocations2;
        private Collection<DataRowView> _shipToLocations3;
        private Collection<DataRowView> _shipToLocations4;
        private Collection<DataRowView> _shipToLocations5;

        #endregion

        #region Properties

        /// <summary>
        /// A change in either direction resets all of slot 5. IsShippingService5Enabled is false
        /// while UseGSP is on, and BuildIntlShippingServiceOptions would still send anything left
        /// in that slot, because it only checks for a non-null service.
        /// </summary>
        public bool UseGSP
        {
            get { return _useGSP; }
            set
            {
                if (_useGSP != value)
                {
                    _useGSP = value;
                    OnPropertyChanged("UseGSP");
                    OnPropertyChanged("IsShippingService5Enabled");

                    // The slot 5 setter does not compact the slots, so this line only empties the
                    // last slot before its amounts and locations are reset.
                    ShippingService5 = null;
                    ShippingCost5 = null;
                    AdditionalShippingCost5 = null;
                    ShipToLocations5 = new Collection<DataRowView>();
                }
            }
        }

        public DataView AvailableShippingServices
        {
            get { return _availableShippingServices; }
            set
            {
                _availableShippingServices = value;
                OnPropertyChanged("AvailableShippingServices");
            }
        }

        /// <summary>
        /// A slot after the first is enabled only once the slot before it has a service, which
        /// keeps choices packed from slot 1. For example, with slots 1 and 2 filled, slot 3 is
        /// enabled and slots 4 and 5 are not.
        /// </summary>
        public bool IsShippingService2Enabled
        {
            get { return ShippingService1 != null; }
        }
        public bool IsShippingService3Enabled
        {
            get { return ShippingService2 != null; }
        }
        public bool IsShippingService4Enabled
        {
            get { return ShippingService3 != null; }
        }
        public bool IsShippingService5Enabled
        {
            // Slot 5 also requires UseGSP to be off. The UseGSP setter raises this flag's change
            // notice along with its own.
            get { return ShippingService4 != null && !UseGSP; }
        }

        /// <summary>
        /// Setting a service refreshes this slot's cost, additional-cost and location flags, as
        /// well as the next slot's enabled flag. When the new value is null, MoveShippingServicesUp
        /// also runs so later slots fill the gap.
        /// </summary>
        public DataRowView ShippingService1
        {
            get { return _shippingService1; }
            set
            {
                // An assignment of the same value returns early. This is also what stops
                // MoveShippingServicesUp from re-entering when it copies null onto a slot that is
                // already empty.
                if (_shippingService1 != value)
                {
                    _shippingService1 = value;
                    OnPropertyChanged("ShippingService1");
                    OnPropertyChanged("IsShippingCost1Enabled");
                    OnPropertyChanged("IsAdditionalShippingCost1Enabled");
                    OnPropertyChanged("IsAvailableShipToLocations1Enabled");
                    OnPropertyChanged("IsShippingService2Enabled");

                    if (value == null)
                    {
                        MoveShippingServicesUp();
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as slot 1, one slot later. Clearing it moves slots 3 to 5 up.
        /// </summary>
        public DataRowView ShippingService2
        {
            get { return _shippingService2; }
            set
            {
                if (_shippingService2 != value)
                {
                    _shippingService2 = value;
                    OnPropertyChanged("ShippingService2");
                    OnPropertyChanged("IsShippingCost2Enabled");
                    OnPropertyChanged("IsAdditionalShippingCost2Enabled");
                    OnPropertyChanged("IsAvailableShipToLocations2Enabled");
                    OnPropertyChanged("IsShippingService3Enabled");

                    if (value == null)
                    {
                        MoveShippingServicesUp();
                    }                 
                }
            }
        }

        /// <summary>
        /// Clearing slot 3 moves slots 4 and 5 up.
        /// </summary>
        public DataRowView ShippingService3
        {
            get { return _shippingService3; }
            set
            {
                if (_shippingService3 != value)
                {
                    _shippingService3 = value;
                    OnPropertyChanged("ShippingService3");
                    OnPropertyChanged("IsShippingCost3Enabled");
                    OnPropertyChanged("IsAdditionalShippingCost3Enabled");
                    OnPropertyChanged("IsAvailableShipToLocations3Enabled");
                    OnPropertyChanged("IsShippingService4Enabled");

                    if (value == null)
                    {
                        MoveShippingServicesUp();
                    }
                }
            }
        }

        /// <summary>
        /// The change notice for slot 4 also updates IsShippingService5Enabled, which depends on
        /// this slot and on UseGSP.
        /// </summary>
        public DataRowView ShippingService4
        {
            get { return _shippingService4; }
            set
            {
                if (_shippingService4 != value)
                {
                    _shippingService4 = value;
                    OnPropertyChanged("ShippingService4");
                    OnPropertyChanged("IsShippingCost4Enabled");
                    OnPropertyChanged("IsAdditionalShippingCost4Enabled");
                    OnPropertyChanged("IsAvailableShipToLocations4Enabled");
                    OnPropertyChanged("IsShippingService5Enabled");

                    if (value == null)
                    {
                        MoveShippingServicesUp();
                    }                    
                }
            }
        }

        /// <summary>
        /// Slot 5 has no slot after it, so a null value here is not compacted. Its amounts and
        /// locations stay until MoveShippingServicesUp or a UseGSP change resets them.
        /// </summary>
        public DataRowView ShippingService5
        {
            get { return _shippingService5; }
            set
            {
                if (_shippingService5 != value)
                {
                    _shippingService5 = value;
                    OnPropertyChanged("ShippingService5");
                    OnPropertyChanged("IsShippingCost5Enabled");
                    OnPropertyChanged("IsAvailableShipToLocations5Enabled");
                    OnPropertyChanged("IsAdditionalShippingCost5Enabled");
                }
            }
        }

        /// <summary>
        /// A slot's cost, additional cost and location inputs are enabled exactly when that slot
        /// has a service, so they follow the service through every shift.
        /// </summary>
        public bool IsShippingCost1Enabled
        {
            get { return _shippingService1 != null; }
        }
        public bool IsShippingCost2Enabled
        {
            get { return _shippingService2 != null; }
        }
        public bool IsShippingCost3Enabled
        {
            get { return _shippingService3 != null; }
        }
        public bool IsShippingCost4Enabled
        {
            get { return _shippingService4 != null; }
        }
        public bool IsShippingCost5Enabled
        {
            get { return _shippingService5 != null; }
        }

        /// <summary>
        /// The cost setters raise a change notice on every assignment, even when the value has not
        /// changed.
        /// </summary>
        public double? ShippingCost1
        {
            get { return _shippingCost1; }
            set
            {
                _shippingCost1 = value;
                OnPropertyChanged("ShippingCost1");
            }
        }

        public double? ShippingCost2
        {
            get { return _shippingCost2; }
            set
            {
                _shippingCost2 = value;
                OnPropertyChanged("ShippingCost2");
            }
        }

        public double? ShippingCost3
        {
            get { return _shippingCost3; }
            set
            {
                _shippingCost3 = value;
                OnPropertyChanged("ShippingCost3");
            }
        }

        public double? ShippingCost4
        {
            get { return _shippingCost4; }
            set
            {
                _shippingCost4 = value;
                OnPropertyChanged("ShippingCost4");
            }
        }

        public double? ShippingCost5
        {
            get { return _shippingCost5; }
            set
            {
                _shippingCost5 = value;
                OnPropertyChanged("ShippingCost5");
            }
        }

        public bool IsAdditionalShippingCost1Enabled
        {
            get { return _shippingService1 != null; }
        }
        public bool IsAdditionalShippingCost2Enabled
        {
            get { return _shippingService2 != null; }
        }
        public bool IsAdditionalShippingCost3Enabled
        {
            get { return _shippingService3 != null; }
        }
        public bool IsAdditionalShippingCost4Enabled
        {
            get { return _shippingService4 != null; }
        }
        public bool IsAdditionalShippingCost5Enabled
        {
            get { return _shippingService5 != null; }
        }

        /// <summary>
        /// Unlike the cost setters, these compare first and only notify on a real change. Under the
        /// lifted != operator two nulls count as equal, so no notice is raised.
        /// </summary>
        public double? AdditionalShippingCost1
        {
            get { return _additionalShippingCost1; }
            set
            {
                if (_additionalShippingCost1 != value)
                {
                    _additionalShippingCost1 = value;
                    OnPropertyChanged("AdditionalShippingCost1");
                }
            }
        }
        public double? AdditionalShippingCost2
        {
            get { return _additionalShippingCost2; }
            set
            {
                if (_additionalShippingCost2 != value)
                {
                    _additionalShippingCost2 = value;
                    OnPropertyChanged("AdditionalShippingCost2");
                }
            }
        }
        public double? AdditionalShippingCost3
        {
            get { return _additionalShippingCost3; }
            set
            {
                if (_additionalShippingCost3 != value)
                {
                    _additionalShippingCost3 = value;
                    OnPropertyChanged("AdditionalShippingCost3");
                }
            }
        }
        public double? AdditionalShippingCost4
        {
            get { return _additionalShippingCost4; }
            set
            {
                if (_additionalShippingCost4 != value)
                {
                    _additionalShippingCost4 = value;
                    OnPropertyChanged("AdditionalShippingCost4");
                }
            }
        }
        public double? AdditionalShippingCost5
        {
            get { return _additionalShippingCost5; }
            set
            {
                if (_additionalShippingCost5 != value)
                {
                    _additionalShippingCost5 = value;
                    OnPropertyChanged("AdditionalShippingCost5");
                }
            }
        }
        public double? HandlingCost
        {
            get { return _handlingCost; }
            set
            {
                _handlingCost = value;
                OnPropertyChanged("HandlingCost");
            }
        }

        /// <summary>
        /// Initialize writes the field directly and raises this notice itself, after it has applied
        /// the row filter.
        /// </summary>
        public DataView AvailableShipToLocations
        {
            get { return _availableShipToLocations; }
            set
            {
                _availableShipToLocations = value;
                OnPropertyChanged("AvailableShipToLocations");
            }
        }

        public bool IsAvailableShipToLocations1Enabled
        {
            get { return (_shippingService1 != null); }
        }
        public bool IsAvailableShipToLocations2Enabled
        {
            get { return (_shippingService2 != null); }
        }
        public bool IsAvailableShipToLocations3Enabled
        {
            get { return (_shippingService3 != null); }
        }
        public bool IsAvailableShipToLocations4Enabled
        {
            get { return (_shippingService4 != null); }
        }
        public bool IsAvailableShipToLocations5Enabled
        {
            get { return (_shippingService5 != null); }
        }

        /// <summary>
        /// Only replacing the whole collection raises a notice here. Collection&lt;T&gt; has no
        /// change events of its own, so adding or removing items inside it raises nothing.
        /// </summary>
        public Collection<DataRowView> ShipToLocations1
        {
            get { return _shipToLocations1; }
            set
            {
                if (_shipToLocations1 != value)
                {
                    _shipToLocations1 = value;
                    OnPropertyChanged("ShipToLocations1");
                }
            }
        }

        public Collection<DataRowView> ShipToLocations2
        {
            get { return _shipToLocations2; }
            set
            {
                if (_shipToLocations2 != value)
                {
                    _shipToLocations2 = value;
                    OnPropertyChanged("ShipToLocations2");
                }
            }
        }

        public Collection<DataRowView> ShipToLocations3
        {
            get { return _shipToLocations3; }
            set
            {
                if (_shipToLocations3 != value)
                {
                    _shipToLocations3 = value;
                    OnPropertyChanged("ShipToLocations3");
                }
            }
        }

        public Collection<DataRowView> ShipToLocations4
        {
            get { return _shipToLocations4; }
            set
            {
                if (_shipToLocations4 != value)
                {
                    _shipToLocations4 = value;
                    OnPropertyChanged("ShipToLocations4");
                }
            }
        }

        public Collection<DataRowView> ShipToLocations5
        {
            get { return _shipToLocations5; }
            set
            {
                if (_shipToLocations5 != value)
                {
                    _shipToLocations5 = value;
                    OnPropertyChanged("ShipToLocations5");
                }
            }
        }

        #endregion

        #region CTORs

        /// <summary>
        /// Only the five location collections are prepared here. AvailableShippingServices and
        /// AvailableShipToLocations stay null until Initialize is called with a site code.
        /// </summary>
        public SelectIntlShippingServicesViewModel(BaseViewModel owner)
            : base(owner)
        {
            this.Header = "Select International Shipping Services";

            this.ShipToLocations1 = new Collection<DataRowView>();
            this.ShipToLocations2 = new Collection<DataRowView>();
            this.ShipToLocations3 = new Collection<DataRowView>();
            this.ShipToLocations4 = new Collection<DataRowView>();
            this.ShipToLocations5 = new Collection<DataRowView>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the site's international services and ship-to locations into DataViews and filters
        /// each one. The service filter LIKE 'Flat,%' keeps rows whose ServiceTypes text starts
        /// with "Flat,": a value such as "Flat,X" passes, while "Flat" with no comma, or a list
        /// that starts with another type, is hidden.
        /// </summary>
        internal void Initialize(SiteCodeType siteCode)
        {
            AvailableShippingServices = BaseViewModel.DbManager.GetInternationalShippingServices(siteCode, null, null).AsDataView();
            _availableShippingServices.RowFilter = "ServiceTypes LIKE 'Flat,%'";

            // Locations whose ExtraInfo is 'None' are hidden. ExtraInfo is also the value that
            // BuildIntlShippingServiceOptions sends for each chosen location.
            _availableShipToLocations = BaseViewModel.DbManager.GetAvailableShipToLocations(siteCode).AsDataView();
            _availableShipToLocations.RowFilter = "ExtraInfo <> 'None'";
            OnPropertyChanged("AvailableShipToLocations");
        }

        /// <summary>
        /// Closes the gap left by clearing one of slots 1 to 4. It finds the first empty slot,
        /// copies every later slot's cost, additional cost, locations and service one position up,
        /// and then empties slot 5. For example, with A, B and C in slots 1 to 3, clearing slot 2
        /// copies C into slot 2 and the empty slot 4 into slot 3, which leaves A and C followed by
        /// three empty slots.
        /// </summary>
        private void MoveShippingServicesUp()
        {
            if (_shippingService1 == null)
            {
                // Costs, additional costs and locations are copied before the services. A service
                // setter that receives null re-enters this method, and at that point the other
                // columns already match the shifted services.
                ShippingCost1 = _shippingCost2;
                ShippingCost2 = _shippingCost3;
                ShippingCost3 = _shippingCost4;
                ShippingCost4 = _shippingCost5;

                AdditionalShippingCost1 = AdditionalShippingCost2;
                AdditionalShippingCost2 = AdditionalShippingCost3;
                AdditionalShippingCost3 = AdditionalShippingCost4;
                AdditionalShippingCost4 = AdditionalShippingCost5;

                ShipToLocations1 = ShipToLocations2;
                ShipToLocations2 = ShipToLocations3;
                ShipToLocations3 = ShipToLocations4;
                ShipToLocations4 = ShipToLocations5;

                // Copying a null service, because the next slot was already empty, goes through
                // that slot's setter. The setter calls this method again to close the new gap
                // before this call continues. Copying null onto a slot that is already empty
                // changes nothing and does not recurse.
                ShippingService1 = ShippingService2;
                ShippingService2 = ShippingService3;
                ShippingService3 = ShippingService4;
                ShippingService4 = ShippingService5;
            }
            else if (_shippingService2 == null)
            {
                ShippingCost2 = ShippingCost3;
                ShippingCost3 = ShippingCost4;
                ShippingCost4 = ShippingCost5;

                AdditionalShippingCost2 = AdditionalShippingCost3;
                AdditionalShippingCost3 = AdditionalShippingCost4;
                AdditionalShippingCost4 = AdditionalShippingCost5;

                ShipToLocations2 = ShipToLocations3;
                ShipToLocations3 = ShipToLocations4;
                ShipToLocations4 = ShipToLocations5;

                ShippingService2 = ShippingService3;
                ShippingService3 = ShippingService4;
                ShippingService4 = ShippingService5;
            }
            else if (_shippingService3 == null)
            {
                ShippingCost3 = ShippingCost4;
                ShippingCost4 = ShippingCost5;

                AdditionalShippingCost3 = AdditionalShippingCost4;
                AdditionalShippingCost4 = AdditionalShippingCost5;

                ShipToLocations3 = ShipToLocations4;
                ShipToLocations4 = ShipToLocations5;

                ShippingService3 = ShippingService4;
                ShippingService4 = ShippingService5;
            }
            else if (_shippingService4 == null)
            {
                // Only slot 4 was empty, so slot 5 moves into it and the block below clears slot
                // 5.
                ShippingCost4 = ShippingCost5;
                AdditionalShippingCost4 = AdditionalShippingCost5;
                ShipToLocations4 = ShipToLocations5;
                ShippingService4 = ShippingService5;
            }
            // Every path ends by emptying slot 5, whose content has been copied up. Giving it a
            // new collection stops it from sharing the instance that slot 4 now holds.
            ShippingCost5 = null;
            AdditionalShippingCost5 = null;
            ShipToLocations5 = new Collection<DataRowView>();
            ShippingService5 = null;
        }

        /// <summary>
        /// The remove commands only null the slot's service and let the setter do the rest. For
        /// slots 1 to 4 this compacts the list; for slot 5 it only clears the service.
        /// </summary>
        private void RemoveShippingService1()
        {
            ShippingService1 = null;
        }

        private void RemoveShippingService2()
        {
            ShippingService2 = null;
        }

        private void RemoveShippingService3()
        {
            ShippingService3 = null;
        }

        private void RemoveShippingService4()
        {
            ShippingService4 = null;
        }

        private void RemoveShippingService5()
        {
            ShippingService5 = null;
        }

        /// <summary>
        /// Returns null when the selection can be used, and otherwise a message for the user.
        /// Clearing a slot compacts the rest toward slot 1, so an empty slot 1 is treated as
        /// meaning no service was chosen.
        /// </summary>
        internal string Validate()
        {
            string msg = null;

            
            if (ShippingService1 == null)
            {
                msg = "At least one shipping service must be selected.";
            }

            return msg;
        }

        /// <summary>
        /// Builds one option per filled slot, in slot order, with the slot number as its priority,
        /// and skips empty slots. The priorities therefore skip a number only if a middle slot is
        /// empty. For example, slot 1 with cost 5.0 and no additional cost gives priority 1, cost
        /// 5.0 and additional cost 0, all in currencyCode.
        /// </summary>
        internal InternationalShippingServiceOptionsType[] BuildIntlShippingServiceOptions(CurrencyCodeType currencyCode)
        {
            MyObservableCollection<InternationalShippingServiceOptionsType> shippingServiceOptions = new MyObservableCollection<InternationalShippingServiceOptionsType>();

            InternationalShippingServiceOptionsType shippingServiceOption;
            MyObservableCollection<string> shipToLocations;

            if (ShippingService1 != null)
            {
                shippingServiceOption = new InternationalShippingServiceOptionsType();
                // The Specified flag must be true for XML serialization to include
                // ShippingServicePriority. Without it, the priority would be left out of the
                // request.
                shippingServiceOption.ShippingServicePriority = 1;
                shippingServiceOption.ShippingServicePrioritySpecified = true;
                // The service code is taken from the ShippingService column of the chosen row.
                shippingServiceOption.ShippingService = ShippingService1["ShippingService"] as string;
                shippingServiceOption.ShippingServiceCost = new AmountType();
                shippingServiceOption.ShippingServiceCost.currencyID = currencyCode;
                // A null cost is sent as 0 rather than being left unset.
                shippingServiceOption.ShippingServiceCost.Value = (ShippingCost1 != null ? ShippingCost1.Value : 0);
                shippingServiceOption.ShippingServiceAdditionalCost = new AmountType();
                shippingServiceOption.ShippingServiceAdditionalCost.currencyID = currencyCode;
                shippingServiceOption.ShippingServiceAdditionalCost.Value = (AdditionalShippingCost1 != null ? AdditionalShippingCost1.Value : 0);
                // An empty collection produces an empty array; only a null collection leaves
                // ShipToLocation unset. Each location is sent as the ExtraInfo value of its row.
                if (ShipToLocations1 != null)
                {
                    shipToLocations = new MyObservableCollection<string>();
                    foreach (var loc in ShipToLocations1)
                    {
                        var row = loc as DataRowView;
                        shipToLocations.Add(row["ExtraInfo"] as string);
                    }
                    shippingServiceOption.ShipToLocation = shipToLocations.ToArray();
                }
                shippingServiceOptions.Add(shippingServiceOption);
            }

            // Slots 2 to 5 repeat the slot 1 steps with their own fields, and each uses its slot
            // number as the priority.
            if (ShippingService2 != null)
            {
                shippingServiceOption = new InternationalShippingServiceOptionsType();
                shippingServiceOption.ShippingServicePriority = 2;
                shippingServiceOption.ShippingServicePrioritySpecified = true;
                shippingServiceOption.ShippingService = ShippingService2["ShippingService"] as string;
                shippingServiceOption.ShippingServiceCost = new AmountType();
                shippingServiceOption.ShippingServiceCost.currencyID = currencyCode;
                shippingServiceOption.ShippingServiceCost.Value = (ShippingCost2 != null ? ShippingCost2.Value : 0);
                shippingServiceOption.ShippingServiceAdditionalCost = new AmountType();
                shippingServiceOption.ShippingServiceAdditionalCost.currencyID = currencyCode;
                shippingServiceOption.ShippingServiceAdditionalCost.Value = (AdditionalShippingCost2 != null ? AdditionalShippingCost2.Value : 0);
                if (ShipToLocations2 != null)
                {
                    shipToLocations = new MyObservableCollection<string>();
                    foreach (var loc in ShipToLocations2)
                    {
                        var row = loc as DataRowView;
                        shipToLocations.Add(row["ExtraInfo"] as string);
                    }
                    shippingServiceOption.ShipToLocation = shipToLocations.ToArray();
                }
                shippingServiceOptions.Add(shippingServiceOption);
            }

            if (ShippingService3 != null)
            {
                shippingServiceOption = new InternationalShippingServiceOptionsType();
                shippingServiceOption.ShippingServicePriority = 3;
                shippingServiceOption.ShippingServicePrioritySpecified = true;
                shippingServiceOption.ShippingService = ShippingService3["ShippingService"] as string;
                shippingServiceOption.ShippingServiceCost = new AmountType();
                shippingServiceOption.ShippingServiceCost.currencyID = currencyCode;
                shippingServiceOption.ShippingServiceCost.Value = (ShippingCost3 != null ? ShippingCost3.Value : 0);
                shippingServiceOption.ShippingServiceAdditionalCost = new AmountType();
                shippingServiceOption.ShippingServiceAdditionalCost.currencyID = currencyCode;
                shippingServiceOption.ShippingServiceAdditionalCost.Value = (AdditionalShippingCost3 != null ? AdditionalShippingCost3.Value : 0);
                if (ShipToLocations3 != null)
                {
                    shipToLocations = new MyObservableCollection<string>();
                    foreach (var loc in ShipToLocations3)
                    {
                        var row = loc as DataRowView;
                        shipToLocations.Add(row["ExtraInfo"] as string);
                    }
                    shippingServiceOption.ShipToLocation = shipToLocations.ToArray();
                }
                shippingServiceOptions.Add(shippingServiceOption);
            }
            
            if (ShippingService4 != null)
            {
                shippingServiceOption = new InternationalShippingServiceOptionsType();
                shippingServiceOption.ShippingServicePriority = 4;
                shippingServiceOption.ShippingServicePrioritySpecified = true;
                shippingServiceOption.ShippingService = ShippingService4["ShippingService"] as string;
                shippingServiceOption.ShippingServiceCost = new AmountType();
                shippingServiceOption.ShippingServiceCost.currencyID = currencyCode;
                shippingServiceOption.ShippingServiceCost.Value = (ShippingCost4 != null ? ShippingCost4.Value : 0);
                shippingServiceOption.ShippingServiceAdditionalCost = new AmountType();
                shippingServiceOption.ShippingServiceAdditionalCost.currencyID = currencyCode;
                shippingServiceOption.ShippingServiceAdditionalCost.Value = (AdditionalShippingCost4 != null ? AdditionalShippingCost4.Value : 0);
                if (ShipToLocations4 != null)
                {
                    shipToLocations = new MyObservableCollection<string>();
                    foreach (var loc in ShipToLocations4)
                    {
                        var row = loc as DataRowView;
                        shipToLocations.Add(row["ExtraInfo"] as string);
                    }
                    shippingServiceOption.ShipToLocation = shipToLocations.ToArray();
                }
                shippingServiceOptions.Add(shippingServiceOption);
            }    
                            
            // Slot 5 can only be filled while UseGSP is off, because turning UseGSP on clears it.
            if (ShippingService5 != null)
            {
                shippingServiceOption = new InternationalShippingServiceOptionsType();
                shippingServiceOption.ShippingServicePriority = 5;
                shippingServiceOption.ShippingServicePrioritySpecified = true;
                shippingServiceOption.ShippingService = ShippingService5["ShippingService"] as string;
                shippingServiceOption.ShippingServiceCost = new AmountType();
                shippingServiceOption.ShippingServiceCost.currencyID = currencyCode;
                shippingServiceOption.ShippingServiceCost.Value = (ShippingCost5 != null ? ShippingCost5.Value : 0);
                shippingServiceOption.ShippingServiceAdditionalCost = new AmountType();
                shippingServiceOption.ShippingServiceAdditionalCost.currencyID = currencyCode;
                shippingServiceOption.ShippingServiceAdditionalCost.Value = (AdditionalShippingCost5 != null ? AdditionalShippingCost5.Value : 0);
                if (ShipToLocations5 != null)
                {
                    shipToLocations = new MyObservableCollection<string>();
                    foreach (var loc in ShipToLocations5)
                    {
                        var row = loc as DataRowView;
                        shipToLocations.Add(row["ExtraInfo"] as string);
                    }
                    shippingServiceOption.ShipToLocation = shipToLocations.ToArray();
                }
                shippingServiceOptions.Add(shippingServiceOption);
            }

            // The array keeps the order in which options were added, which is slot order.
            return shippingServiceOptions.ToArray();
        }

        #endregion
    }
}
