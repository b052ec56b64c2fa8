/*
 * Backs a form that merges a buyer's separate unpaid, unshipped eBay orders into one new order.
 * Choosing a site, seller account or buyer sets off a chain of reloads. The site reloads buyers,
 * payment methods and shipping services. The seller account reloads buyers and picks the first.
 * The buyer runs ShowOrders, which lists that buyer's qualifying transactions and fills the
 * address fields. CombineSelectedTransactions sends the chosen transactions, payment methods and
 * either domestic or international shipping options to eBay AddOrder, then swaps the old local
 * orders for the new one. Two dictionaries link grid display indexes to the column settings of the
 * chosen saved view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Common;
using Main.DataObject;
using Main.DatabaseManager;
using System.Windows;
using Main.Helper;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using System.IO.Compression;

namespace Main.ViewModel {
	/// <summary>
	/// Every setter below raises OnPropertyChanged only when the value really changes, and several
	/// also start reloads, so the order of assignments in the constructor decides what gets loaded.
	/// </summary>
	public class AddOrderViewModel : BaseViewModel {
		#region Private Fields
		private RelayCommand _showOrdersCommand;
		private RelayCommand _refreshSitesCommand;
		private RelayCommand _manageSitesCommand;
		private RelayCommand _combineSelectedTransactionsCommand;

		private MyObservableCollection<SiteCodeType> _availableSites;
		private SiteCodeType _selectedSite;
		private DataView _availableSellerAccounts;
		private DataRowView _selectedSellerAccount;
		private DataView _availableBuyers;
		private DataRowView _selectedBuyer;
		private DataView _availableTransactions;
		/// <summary>
		/// Rows picked in the transaction grid; CombineSelectedTransactions needs at least two of
		/// them.
		/// </summary>
		private Collection<DataRowView> _selectedTransactions;
		private bool _isDomestic;
		private MyObservableCollection<string> _availableViewNames;
		private string _selectedViewName;

		private string _buyerName;
		private string _street1;
		private string _street2;
		private string _street3;
		private string _city;
		private string _state;
		private string _postalCode;
		private string _country;
		private string _phone;
		#endregion

		#region Commands
		/// <summary>
		/// Each command is created on first read and then reused, so the view always binds to the
		/// same instance.
		/// </summary>
		public RelayCommand ShowOrdersCommand {
			get {
				if (_showOrdersCommand == null) {
					_showOrdersCommand = new RelayCommand((p) => ShowOrders());
				}
				return _showOrdersCommand;
			}
		}

		public RelayCommand RefreshSitesCommand {
			get {
				if (_refreshSitesCommand == null) {
					_refreshSitesCommand = new RelayCommand((p) => RefreshSites());
				}
				return _refreshSitesCommand;
			}
		}

		public RelayCommand ManageSitesCommand {
			get {
				if (_manageSitesCommand == null) {
					_manageSitesCommand = new RelayCommand((p) => ManageSites());
				}
				return _manageSitesCommand;
			}
		}

		public RelayCommand CombineSelectedTransactionsCommand {
			get {
				if (_combineSelectedTransactionsCommand == null) {
					_combineSelectedTransactionsCommand = new RelayCommand((p) => CombineSelectedTransactions());
				}
				return _combineSelectedTransactionsCommand;
			}
		}
		#endregion

		#region Properties
		public MyObservableCollection<SiteCodeType> AvailableSites {
			get {
				return _availableSites;
			}
			set {
				if (_availableSites != value) {
					_availableSites = value;
					OnPropertyChanged("AvailableSites");
				}
			}
		}

		/// <summary>
		/// A new site reloads buyers, payment methods and the shipping selectors, because all three
		/// depend on the site.
		/// </summary>
		public SiteCodeType SelectedSite {
			get {
				return _selectedSite;
			}
			set {
				if (_selectedSite != value) {
					_selectedSite = value;
					OnPropertyChanged("SelectedSite");
					PopulateAvailableBuyers();
					PopulatePaymentMethods();
					PopulateShippingServices();
				}
			}
		}

		/// <summary>
		/// The selection is cleared before the first row is chosen. Choosing that row then runs the
		/// SelectedSellerAccount setter, which loads buyers, selects the first buyer and so runs
		/// ShowOrders.
		/// </summary>
		public DataView AvailableSellerAccounts {
			get {
				return _availableSellerAccounts;
			}
			set {
				if (_availableSellerAccounts != value) {
					_availableSellerAccounts = value;
					SelectedSellerAccount = null;
					OnPropertyChanged("AvailableSellerAccounts");
					OnPropertyChanged("SelectedSellerAccount");
					if (_availableSellerAccounts != null && _availableSellerAccounts.Count > 0) {
						SelectedSellerAccount = AvailableSellerAccounts[0];
					}
				}
			}
		}

		public DataRowView SelectedSellerAccount {
			get {
				return _selectedSellerAccount;
			}
			set {
				if (_selectedSellerAccount != value) {
					_selectedSellerAccount = value;
					OnPropertyChanged("SelectedSellerAccount");
					PopulateAvailableBuyers();
				}
			}
		}

		public DataView AvailableBuyers {
			get {
				return _availableBuyers;
			}
			set {
				if (_availableBuyers != value) {
					_availableBuyers = value;
					OnPropertyChanged("AvailableBuyers");
				}
			}
		}

		/// <summary>
		/// Every change runs ShowOrders, even a change to null, which then shows the "select a
		/// buyer" error.
		/// </summary>
		public DataRowView SelectedBuyer {
			get {
				return _selectedBuyer;
			}
			set {
				if (_selectedBuyer != value) {
					_selectedBuyer = value;
					OnPropertyChanged("SelectedBuyer");
					ShowOrders();
				}
			}
		}

		public DataView AvailableTransactions {
			get {
				return _availableTransactions;
			}
			set {
				if (_availableTransactions != value) {
					_availableTransactions = value;
					OnPropertyChanged("AvailableTransactions");
				}
			}
		}

		public Collection<DataRowView> SelectedTransactions {
			get {
				return _selectedTransactions;
			}
			set {
				if (_selectedTransactions != value) {
					_selectedTransactions = value;
					OnPropertyChanged("SelectedTransactions");
				}
			}
		}

		public MyObservableCollection<NameValueDOType> AvailablePaymentMethods { get; set; }
		public Collection<NameValueDOType> SelectedPaymentMethods { get; set; }
		public string PaypalEmailAddress { get; set; }
		public SelectDomesticShippingServicesViewModel SelectDomesticShippingServicesViewModelObj { get; set; }
		public SelectIntlShippingServicesViewModel SelectIntlShippingServicesViewModelObj { get; set; }
		/// <summary>
		/// These return the Visibility names as strings and always show exactly one of the two
		/// shipping selectors; the IsDomestic setter raises change events for both.
		/// </summary>
		public string SelectDomesticShippingServicesViewModelObjVisibility { get { return IsDomestic ? Visibility.Visible.ToString(): Visibility.Collapsed.ToString(); } }
		public string SelectIntlShippingServicesViewModelObjVisibility { get { return IsDomestic ? Visibility.Collapsed.ToString(): Visibility.Visible.ToString(); } }

		public bool IsDomestic {
			get {
				return _isDomestic;
			}
			set {
				if (_isDomestic != value) {
					_isDomestic = value;
					OnPropertyChanged("IsDomestic");
					OnPropertyChanged("SelectDomesticShippingServicesViewModelObjVisibility");
					OnPropertyChanged("SelectIntlShippingServicesViewModelObjVisibility");
				}
			}
		}
		public bool IsInternational { get; set; }

		/// <summary>
		/// Resetting SelectedViewName runs its setter, which queries view columns with a null name
		/// and rebuilds the display map.
		/// </summary>
		public MyObservableCollection<string> AvailableViewNames {
			get {
				return _availableViewNames;
			}
			set {
				if (_availableViewNames != value) {
					_availableViewNames = value;
					SelectedViewName = null;
					OnPropertyChanged("AvailableViewNames");
				}
			}
		}

		public string SelectedViewName {
			get {
				return _selectedViewName;
			}
			set {
				if (_selectedViewName != value) {
					_selectedViewName = value;
					OnPropertyChanged("SelectedViewName");
					// Loads the column layout of the chosen transaction view, so the grid can tell
					// which columns that view shows.
					DataTable dtViewDetails = DbManager.GetViewColumns(ViewTypeEnum.TransactionView, _selectedViewName, null, null);
					BuildMapOfColumnsToDisplay(dtViewDetails);
				}
			}
		}

		public string BuyerName {
			get {
				return _buyerName;
			}
			set {
				if (_buyerName != value) {
					_buyerName = value;
					OnPropertyChanged("BuyerName");
				}
			}
		}

		public string Street1 {
			get {
				return _street1;
			}
			set {
				if (_street1 != value) {
					_street1 = value;
					OnPropertyChanged("Street1");
					// Street1Visibility is derived from Street1, so it has to be re-notified here;
					// Street2 and Street3 do the same.
					OnPropertyChanged("Street1Visibility");
				}
			}
		}

		public string Street2 {
			get {
				return _street2;
			}
			set {
				if (_street2 != value) {
					_street2 = value;
					OnPropertyChanged("Street2");
					OnPropertyChanged("Street2Visibility");
				}
			}
		}

		public string Street3 {
			get {
				return _street3;
			}
			set {
				if (_street3 != value) {
					_street3 = value;
					OnPropertyChanged("Street3");
					OnPropertyChanged("Street3Visibility");
				}
			}
		}

		public string City {
			get {
				return _city;
			}
			set {
				if (_city != value) {
					_city = value;
					OnPropertyChanged("City");
				}
			}
		}

		public string State {
			get {
				return _state;
			}
			set {
				if (_state != value) {
					_state = value;
					OnPropertyChanged("State");
				}
			}
		}

		public string PostalCode {
			get {
				return _postalCode;
			}
			set {
				if (_postalCode != value) {
					_postalCode = value;
					OnPropertyChanged("PostalCode");
				}
			}
		}

		public string Country {
			get {
				return _country;
			}
			set {
				if (_country != value) {
					_country = value;
					OnPropertyChanged("Country");
				}
			}
		}

		public string Phone {
			get {
				return _phone;
			}
			set {
				if (_phone != value) {
					_phone = value;
					OnPropertyChanged("Phone");
				}
			}
		}

		/// <summary>
		/// Blank address lines collapse so they take no space in the address block.
		/// </summary>
		public string Street1Visibility {
			get {
				if (string.IsNullOrEmpty(Street1)) {
					return Visibility.Collapsed.ToString();
				}
				return Visibility.Visible.ToString();
			}
		}

		public string Street2Visibility {
			get {
				if (string.IsNullOrEmpty(Street2)) {
					return Visibility.Collapsed.ToString();
				}
				return Visibility.Visible.ToString();
			}
		}

		public string Street3Visibility {
			get {
				if (string.IsNullOrEmpty(Street3)) {
					return Visibility.Collapsed.ToString();
				}
				return Visibility.Visible.ToString();
			}
		}
		#endregion

		#region Constructors
		public AddOrderViewModel(BaseViewModel owner)
			: base(owner) {
			Header = "Add Order";

			// The site is set before the seller accounts so that the first ShowOrders call,
			// reached through the seller-to-buyer chain, already has a site for its query.
			AvailableSites = GetSitesConfigured();
			if (AvailableSites != null && AvailableSites.Count > 0) {
				SelectedSite = AvailableSites[0];
			}
			AvailableSellerAccounts = DbManager.GetAllSellerAccounts().AsDataView();

			// Starts in domestic mode, so the domestic shipping selector is the one shown.
			IsDomestic = true;
			SelectDomesticShippingServicesViewModelObj = new SelectDomesticShippingServicesViewModel(this);
			SelectDomesticShippingServicesViewModelObj.Initialize(_selectedSite);
			SelectIntlShippingServicesViewModelObj = new SelectIntlShippingServicesViewModel(this);
			SelectIntlShippingServicesViewModelObj.Initialize(_selectedSite);

			AvailableViewNames = DbManager.GetListOfViewNamesForType(ViewTypeEnum.TransactionView);
			// Reads Count without a null check, so GetListOfViewNamesForType must return a
			// collection.
			if (AvailableViewNames.Count > 0) {
				SelectedViewName = AvailableViewNames[0];
			}

			// Built last; GetColumnProperty needs this map and the view map from SelectedViewName.
			BuildColumnPropertyMap();
		}
		#endregion

		#region Helper Methods
		/// <summary>
		/// Maps each available transaction column by its DisplayIndex; Add throws if two columns
		/// share an index.
		/// </summary>
		IDictionary<int, ViewColumnDO> mapOfViewColumnDOByDisplayIndex = new Dictionary<int, ViewColumnDO>();
		private void BuildColumnPropertyMap() {
			mapOfViewColumnDOByDisplayIndex.Clear();
			MyObservableCollection<ViewColumnDO> columnInfo = DbManager.GetListOfAvailableColumnsForTransactionsView();
			foreach (ViewColumnDO vco in columnInfo) {
				mapOfViewColumnDOByDisplayIndex.Add(vco.DisplayIndex, vco);
			}
		}
		/// <summary>
		/// The key is the lower-cased table name, an underscore and the lower-cased column name,
		/// for example "orders_buyeruserid" for table Orders, column BuyerUserID.
		/// </summary>
		IDictionary<string, ViewColumnDO> mapOfColumnsToDisplayByTableAndColumnName = new Dictionary<string, ViewColumnDO>();
		private void BuildMapOfColumnsToDisplay(DataTable dtViewColumns) {
			mapOfColumnsToDisplayByTableAndColumnName.Clear();
			// A null table leaves the map empty, so GetColumnProperty returns null for every
			// index.
			if (dtViewColumns == null) {
			} else {
				ViewColumnDO vco;
				foreach (DataRow dr in dtViewColumns.Rows) {
					vco = new ViewColumnDO();
					// Enum.Parse throws if a stored TableName is not a TableNamesEnum member.
					vco.TableName = (TableNamesEnum)Enum.Parse(typeof(TableNamesEnum), dr["TableName"] as string);
					vco.ColumnName = dr["ColumnName"] as string;
					// DisplayIndex must be stored as an int; DBNull or any other type gives null
					// here, and .Value then throws.
					vco.DisplayIndex = (dr["DisplayIndex"] as int?).Value;
					mapOfColumnsToDisplayByTableAndColumnName.Add(vco.TableName.ToString().ToLower() + "_" + vco.ColumnName.ToLower(), vco);
				}
			}
		}

		/// <summary>
		/// Looks up the column at this grid index, then returns the chosen view's settings for it,
		/// or null when that view does not include the column. The indexer throws for an index
		/// absent from the available columns.
		/// </summary>
		internal ViewColumnDO GetColumnProperty(int displayIndex) {
			ViewColumnDO vco = mapOfViewColumnDOByDisplayIndex[displayIndex];
			string key = vco.TableName.ToString().ToLower() + "_" + vco.ColumnName.ToLower();
			if (mapOfColumnsToDisplayByTableAndColumnName.ContainsKey(key)) {
				return mapOfColumnsToDisplayByTableAndColumnName[key];
			}
			return null;
		}

		private void PopulatePaymentMethods() {
			// The collection is built on the UI dispatcher thread. Invoke waits for it, so the
			// value is set before the change event below.
			Application.Current.Dispatcher.Invoke(new Action(() => {
				AvailablePaymentMethods = GetAvailablePaymentMethods(SelectedSite);
			}));
			// AvailablePaymentMethods is an auto-property and raises no event itself.
			OnPropertyChanged("AvailablePaymentMethods");
		}

		private void PopulateAvailableBuyers() {
			if (SelectedSellerAccount != null) {
				// Buyers come from the seller's UserID only; selecting the first buyer runs
				// ShowOrders for the current site.
				AvailableBuyers = DbManager.GetAllUniqueBuyerIDsThatHasUnpaidUnshippedOrders(SelectedSellerAccount["UserID"] as string).AsDataView();
				if (AvailableBuyers != null && AvailableBuyers.Count > 0) {
					SelectedBuyer = AvailableBuyers[0];
				}
			} else {
				AvailableBuyers = null;
			}
		}

		private void ShowOrders() {

			// Both a seller and a buyer must be chosen; otherwise only an error message is set.
			if (SelectedSellerAccount == null) {
				Message = new ErrorMessageType("Please select a seller account.");
			} else if (SelectedBuyer == null) {
				Message = new ErrorMessageType("Please select a buyer.");
			} else {
				string orderTablePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Orders);
				string transTablePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Transactions);
				string listTablePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Listing);
				string whereClause1 = "SELECT COUNT(*) FROM " + TableNamesEnum.Orders + " " + orderTablePrefix + " INNER JOIN " + TableNamesEnum.Transactions + " " + transTablePrefix + " ON " + transTablePrefix + ".OrderID = " + orderTablePrefix + ".OrderID INNER JOIN " + TableNamesEnum.Listing + " " + listTablePrefix + " ON " + listTablePrefix + ".eBayItemID = " + transTablePrefix + ".ItemID WHERE " + orderTablePrefix + ".OrderID = " + transTablePrefix + ".OrderLineItemID AND " + transTablePrefix + ".TransactionSiteID = @p1 AND " + orderTablePrefix + ".PaidTime IS NULL AND " + orderTablePrefix + ".ShippedTime IS NULL AND " + orderTablePrefix + ".SellerUserID = @p2 AND " + orderTablePrefix + ".BuyerUserID = @p3";
				whereClause1 = whereClause1 + " AND " +transTablePrefix + ".OrderID = " + transTablePrefix + ".OrderLineItemID";
				DbParameter[] parameters1 = DbManager.GetDbParameters(3);
				// Parameters are positional: site name, seller UserID, buyer UserID, matching @p1
				// to @p3.
				parameters1[0].Value = SelectedSite.ToString();
				parameters1[1].Value = SelectedSellerAccount["UserID"] as string;
				parameters1[2].Value = SelectedBuyer["BuyerUserID"] as string;
				int numOfTransactions = DbManager.ExecuteCountSQL(whereClause1, parameters1, null, null, true);
				// Merging needs at least two: a count of 0 or 1 clears the grid and shows an info
				// message, while 2 or more continues.
				if (numOfTransactions <= 1) {
					AvailableTransactions = null;
					Message = new InfoMessageType("The selected user does not have any qualifying transaction(s) that can be combined.");
					return;
				}
				// Uses the same three parameters in the same order and the same
				// OrderID/OrderLineItemID restriction as the count query.
				string whereClause = DbManager.GetAllUnpaidUnshippedOrdersForBuyerWhereClause(SelectedSite, SelectedSellerAccount["UserID"] as string, SelectedBuyer["BuyerUserID"] as string);
				whereClause = whereClause + " AND " + transTablePrefix + ".OrderID = " + transTablePrefix + ".OrderLineItemID";
				DbParameter[] parameters = DbManager.GetDbParameters(3);
				parameters[0].Value = SelectedSite.ToString();
				parameters[1].Value = SelectedSellerAccount["UserID"] as string;
				parameters[2].Value = SelectedBuyer["BuyerUserID"] as string;
				AvailableTransactions = DbManager.ExecuteSelectSQL(whereClause, parameters, null, null, true).AsDataView();

				// The address comes from the first row's ShippingAddressID. If the lookup returns
				// no row, the fields keep their previous values.
				if (AvailableTransactions != null && AvailableTransactions.Count > 1) {
					DataRowView drv = AvailableTransactions[0];
					long id = Convert.ToInt64(drv["ShippingAddressID"]);
					DataTable dtAddress = DbManager.GetAddressByAddressID(id);
					if (dtAddress != null && dtAddress.Rows.Count > 0) {
						BuyerName = dtAddress.Rows[0]["Name"] as string;
						// The address columns are shifted by one: "Street" fills Street1,
						// "Street1" fills Street2 and "Street2" fills Street3.
						Street1 = dtAddress.Rows[0]["Street"] as string;
						Street2 = dtAddress.Rows[0]["Street1"] as string;
						Street3 = dtAddress.Rows[0]["Street2"] as string;
						City = dtAddress.Rows[0]["CityName"] as string;
						Country = dtAddress.Rows[0]["CountryName"] as string;
						PostalCode = dtAddress.Rows[0]["PostalCode"] as string;
						State = dtAddress.Rows[0]["StateOrProvince"] as string;
					}
				}
			}
		}

		private void PopulateShippingServices() {
			// Each selector is created only if missing and is then initialized for the current
			// site. This lets the SelectedSite setter run before the constructor creates them.
			if (SelectDomesticShippingServicesViewModelObj == null) {
				SelectDomesticShippingServicesViewModelObj = new SelectDomesticShippingServicesViewModel(this);
				SelectDomesticShippingServicesViewModelObj.Initialize(_selectedSite);
			} else {
				SelectDomesticShippingServicesViewModelObj.Initialize(_selectedSite);
			}

			if (SelectIntlShippingServicesViewModelObj == null) {
				SelectIntlShippingServicesViewModelObj = new SelectIntlShippingServicesViewModel(this);
				SelectIntlShippingServicesViewModelObj.Initialize(_selectedSite);
			} else {
				SelectIntlShippingServicesViewModelObj.Initialize(_selectedSite);
			}
		}

		public void RefreshSites() {
			AvailableSites = GetSitesConfigured();
		}

		private void ManageSites() {
			ManageSitesViewModel msvm = new ManageSitesViewModel(this);
			// Opens the site manager as a child view model; the site list is reloaded only through
			// RefreshSitesCommand.
			AddViewModel(msvm);
		}

		private void CombineSelectedTransactions() {
			// Clears any earlier message so that only this attempt's result is shown.
			Message = null;
			if (SelectedTransactions == null || SelectedTransactions.Count <= 1) {
				Message = new ErrorMessageType("To create an Order, you must select at least 2 transactions.");
			} else if (SelectedPaymentMethods == null || SelectedPaymentMethods.Count <= 0) {
				Message = new ErrorMessageType("To create an Order, you must select at least 1 payment method.");
			} else {
				// The checks above do not cover SelectedSellerAccount, so it must already be set
				// here.
				string sellerUserID = SelectedSellerAccount["UserID"] as string;
				string ebayAuthToken = SelectedSellerAccount["eBayAuthToken"] as string;
				BuyerPaymentMethodCodeType[] paymentMethods = new BuyerPaymentMethodCodeType[SelectedPaymentMethods.Count];
				int count = 0;
				foreach (NameValueDOType nvDo in SelectedPaymentMethods) {
					// Each selected method's Value must be the exact name of a
					// BuyerPaymentMethodCodeType member, or Enum.Parse throws.
					paymentMethods[count++] = (BuyerPaymentMethodCodeType)Enum.Parse(typeof(BuyerPaymentMethodCodeType), nvDo.Value);
				}
				// The currency of the first selected transaction is used for the whole order and
				// for the shipping costs.
				CurrencyCodeType currency = (CurrencyCodeType)Enum.Parse(typeof(CurrencyCodeType), SelectedTransactions[0]["Currency"] as string);
				ShippingServiceOptionsType[] DomesticShippingServiceOptions = null;
				InternationalShippingServiceOptionsType[] IntlShippingServiceOptions = null;
				// Only the options for the current mode are built; the other array stays null in
				// the AddOrder call.
				if (IsDomestic) {
					DomesticShippingServiceOptions = SelectDomesticShippingServicesViewModelObj.BuildDomesticShippingServiceOptions(currency);
				} else {
					IntlShippingServiceOptions = SelectIntlShippingServicesViewModelObj.BuildIntlShippingServiceOptions(currency);
				}
				eBayAPIManagerType apiManagerObj = ApiManager.CreateInstanceWithAuthToken(ebayAuthToken, sellerUserID);
				MyApiResponseType response = apiManagerObj.AddOrder(SelectedSite, SelectedTransactions, paymentMethods, DomesticShippingServiceOptions, IntlShippingServiceOptions);
				// On an API error nothing is deleted locally, so the existing orders stay as they
				// were.
				if (response.HasErrors()) {
					Message = new ErrorMessageType(response.GetFirstErrorMessage);
				} else {
					string new_orderID = (response.ApiResponse as AddOrderResponseType).OrderID;
					Message = new InfoMessageType("Order successfully created. Refreshing Order details from eBay...");
					// The old local orders are deleted before the new order is fetched and saved,
					// so the merged transactions appear under a single order.
					foreach (DataRowView drvTrans in SelectedTransactions) {
						string orderId = drvTrans["OrderID"] as string;
						DbManager.DeleteOrder(orderId);
					}
					string[] orderIDArray = new string[] { new_orderID };
					// Fetches only the new order ID so it can be stored locally under the current
					// site and seller.
					MyApiResponseType responseOfGetOrders = apiManagerObj.GetOrders(SelectedSite, orderIDArray, null, null, true, false, 1);
					MySqlResponseType dbResponse;
					DbManager.SaveOrders(out dbResponse, (responseOfGetOrders.ApiResponse as GetOrdersResponseType).OrderArray, SelectedSite, sellerUserID);
					// Merging the database result into the API response lets one success check
					// cover both the download and the save.
					responseOfGetOrders.MergeResponse(dbResponse);
					if (!responseOfGetOrders.IsSuccessful()) {
						Message = new ErrorMessageType(responseOfGetOrders.GetFirstErrorMessage);
					} else {
						Message = null;
					}
					// Reloads the list; the merged transactions no longer meet the
					// single-transaction condition, so they drop out.
					ShowOrders();
				}
			}
		}

		/// <summary>
		/// Selects the first account whose UserID matches, or clears the selection, which also
		/// clears the buyers. AvailableSellerAccounts and every row's UserID must be non-null.
		/// </summary>
		public bool SetSelectedSellerUserID(string sellerUserID) {
			bool found = false;
			foreach (DataRowView drv in AvailableSellerAccounts) {
				if ((drv["UserID"] as string).Equals(sellerUserID)) {
					SelectedSellerAccount = drv;
					found = true;
					break;
				}
			}
			if (!found) {
				SelectedSellerAccount = null;
			}
			return found;
		}

		/// <summary>
		/// Returns false without changing the selection when no buyers are loaded; otherwise it
		/// works like SetSelectedSellerUserID, and a miss runs ShowOrders with a null buyer.
		/// </summary>
		internal bool SetSelectedBuyerUserID(string buyerUserID) {
			if (AvailableBuyers == null) {
				return false;
			}
			bool found = false;
			foreach (DataRowView drv in AvailableBuyers) {
				if ((drv["BuyerUserID"] as string).Equals(buyerUserID)) {
					SelectedBuyer = drv;
					found = true;
					break;
				}
			}
			if (!found) {
				SelectedBuyer = null;
			}
			return found;
		}
		#endregion
	}
}
