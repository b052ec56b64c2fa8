/*
 * Backs an editor for the international part of a seller shipping profile. It holds one of three
 * modes (flat, calculated or buyer-to-contact), up to five service slots, and a handling cost and
 * Global Shipping Program switch; each slot has a service row, a cost, an additional cost and a
 * set of ship-to locations. SetSite loads the site's service and location lists into DataViews and
 * re-maps current selections by name. Initialize then fills the slots from a stored profile, while
 * AddProfile prepares an empty flat one. Once InitializationCompleted is set, clearing a slot
 * shifts later slots up. PopulateShippingProfile writes the mode and filled slots into a
 * ShippingPolicyInfo.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using eBayAPIManager.ebaySvc;
using Main.Helper;
using Common;
using eBayAPIManager;
using SellerProfilesManagementService = eBayAPIManager.SellerProfilesManagementService;

namespace Main.ViewModel
{
  public class AddInternationalShippingProfileViewModel : BaseViewModel
  {
    #region Private variables

      /// <summary>
      /// Backing fields for the five remove commands; each is created on first read of its property
      /// and reused afterwards.
      /// </summary>
      private RelayCommand _removeShippingService1Command;
      private RelayCommand _removeShippingService2Command;
      private RelayCommand _removeShippingService3Command;
      private RelayCommand _removeShippingService4Command;
      private RelayCommand _removeShippingService5Command;

      /// <summary>
      /// Mode flags. The mode setters keep at most one of the first three true by writing the other
      /// backing fields directly, so the other setters' side effects don't run.
      /// </summary>
      private bool _isFlat;
      private bool _isCalculated;
      private bool _isBuyerToContact;
      private bool _useGSP;

      /// <summary>
      /// Service list for the current site, filtered by mode; every non-null slot holds a row taken
      /// from this view, so a slot must be re-mapped whenever the view is replaced.
      /// </summary>
      private DataView _availableShippingServices;
      private DataRowView _shippingService1;
      private DataRowView _shippingService2;
      private DataRowView _shippingService3;
      private DataRowView _shippingService4;
      private DataRowView _shippingService5;

      /// <summary>
      /// Per-slot flat costs; null means no value was entered, and then no Amount is written for
      /// that cost.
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
      /// Only written to the policy in calculated mode; the flat and buyer-to-contact setters reset
      /// it to null.
      /// </summary>
      private double? _handlingCost;

      /// <summary>
      /// Ship-to location list for the current site; each slot's collection holds rows taken from
      /// this view and is matched by the ExtraInfo column.
      /// </summary>
      private DataView _availableShipToLocations;
      private Collection<DataRowView> _shipToLocations1;
      private Collection<DataRowView> _shipToLocations2;
      private Collection<DataRowView> _shipToLocations3;
      private Collection<DataRowView> _shipToLocations4;
      private Collection<DataRowView> _shipToLocations5;

      /// <summary>
      /// Identify the seller and site whose lists and stored service rows are loaded; set by
      /// Initialize or AddProfile.
      /// </summary>
      private string _eBayUserID;
      private SiteCodeType _siteCode;

    #endregion

      /// <summary>
      /// Each remove command ignores its parameter and clears its slot through the property setter,
      /// so the shift logic runs when initialization is complete.
      /// </summary>
      public RelayCommand RemoveShippingService1Command
      {
          get { return _removeShippingService1Command ?? (_removeShippingService1Command = new RelayCommand(p => RemoveShippingService1())); }
      }

      public RelayCommand RemoveShippingService2Command
      {
          get { return _removeShippingService2Command ?? (_removeShippingService2Command = new RelayCommand(p => RemoveShippingService2())); }
      }

      public RelayCommand RemoveShippingService3Command
      {
          get { return _removeShippingService3Command ?? (_removeShippingService3Command = new RelayCommand(p => RemoveShippingService3())); }
      }

      public RelayCommand RemoveShippingService4Command
      {
          get { return _removeShippingService4Command ?? (_removeShippingService4Command = new RelayCommand(p => RemoveShippingService4())); }
      }

      public RelayCommand RemoveShippingService5Command
      {
          get { return _removeShippingService5Command ?? (_removeShippingService5Command = new RelayCommand(p => RemoveShippingService5())); }
      }

      #region public properties

      /// <summary>
      /// Gates the shift-on-clear behaviour in the ShippingService setters. It is false while
      /// loading (SetSite lowers it), so clearing slots during setup leaves the other slots in
      /// place.
      /// </summary>
      public bool InitializationCompleted { get; set; }

      /// <summary>
      /// Selecting flat filters the service list to rows whose ServiceTypes starts with "Flat,",
      /// then clears every slot, because rows from another mode may not pass the new filter.
      /// AvailableShippingServices must already be loaded by SetSite, or the RowFilter assignment
      /// fails. Setting false changes only the flag and notifies.
      /// </summary>
      public bool IsFlat
      {
        get { return _isFlat; }
        set {
          _isFlat = value;
          if (value == true)
          {
            AvailableShippingServices.RowFilter = "ServiceTypes LIKE 'Flat,%'";

            // switch off other radio buttons
            _isCalculated = false;
            _isBuyerToContact = false;
            // Remove optional fields
            HandlingCost = null;

            RemoveAllShippingServices();
          }
          OnPropertyChanged("IsFlat");
          OnPropertyChanged("AllowSelectionOfServices");
        }
      }

      /// <summary>
      /// Selecting calculated filters to rows whose ServiceTypes contains "Calculated," anywhere
      /// and clears all slots. Unlike flat, it keeps HandlingCost, which only the calculated policy
      /// writes.
      /// </summary>
      public bool IsCalculated
      {
        get { return _isCalculated; }
        set
        {
          _isCalculated = value;
          if (value == true)
          {
            AvailableShippingServices.RowFilter = "ServiceTypes LIKE '%Calculated,%'";

            // switch off other radio buttons
            _isFlat = false;
            _isBuyerToContact = false;

            RemoveAllShippingServices();
          }
          OnPropertyChanged("IsCalculated");
          OnPropertyChanged("AllowSelectionOfServices");
        }
      }

      /// <summary>
      /// Buyer-to-contact keeps only rows with no ServiceTypes value, turns off GSP, drops the
      /// handling cost and clears all slots. AllowSelectionOfServices then reports false.
      /// </summary>
      public bool IsBuyerToContact
      {
        get { return _isBuyerToContact; }
        set
        {
          _isBuyerToContact = value;
          if (value == true)
          {
            AvailableShippingServices.RowFilter = "ServiceTypes IS NULL";

            // switch off other radio buttons
            _isFlat = false;
            _isCalculated = false;
            // Remove optional fields
            UseGSP = false;
            HandlingCost = null;

            RemoveAllShippingServices();
          }
          OnPropertyChanged("IsBuyerToContact");
          OnPropertyChanged("AllowSelectionOfServices");
        }
      }

      // GSP = Global Shipping Program
      public bool UseGSP
      {
        // Turning GSP on clears slot 5, which is left out of the policy while GSP is on. After
        // initialization, that clear also runs the shift, which only packs slots if a gap exists
        // among slots 1 to 4.
        get { return _useGSP; }
        set
        {
          _useGSP = value;
          if (value == true)
          {
            ShippingService5 = null;
          }
          OnPropertyChanged("UseGSP");
          OnPropertyChanged("IsNotUsingGSP");
        }
      }

      /// <summary>
      /// Inverse of UseGSP, raised from the UseGSP setter so anything depending on it updates too.
      /// </summary>
      public bool IsNotUsingGSP
      {
        get 
        { 
          return _useGSP == false; 
        }
      }

      // This is set to false in case of Buyer To Contact service.
      public bool AllowSelectionOfServices
      {
        // Reads the backing fields, so it reflects the mode as soon as a mode setter has written
        // them.
        get{ return (this._isFlat || this._isCalculated); }
      }

      /// <summary>
      /// Replacing the view invalidates the rows held in the slots; SetSite re-selects them by name
      /// straight after assigning this.
      /// </summary>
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
      /// Clearing after initialization delegates to MoveShippingServicesUp, which raises every
      /// slot-related notification itself; otherwise only this slot's value and its dependent flags
      /// are raised. The same pattern repeats for slots 2 to 5.
      /// </summary>
      public DataRowView ShippingService1
      {
        get { return _shippingService1; }
        set
        {
          _shippingService1 = value;

          if (value == null && this.InitializationCompleted)
          {
            this.MoveShippingServicesUp();
          }
          else
          {
            OnPropertyChanged("ShippingService1");
            OnPropertyChanged("IsShippingService2Enabled");
            OnPropertyChanged("IsShippingCost1Enabled");
            OnPropertyChanged("IsAdditionalShippingCost1Enabled");
            OnPropertyChanged("IsShipToLocations1Enabled");
          }
        }
      }

      public DataRowView ShippingService2
      {
        get { return _shippingService2; }
        set
        {
          _shippingService2 = value;

          if (value == null && this.InitializationCompleted)
          {
            this.MoveShippingServicesUp();
          }
          else
          {
            OnPropertyChanged("ShippingService2");
            OnPropertyChanged("IsShippingService3Enabled");
            OnPropertyChanged("IsShippingCost2Enabled");
            OnPropertyChanged("IsAdditionalShippingCost2Enabled");
            OnPropertyChanged("IsShipToLocations2Enabled");
          }
        }
      }

      public DataRowView ShippingService3
      {
        get { return _shippingService3; }
        set
        {
          _shippingService3 = value;

          if (value == null && this.InitializationCompleted)
          {
            this.MoveShippingServicesUp();
          }
          else
          {
            OnPropertyChanged("ShippingService3");
            OnPropertyChanged("IsShippingService4Enabled");
            OnPropertyChanged("IsShippingCost3Enabled");
            OnPropertyChanged("IsAdditionalShippingCost3Enabled");
            OnPropertyChanged("IsShipToLocations3Enabled");
          }
        }
      }

      public DataRowView ShippingService4
      {
        get { return _shippingService4; }
        set
        {
          _shippingService4 = value;

          if (value == null && this.InitializationCompleted)
          {
            this.MoveShippingServicesUp();
          }
          else
          {
            OnPropertyChanged("ShippingService4");
            OnPropertyChanged("IsShippingService5Enabled");
            OnPropertyChanged("IsShippingCost4Enabled");
            OnPropertyChanged("IsAdditionalShippingCost4Enabled");
            OnPropertyChanged("IsShipToLocations4Enabled");
          }
        }
      }

      /// <summary>
      /// Slot 5 has no next slot, so there is no "next service enabled" flag to raise here.
      /// </summary>
      public DataRowView ShippingService5
      {
        get { return _shippingService5; }
        set
        {
          _shippingService5 = value;

          if (value == null && this.InitializationCompleted)
          {
            this.MoveShippingServicesUp();
          }
          else
          {
            OnPropertyChanged("ShippingService5");
            OnPropertyChanged("IsShippingCost5Enabled");
            OnPropertyChanged("IsAdditionalShippingCost5Enabled");
            OnPropertyChanged("IsShipToLocations5Enabled");
          }
        }
      }

    /// <summary>
    /// Slot n+1 is only enabled once slot n holds a service, so slots are filled in order. Together
    /// with the shift on clear, this keeps filled slots contiguous from slot 1.
    /// </summary>
    public bool IsShippingService2Enabled
    {
      get { return (this.ShippingService1 != null); }
    }

    public bool IsShippingService3Enabled
    {
      get { return  (this.ShippingService2 != null); }
    }

    public bool IsShippingService4Enabled
    {
      get { return (this.ShippingService3 != null); }
    }

    public bool IsShippingService5Enabled
    {
      get { return (this.ShippingService4 != null); }
    }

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

      /// <summary>
      /// Costs are editable only in flat mode and only for a filled slot; in calculated and
      /// buyer-to-contact modes they stay disabled.
      /// </summary>
      public bool IsShippingCost1Enabled
      {
        get 
        {
          if (this.ShippingService1 == null)
          {
            return false;
          }
          
          return this.IsFlat;
        }
      }

      public bool IsShippingCost2Enabled
      {
        get
        {
          if (this.ShippingService2 == null || this.IsFlat == false)
          {
            return false;
          }

          return true;
        }
      }

      public bool IsShippingCost3Enabled
      {
        get
        {
          if (this.ShippingService3 == null || this.IsFlat == false)
          {
            return false;
          }

          return true;
        }
      }

      public bool IsShippingCost4Enabled
      {
        get
        {
          if (this.ShippingService4 == null || this.IsFlat == false)
          {
            return false;
          }

          return true;
        }
      }

      public bool IsShippingCost5Enabled
      {
        get
        {
          if (this.ShippingService5 == null || this.IsFlat == false)
          {
            return false;
          }

          return true;
        }
      }

      /// <summary>
      /// Raises a notification only when the value really changes; two nulls compare equal, so
      /// clearing an already empty cost is silent.
      /// </summary>
      public double? AdditionalShippingCost1
      {
        get { return _additionalShippingCost1; }
        set
        {
          if (this._additionalShippingCost1 != value)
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
          if (this._additionalShippingCost2 != value)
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
          if (this._additionalShippingCost3 != value)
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
          if (this._additionalShippingCost4 != value)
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
          if (this._additionalShippingCost5 != value)
          {
            _additionalShippingCost5 = value;
            OnPropertyChanged("AdditionalShippingCost5");
          }
        }
      }

      /// <summary>
      /// The additional cost follows the same rule as the main cost of the same slot.
      /// </summary>
      public bool IsAdditionalShippingCost1Enabled
      {
        get { return this.IsShippingCost1Enabled; }
      }

      public bool IsAdditionalShippingCost2Enabled
      {
        get { return this.IsShippingCost2Enabled; }
      }

      public bool IsAdditionalShippingCost3Enabled
      {
        get { return this.IsShippingCost3Enabled; }
      }

      public bool IsAdditionalShippingCost4Enabled
      {
        get { return this.IsShippingCost4Enabled; }
      }

      public bool IsAdditionalShippingCost5Enabled
      {
        get { return this.IsShippingCost5Enabled; }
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

      public DataView AvailableShipToLocations
      {
        get { return _availableShipToLocations; }
        set
        {
          _availableShipToLocations = value;
          OnPropertyChanged("AvailableShipToLocations");
        }
      }

      /// <summary>
      /// Compares references, so assigning a new collection with the same rows still notifies,
      /// while changing items inside the current collection does not go through this setter.
      /// </summary>
      public Collection<DataRowView> ShipToLocations1
      {
        get { return _shipToLocations1; }
        set
        {
          if (this._shipToLocations1 != value)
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
          if (this._shipToLocations2 != value)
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
          if (this._shipToLocations3 != value)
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
          if (this._shipToLocations4 != value)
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
          if (this._shipToLocations5 != value)
          {
            _shipToLocations5 = value;
            OnPropertyChanged("ShipToLocations5");
          }
        }
      }

      /// <summary>
      /// Locations can be chosen in any mode as long as the slot holds a service.
      /// </summary>
      public bool IsShipToLocations1Enabled
      {
        get { return (this.ShippingService1 != null); }
      }

      public bool IsShipToLocations2Enabled
      {
        get { return (this.ShippingService2 != null); }
      }

      public bool IsShipToLocations3Enabled
      {
        get { return (this.ShippingService3 != null); }
      }

      public bool IsShipToLocations4Enabled
      {
        get { return (this.ShippingService4 != null); }
      }

      public bool IsShipToLocations5Enabled
      {
        get { return (this.ShippingService5 != null); }
      }
    #endregion
    #region Constructor

    /// <summary>
    /// The five location collections are created through the application dispatcher. Invoke waits
    /// for them, so they exist before the constructor returns and SetSite can read them.
    /// </summary>
    public AddInternationalShippingProfileViewModel(BaseViewModel owner)
      : base(owner)
    {
      this.Header = "International Shipping Profile Editor";

        System.Windows.Application.Current.Dispatcher.Invoke(() =>
        {
            ShipToLocations1 = new MyObservableCollection<DataRowView>();
            ShipToLocations2 = new MyObservableCollection<DataRowView>();
            ShipToLocations3 = new MyObservableCollection<DataRowView>();
            ShipToLocations4 = new MyObservableCollection<DataRowView>();
            ShipToLocations5 = new MyObservableCollection<DataRowView>();
        });
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Loads a stored profile row. Order matters: SetSite must load the filtered service view
    /// before a mode setter assigns RowFilter, and the flag stays lowered until the end so that
    /// loading slots and clearing unused ones never triggers the shift.
    /// </summary>
    public void Initialize(DataRowView drShippingProfile)
    {
      _eBayUserID = drShippingProfile["eBayUserID"] as string;

      // SiteID holds the enum member name as text; a value that doesn't name a SiteCodeType member
      // makes Enum.Parse throw.
      _siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), drShippingProfile["SiteID"] as string);

      // The column must hold a boxed long; DBNull or another numeric type yields null from "as",
      // and .Value then throws.
      long profileId = (drShippingProfile["ProfileID"] as long?).Value;

      this.SetSite(_siteCode);

      // The stored type is compared with the enum names; any text other than Flat or Calculated
      // falls through to buyer-to-contact. Each mode setter also clears the slots that SetSite may
      // have kept.
      string strShippingType = Convert.ToString(drShippingProfile["InternationalShippingType"]);
      if (strShippingType == ShippingTypeCodeType.Flat.ToString())
      {
        this.IsFlat = true;
      }
      else if (strShippingType == ShippingTypeCodeType.Calculated.ToString())
      {
        this.IsCalculated = true;
      }
      else
      { 
        this.IsBuyerToContact = true;
      }

      // Handling Cost:
      if (drShippingProfile["InternationalPackagingHandlingCosts"] != DBNull.Value)
      {
        // Set after the mode, because the flat and buyer-to-contact setters reset HandlingCost to
        // null.
        this.HandlingCost = Convert.ToDouble(drShippingProfile["InternationalPackagingHandlingCosts"]);
      }

      string packagesOrNothing;
      string[] shipToLocationsArray;
      
      // Profile-level locations are split on commas, dropping empty pieces: "A,,B" gives
      // ["A","B"].
      if (drShippingProfile["ShipToLocationsAsCSV"] != DBNull.Value)
      {
        packagesOrNothing = drShippingProfile["ShipToLocationsAsCSV"] as string;
        shipToLocationsArray = packagesOrNothing.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
      }

      // Now deal with individual shipping services.
      DataTable dt = DbManager.GetAllInternationalShippingPolicyInfoService(_eBayUserID, _siteCode, profileId, null, null);

      // Each row is one stored service for this profile; its SortOrderId chooses the slot (1 to 5)
      // it fills.
      foreach (DataRow dr in dt.Rows)
      {
        int sortOrderId = (dr["SortOrderId"] as int?).Value;
        string shippingService = dr["ShippingService"] as string;
        double shippingCost = Convert.ToDouble(dr["ShippingServiceCost"]);
        double additionalShippingCost = Convert.ToDouble(dr["ShippingServiceAdditionalCost"]);

        // Reset per row so a row without locations gets an empty selection rather than the
        // previous row's list.
        shipToLocationsArray = null;

        if (dr["ShipToLocationsAsCSV"] != DBNull.Value)
        {
          packagesOrNothing = dr["ShipToLocationsAsCSV"] as string;
          shipToLocationsArray = packagesOrNothing.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        }

        // Ids outside 1 to 5 match no branch and the row is skipped. SelectShippingService returns
        // null when the stored name isn't in the filtered view, which leaves that slot empty.
        if (sortOrderId == 1)
        { 
          this.ShippingService1 = this.SelectShippingService(shippingService);
          this.ShippingCost1 = shippingCost;
          this.AdditionalShippingCost1 = additionalShippingCost;
          this.ShipToLocations1 = this.SelectShipToLocations(shipToLocationsArray);
          OnPropertyChanged("ShipToLocations1");
        }
        else if (sortOrderId == 2)
        {
          this.ShippingService2 = this.SelectShippingService(shippingService);
          this.ShippingCost2 = shippingCost;
          this.AdditionalShippingCost2 = additionalShippingCost;
          this.ShipToLocations2 = this.SelectShipToLocations(shipToLocationsArray);
          OnPropertyChanged("ShipToLocations2");
        }
        else if (sortOrderId == 3)
        {
          this.ShippingService3 = this.SelectShippingService(shippingService);
          this.ShippingCost3 = shippingCost;
          this.AdditionalShippingCost3 = additionalShippingCost;
          this.ShipToLocations3 = this.SelectShipToLocations(shipToLocationsArray);
          OnPropertyChanged("ShipToLocations3");
        }
        else if (sortOrderId == 4)
        {
          this.ShippingService4 = this.SelectShippingService(shippingService);
          this.ShippingCost4 = shippingCost;
          this.AdditionalShippingCost4 = additionalShippingCost;
          this.ShipToLocations4 = this.SelectShipToLocations(shipToLocationsArray);
          OnPropertyChanged("ShipToLocations4");
        }
        else if (sortOrderId == 5)
        {
          this.ShippingService5 = this.SelectShippingService(shippingService);
          this.ShippingCost5 = shippingCost;
          this.AdditionalShippingCost5 = additionalShippingCost;
          this.ShipToLocations5 = this.SelectShipToLocations(shipToLocationsArray);
          OnPropertyChanged("ShipToLocations5");
        }
      }

      // Clears the slots past the row count so that no slot keeps an earlier selection, and
      // re-raises each slot's enabled flags. This assumes the rows filled slots 1 to Count. With 2
      // rows, slots 3 to 5 are cleared; with 0 or 5 or more rows nothing is cleared here.
      if (dt.Rows.Count == 1)
      {
        this.ShippingService5 = null;
        this.ShippingService4 = null;
        this.ShippingService3 = null;
        this.ShippingService2 = null;
      }
      else if (dt.Rows.Count == 2)
      {
        this.ShippingService5 = null;
        this.ShippingService4 = null;
        this.ShippingService3 = null;
      }
      else if (dt.Rows.Count == 3)
      {
        this.ShippingService5 = null;
        this.ShippingService4 = null;
      }
      else if (dt.Rows.Count == 4)
      {
        this.ShippingService5 = null;
      }

      // Loading is done, so from here a cleared slot packs the later ones up.
      this.InitializationCompleted = true;
    }

    /// <summary>
    /// Starts a new profile for a seller and site. It loads the site lists first, because the
    /// IsFlat setter needs the filtered service view.
    /// </summary>
    internal void AddProfile(SiteCodeType siteCode, string eBayUserID)
    {
      _siteCode = siteCode;
      _eBayUserID = eBayUserID;

      // By default
      this.SetSite(siteCode);
      // Defaults are flat mode with GSP on; UseGSP = true also clears slot 5.
      this.IsFlat = true;
      this.UseGSP = true;

        // Resets all five slots on the dispatcher thread. The flag is still lowered from SetSite,
        // so these nulls don't shift anything, and each slot gets a fresh empty location
        // collection.
        System.Windows.Application.Current.Dispatcher.Invoke(() =>
        {
            ShippingService1 = null;
            ShippingCost1 = null;
            AdditionalShippingCost1 = null;
            ShipToLocations1 = new MyObservableCollection<DataRowView>();
            ShippingService2 = null;
            ShippingCost2 = null;
            AdditionalShippingCost2 = null;
            ShipToLocations2 = new MyObservableCollection<DataRowView>();
            ShippingService3 = null;
            ShippingCost3 = null;
            AdditionalShippingCost3 = null;
            ShipToLocations3 = new MyObservableCollection<DataRowView>();
            ShippingService4 = null;
            ShippingCost4 = null;
            AdditionalShippingCost4 = null;
            ShipToLocations4 = new MyObservableCollection<DataRowView>();
            ShippingService5 = null;
            ShippingCost5 = null;
            AdditionalShippingCost5 = null;
            ShipToLocations5 = new MyObservableCollection<DataRowView>();
        });
        HandlingCost = null;
        // From here on, clearing a slot shifts the later slots up.
        this.InitializationCompleted = true;
    }

    /// <summary>
    /// Writes only the parts the current mode needs. Flat and calculated fill the service array; in
    /// the buyer-to-contact branch nothing is written to the policy. The checks run in the order
    /// buyer-to-contact, flat, calculated.
    /// </summary>
    internal void PopulateShippingProfile(SellerProfilesManagementService.ShippingPolicyInfo shippingPolicyInfo, string currencyId)
    {
      if (this.UseGSP)
      {

      }

      if (this._isBuyerToContact)
      {

      }
      else if (this._isFlat)
      {
        this.PopulateProfileForFlatServices(shippingPolicyInfo, currencyId);
      }
      else if (this._isCalculated)
      {
        this.PopulateProfileForCalculatedServices(shippingPolicyInfo, currencyId);
      }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Finds the first row in the filtered view whose ShippingService equals the name
    /// (case-sensitive). It returns null when nothing matches, which is how a service not offered
    /// under the current site or mode drops out of a slot.
    /// </summary>
    private DataRowView SelectShippingService(string shippingService)
    {
      DataRowView drv = null;
      foreach (DataRowView row in _availableShippingServices)
      {
        if ((row["ShippingService"] as string).Equals(shippingService))
        {
          drv = row;
          break;
        }
      }
      return drv;
    }

    /// <summary>
    /// Maps a combined domestic/international type to this editor's international mode. Flat and
    /// CalculatedDomesticFlatInternational give flat; Calculated and
    /// FlatDomesticCalculatedInternational give calculated; anything else gives buyer-to-contact. A
    /// value that doesn't name a ShippingTypeCodeType member makes Enum.Parse throw.
    /// </summary>
    private void SetShippingType(DataRow drShippingProfile)
    {
      string internalShippingTypeString = drShippingProfile["ShippingType"] as string;
      ShippingTypeCodeType internalShippingType =
        (ShippingTypeCodeType)Enum.Parse(typeof(ShippingTypeCodeType), internalShippingTypeString);
      if (internalShippingType == ShippingTypeCodeType.Flat || internalShippingType == ShippingTypeCodeType.CalculatedDomesticFlatInternational)
      {
        this.IsFlat = true;
      }
      else if (internalShippingType == ShippingTypeCodeType.Calculated || internalShippingType == ShippingTypeCodeType.FlatDomesticCalculatedInternational)
      {
        this.IsCalculated = true;
      }
      else
      {
        this.IsBuyerToContact = true;
      }
    }

    /// <summary>
    /// Reloads the service and location lists for a site and keeps whatever current selections the
    /// new lists still contain. The flag is lowered first and not raised again here, so the slot
    /// reassignments below never shift; Initialize and AddProfile raise it after loading.
    /// </summary>
    public void SetSite(SiteCodeType siteCode)
    {
      this.InitializationCompleted = false;

      // Names are captured before the views are replaced, because the held rows belong to the old
      // view. Empty slots become a name that no row is expected to match.
      string shippingService1 = (_shippingService1 != null) ? (_shippingService1["ShippingService"] as string) : string.Empty;
      string shippingService2 = (_shippingService2 != null) ? (_shippingService2["ShippingService"] as string) : string.Empty;
      string shippingService3 = (_shippingService3 != null) ? (_shippingService3["ShippingService"] as string) : string.Empty;
      string shippingService4 = (_shippingService4 != null) ? (_shippingService4["ShippingService"] as string) : string.Empty;
      string shippingService5 = (_shippingService5 != null) ? (_shippingService5["ShippingService"] as string) : string.Empty;

      // Current locations are likewise captured by ExtraInfo before the location view is rebuilt.
      MyObservableCollection<string> toLocations1 = this.GetSelectedShipToLocations(this.ShipToLocations1);
      MyObservableCollection<string> toLocations2 = this.GetSelectedShipToLocations(this.ShipToLocations2);
      MyObservableCollection<string> toLocations3 = this.GetSelectedShipToLocations(this.ShipToLocations3);
      MyObservableCollection<string> toLocations4 = this.GetSelectedShipToLocations(this.ShipToLocations4);
      MyObservableCollection<string> toLocations5 = this.GetSelectedShipToLocations(this.ShipToLocations5);

      // Assigning the view raises its notification; the filter for the current mode is applied
      // just after.
      AvailableShippingServices = DbManager.GetInternationalShippingServices(siteCode, null, null).AsDataView();

      if (_isFlat)
      {
        this.AvailableShippingServices.RowFilter = "ServiceTypes LIKE 'Flat,%'";
      }
      else if (_isCalculated)
      {
        this.AvailableShippingServices.RowFilter = "ServiceTypes LIKE '%Calculated,%'";
      }
      else
      {
        this.AvailableShippingServices.RowFilter = "ServiceTypes = NULL";
      }
    
      this.OnPropertyChanged("AvailableShippingServices");

      // Re-maps each slot by name in the new filtered view; a slot whose service the new site
      // doesn't offer becomes empty.
      this.ShippingService1 = this.SelectShippingService(shippingService1);
      this.ShippingService2 = this.SelectShippingService(shippingService2);
      this.ShippingService3 = this.SelectShippingService(shippingService3);
      this.ShippingService4 = this.SelectShippingService(shippingService4);
      this.ShippingService5 = this.SelectShippingService(shippingService5);

      // Written to the field and notified by hand. Rows whose ExtraInfo is "None" are filtered
      // out, so such a location can't be re-selected below.
      _availableShipToLocations = DbManager.GetAvailableShipToLocations(siteCode).AsDataView();
      _availableShipToLocations.RowFilter = "ExtraInfo <> 'None'";
      this.OnPropertyChanged("AvailableShipToLocations");

      // Each slot gets a new collection rebuilt from the captured names against the new view;
      // names not in the view are dropped.
      this.ShipToLocations1 = this.SelectShipToLocations(toLocations1.ToArray());
      this.ShipToLocations2 = this.SelectShipToLocations(toLocations2.ToArray());
      this.ShipToLocations3 = this.SelectShipToLocations(toLocations3.ToArray());
      this.ShipToLocations4 = this.SelectShipToLocations(toLocations4.ToArray());
      this.ShipToLocations5 = this.SelectShipToLocations(toLocations5.ToArray());
    }

    /// <summary>
    /// Converts a slot's selected rows back to their ExtraInfo strings; a null collection gives an
    /// empty list.
    /// </summary>
    private MyObservableCollection<string> GetSelectedShipToLocations(Collection<DataRowView> shipToLocations)
    {
      MyObservableCollection<string> currentShipToLocations = new MyObservableCollection<string>();

      if (shipToLocations != null)
      {
        foreach (DataRowView drv in shipToLocations)
        {
          currentShipToLocations.Add(drv["ExtraInfo"] as string);
        }
      }

      return currentShipToLocations;
    }

    /// <summary>
    /// Maps location names to rows of the filtered location view. Matching ignores case under the
    /// current culture, and the first match per name is taken. Output follows input order;
    /// unmatched names are dropped and repeated names add the same row twice.
    /// </summary>
    private MyObservableCollection<DataRowView> SelectShipToLocations(string[] shipToLocations)
    {
      MyObservableCollection<DataRowView> selectedRows = new MyObservableCollection<DataRowView>();

      // A null array (no stored locations) yields an empty collection rather than null, which
      // later code relies on when it reads Count.
      if (shipToLocations == null) return selectedRows;

      foreach (string shipToLocation in shipToLocations)
      {
        foreach (DataRowView row in this.AvailableShipToLocations)
        {
          if ((row["ExtraInfo"] as string).Equals(shipToLocation, StringComparison.CurrentCultureIgnoreCase))
          {
            selectedRows.Add(row);
            break;
          }
        }
      }

      return selectedRows;
    }

    /// <summary>
    /// Writes the flat type and one entry per filled slot, in slot order, so entries stay packed
    /// even if a slot is empty. Flat mode writes no handling cost.
    /// </summary>
    private void PopulateProfileForFlatServices(SellerProfilesManagementService.ShippingPolicyInfo shippingPolicyInfo, string currencyId)
    {
      shippingPolicyInfo.intlShippingType =
        ShippingTypeCodeType.Flat.ToString();

      int numOfServices = this.DetermineNumOfServicesOffered();
      // With no filled slots the service array is left as it was, after the type has been written.
      if (numOfServices == 0) return;
        
      shippingPolicyInfo.intlShippingPolicyInfoService =
        new SellerProfilesManagementService.ShippingPolicyInfoService[numOfServices];

      // Next free index in the output array; it only advances when a slot is written.
      int dimension = 0;

      if (_shippingService1 != null)
      {
        shippingPolicyInfo.intlShippingPolicyInfoService[dimension++] = this.PopulateProfileUsingFlatService(0, currencyId);
      }

      if (_shippingService2 != null)
      {
        shippingPolicyInfo.intlShippingPolicyInfoService[dimension++] = this.PopulateProfileUsingFlatService(1, currencyId);
      }

      if (_shippingService3 != null)
      {
        shippingPolicyInfo.intlShippingPolicyInfoService[dimension++] = this.PopulateProfileUsingFlatService(2, currencyId);
      }

      if (_shippingService4 != null)
      {
        shippingPolicyInfo.intlShippingPolicyInfoService[dimension++] = this.PopulateProfileUsingFlatService(3, currencyId);
      }

      // Slot 5 is written only while GSP is off.
      if (_shippingService5 != null && !this.UseGSP)
      {
        shippingPolicyInfo.intlShippingPolicyInfoService[dimension++] = this.PopulateProfileUsingFlatService(4, currencyId);
      }
    }

    /// <summary>
    /// Counts filled slots by checking each of the five service fields; the result is 0 to 5.
    /// </summary>
    private int DetermineNumOfServicesOffered()
    {
      int numOfServices = 0;

      if (_shippingService1 != null)
      {
        numOfServices++;
      }

      if (_shippingService2 != null)
      {
        numOfServices++;
      }

      if (_shippingService3 != null)
      {
        numOfServices++;
      }

      if (_shippingService4 != null)
      {
        numOfServices++;
      }

      if (_shippingService5 != null)
      {
        numOfServices++;
      }

      return numOfServices;
    }

    /// <summary>
    /// Builds one flat service entry from slot index 0 to 4, which maps to slots 1 to 5. Each cost
    /// becomes an Amount tagged with the given currency only when it has a value. For example,
    /// index 1 with ShippingCost2 7.5 and currency "EUR" gives shippingServiceCost 7.5 EUR, while a
    /// null AdditionalShippingCost2 leaves that Amount unset.
    /// </summary>
    private SellerProfilesManagementService.ShippingPolicyInfoService PopulateProfileUsingFlatService(int shippingServicesSpecifiedIdx, string currencyId)
    {
      string shippingService = string.Empty;
      // These defaults are overwritten for indexes 0 to 4, which are the only ones the callers
      // pass.
      double? shippingServiceCost = 0.0d;
      double? shippingServiceAdditionalCost = 0.0d;
      Collection<DataRowView> shipToLocations = null;

      if (shippingServicesSpecifiedIdx == 0)
      {
        shippingService = _shippingService1["ShippingService"] as string;
        shippingServiceCost = _shippingCost1;
        shippingServiceAdditionalCost = this.AdditionalShippingCost1;
        shipToLocations = ShipToLocations1;
      }
      else if (shippingServicesSpecifiedIdx == 1)
      {
        shippingService = _shippingService2["ShippingService"] as string;
        shippingServiceCost = _shippingCost2;
        shippingServiceAdditionalCost = AdditionalShippingCost2;
        shipToLocations = ShipToLocations2;
      }
      else if (shippingServicesSpecifiedIdx == 2)
      {
        shippingService = _shippingService3["ShippingService"] as string;
        shippingServiceCost = _shippingCost3;
        shippingServiceAdditionalCost = AdditionalShippingCost3;
        shipToLocations = ShipToLocations3;
      }
      else if (shippingServicesSpecifiedIdx == 3)
      {
        shippingService = _shippingService4["ShippingService"] as string;
        shippingServiceCost = _shippingCost4;
        shippingServiceAdditionalCost = AdditionalShippingCost4;
        shipToLocations = ShipToLocations4;
      }
      else if (shippingServicesSpecifiedIdx == 4)
      {
        shippingService = _shippingService5["ShippingService"] as string;
        shippingServiceCost = _shippingCost5;
        shippingServiceAdditionalCost = AdditionalShippingCost5;
        shipToLocations = ShipToLocations5;
      }

      SellerProfilesManagementService.ShippingPolicyInfoService shippingPolicyInfoService =
        new SellerProfilesManagementService.ShippingPolicyInfoService();
      shippingPolicyInfoService.shippingService = shippingService;

      if (shippingServiceCost.HasValue)
      {
        shippingPolicyInfoService.shippingServiceCost = new SellerProfilesManagementService.Amount();
        shippingPolicyInfoService.shippingServiceCost.Value = shippingServiceCost.Value;
        shippingPolicyInfoService.shippingServiceCost.currencyId = currencyId;
      }

      if (shippingServiceAdditionalCost.HasValue)
      {
        shippingPolicyInfoService.shippingServiceAdditionalCost = new SellerProfilesManagementService.Amount();
        shippingPolicyInfoService.shippingServiceAdditionalCost.Value = shippingServiceAdditionalCost.Value;
        shippingPolicyInfoService.shippingServiceAdditionalCost.currencyId = currencyId;
      }

      // The slot's location collection must be non-null; every code path that assigns these
      // collections gives a collection, possibly empty, which produces an empty array.
      string[] shipToLocationArray = new string[shipToLocations.Count];

      int idx = 0;
      foreach (DataRowView drv in shipToLocations)
      {
        shipToLocationArray[idx++] = drv["ExtraInfo"] as string;
      }

      shippingPolicyInfoService.shipToLocation = shipToLocationArray;

      return shippingPolicyInfoService;
    }
    
    /// <summary>
    /// Writes the calculated type, the handling cost when set, and one entry per filled slot in
    /// slot order.
    /// </summary>
    private void PopulateProfileForCalculatedServices(SellerProfilesManagementService.ShippingPolicyInfo shippingPolicyInfo, string currencyId)
    {
      shippingPolicyInfo.intlShippingType =
        ShippingTypeCodeType.Calculated.ToString();

      // The handling cost is written only when it has a value, tagged with the given currency.
      if (HandlingCost.HasValue)
      {
        shippingPolicyInfo.internationalPackagingHandlingCosts = new SellerProfilesManagementService.Amount();
        shippingPolicyInfo.internationalPackagingHandlingCosts.Value = HandlingCost.Value;
        shippingPolicyInfo.internationalPackagingHandlingCosts.currencyId = currencyId;
      }

      int numOfServices = this.DetermineNumOfServicesOffered();
      if (numOfServices == 0) return;

      shippingPolicyInfo.intlShippingPolicyInfoService =
        new SellerProfilesManagementService.ShippingPolicyInfoService[numOfServices];

      int dimension = 0;

      if (_shippingService1 != null)
      {
        shippingPolicyInfo.intlShippingPolicyInfoService[dimension++] = this.PopulateProfileUsingCalculatedService(0);
      }

      if (_shippingService2 != null)
      {
        shippingPolicyInfo.intlShippingPolicyInfoService[dimension++] = this.PopulateProfileUsingCalculatedService(1);
      }

      if (_shippingService3 != null)
      {
        shippingPolicyInfo.intlShippingPolicyInfoService[dimension++] = this.PopulateProfileUsingCalculatedService(2);
      }

      if (_shippingService4 != null)
      {
        shippingPolicyInfo.intlShippingPolicyInfoService[dimension++] = this.PopulateProfileUsingCalculatedService(3);
      }

      // As in flat mode, slot 5 is written only while GSP is off.
      if (_shippingService5 != null && !_useGSP)
      {
        shippingPolicyInfo.intlShippingPolicyInfoService[dimension++] = this.PopulateProfileUsingCalculatedService(4);
      }
    }

    /// <summary>
    /// Builds a calculated service entry from slot index 0 to 4 with only the service name and
    /// locations; calculated entries carry no cost amounts.
    /// </summary>
    private SellerProfilesManagementService.ShippingPolicyInfoService PopulateProfileUsingCalculatedService(int shippingServicesSpecifiedIdx)
    {
      string shippingService = string.Empty;
      Collection<DataRowView> shipToLocations = null;

      if (shippingServicesSpecifiedIdx == 0)
      {
        shippingService = _shippingService1["ShippingService"] as string;
        shipToLocations = ShipToLocations1;
      }
      else if (shippingServicesSpecifiedIdx == 1)
      {
        shippingService = _shippingService2["ShippingService"] as string;
        shipToLocations = ShipToLocations2;
      }
      else if (shippingServicesSpecifiedIdx == 2)
      {
        shippingService = _shippingService3["ShippingService"] as string;
        shipToLocations = ShipToLocations3;
      }
      else if (shippingServicesSpecifiedIdx == 3)
      {
        shippingService = _shippingService4["ShippingService"] as string;
        shipToLocations = ShipToLocations4;
      }
      else if (shippingServicesSpecifiedIdx == 4)
      {
        shippingService = _shippingService5["ShippingService"] as string;
        shipToLocations = ShipToLocations5;
      }

      SellerProfilesManagementService.ShippingPolicyInfoService shippingPolicyInfoService =
        new SellerProfilesManagementService.ShippingPolicyInfoService();
      shippingPolicyInfoService.shippingService = shippingService;

      string[] shipToLocationArray = new string[shipToLocations.Count];

      int idx = 0;
      foreach (DataRowView drv in shipToLocations)
      {
        shipToLocationArray[idx++] = drv["ExtraInfo"] as string;
      }

      shippingPolicyInfoService.shipToLocation = shipToLocationArray;

      return shippingPolicyInfoService;
    }

    /// <summary>
    /// Shifts the slots after the first empty one among slots 1 to 4 up by one place, then empties
    /// slot 5. Cost, additional cost and locations move with their service. Example: services A,B,C
    /// in slots 1 to 3 and slot 2 cleared gives slot 2 = C, slots 3 and 4 = the empty slots 4 and
    /// 5, so the result is A,C. Only one gap is closed per call.
    /// </summary>
    private void MoveShippingServicesUp()
    {
      // The field moves run on the dispatcher thread; Invoke waits for them before the
      // notifications below are raised.
      System.Windows.Application.Current.Dispatcher.Invoke(() =>
      {

          // Fields are written directly, so no setter runs during the shift.
          this.InitializationCompleted = false;

    // Finds the first empty slot among 1 to 4. If all four are filled (slot 5 was the one
    // cleared), no branch runs and only slot 5 is emptied below.
    if (_shippingService1 == null)
    { 
      _shippingService1 = _shippingService2;
      _shippingService2 = _shippingService3;
      _shippingService3 = _shippingService4;
      _shippingService4 = _shippingService5;

      _shippingCost1 = _shippingCost2;
      _shippingCost2 = _shippingCost3;
      _shippingCost3 = _shippingCost4;
      _shippingCost4 = _shippingCost5;

      _additionalShippingCost1 = _additionalShippingCost2;
      _additionalShippingCost2 = _additionalShippingCost3;
      _additionalShippingCost3 = _additionalShippingCost4;
      _additionalShippingCost4 = _additionalShippingCost5;

      _shipToLocations1 = _shipToLocations2;
      _shipToLocations2 = _shipToLocations3;
      _shipToLocations3 = _shipToLocations4;
      _shipToLocations4 = _shipToLocations5;
    }
    else if (_shippingService2 == null)
    {
      _shippingService2 = _shippingService3;
      _shippingService3 = _shippingService4;
      _shippingService4 = _shippingService5;

      _shippingCost2 = _shippingCost3;
      _shippingCost3 = _shippingCost4;
      _shippingCost4 = _shippingCost5;

      _additionalShippingCost2 = _additionalShippingCost3;
      _additionalShippingCost3 = _additionalShippingCost4;
      _additionalShippingCost4 = _additionalShippingCost5;

      _shipToLocations2 = _shipToLocations3;
      _shipToLocations3 = _shipToLocations4;
      _shipToLocations4 = _shipToLocations5;
    }
    else if (_shippingService3 == null)
    {
      _shippingService3 = _shippingService4;
      _shippingService4 = _shippingService5;

      _shippingCost3 = _shippingCost4;
      _shippingCost4 = _shippingCost5;

      _additionalShippingCost3 = _additionalShippingCost4;
      _additionalShippingCost4 = _additionalShippingCost5;

      _shipToLocations3 = _shipToLocations4;
      _shipToLocations4 = _shipToLocations5;
    }
    else if (_shippingService4 == null)
    {
      _shippingService4 = _shippingService5;
      _shippingCost4 = _shippingCost5;
      _additionalShippingCost4 = _additionalShippingCost5;
      _shipToLocations4 = _shipToLocations5;
    }

    // Slot 5 always ends empty with a fresh location collection, so it never shares a collection
    // with the slot it just moved into slot 4.
    _shippingService5 = null;
    _shippingCost5 = null;
    _additionalShippingCost5 = null;
        _shipToLocations5 = new MyObservableCollection<DataRowView>();

      });

    // Every slot value and every enabled flag is raised, since any of them may have moved.
    OnPropertyChanged("ShippingService1");
      OnPropertyChanged("ShippingService2");
      OnPropertyChanged("ShippingService3");
      OnPropertyChanged("ShippingService4");
      OnPropertyChanged("ShippingService5");

      OnPropertyChanged("ShippingCost1");
      OnPropertyChanged("ShippingCost2");
      OnPropertyChanged("ShippingCost3");
      OnPropertyChanged("ShippingCost4");
      OnPropertyChanged("ShippingCost5");

      OnPropertyChanged("AdditionalShippingCost1");
      OnPropertyChanged("AdditionalShippingCost2");
      OnPropertyChanged("AdditionalShippingCost3");
      OnPropertyChanged("AdditionalShippingCost4");
      OnPropertyChanged("AdditionalShippingCost5");

      OnPropertyChanged("ShipToLocations1");
      OnPropertyChanged("ShipToLocations2");
      OnPropertyChanged("ShipToLocations3");
      OnPropertyChanged("ShipToLocations4");
      OnPropertyChanged("ShipToLocations5");

      OnPropertyChanged("IsShippingService2Enabled");
      OnPropertyChanged("IsShippingService3Enabled");
      OnPropertyChanged("IsShippingService4Enabled");
      OnPropertyChanged("IsShippingService5Enabled");

      OnPropertyChanged("IsShippingCost1Enabled");
      OnPropertyChanged("IsShippingCost2Enabled");
      OnPropertyChanged("IsShippingCost3Enabled");
      OnPropertyChanged("IsShippingCost4Enabled");
      OnPropertyChanged("IsShippingCost5Enabled");

      OnPropertyChanged("IsAdditionalShippingCost1Enabled");
      OnPropertyChanged("IsAdditionalShippingCost2Enabled");
      OnPropertyChanged("IsAdditionalShippingCost3Enabled");
      OnPropertyChanged("IsAdditionalShippingCost4Enabled");
      OnPropertyChanged("IsAdditionalShippingCost5Enabled");

      OnPropertyChanged("IsShipToLocations1Enabled");
      OnPropertyChanged("IsShipToLocations2Enabled");
      OnPropertyChanged("IsShipToLocations3Enabled");
      OnPropertyChanged("IsShipToLocations4Enabled");
      OnPropertyChanged("IsShipToLocations5Enabled");

      // The flag ends raised whatever its value was before the call.
      this.InitializationCompleted = true;
    }

    /// <summary>
    /// Each remove method goes through the property setter, so after initialization the slots below
    /// the cleared one shift up.
    /// </summary>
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

    private void RemoveShippingService5()
    {
      this.ShippingService5 = null;
    }


    /// <summary>
    /// Clears from slot 5 down to slot 1. In that order, each shift finds only empty slots below
    /// the cleared one, so all slots end empty. Clearing slot 1 first would shift slot 2's service
    /// into slot 1, and with A,B that service B would survive.
    /// </summary>
    private void RemoveAllShippingServices()
    {
      this.ShippingService5 = null;
      this.ShippingService4 = null;
      this.ShippingService3 = null;
      this.ShippingService2 = null;
      this.ShippingService1 = null;
    }

    #endregion
  }
}
