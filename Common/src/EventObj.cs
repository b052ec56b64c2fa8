/*
 * Defines the messages passed through the event bus. Every message derives from EventObj, and each
 * subclass passes one fixed EventTypeEnum value to the base constructor. Each subclass then holds
 * a read-only payload that is set only in its constructor. A receiver can therefore test EventType
 * first and then cast to the matching subclass to read the payload. Several subclasses carry the
 * same shape of data under different event types, so the type value, not the payload, is what
 * tells them apart. Payload values are stored as given, with no null checks.
 */
using System.Data;

namespace Common
{
    #region Event
    /// <summary>
    /// Base of every message sent through EventBus; EventType names the kind of event.
    /// </summary>
    public abstract class EventObj
    {
        /// <summary>
        /// Set once by the constructor and exposed without a setter, so an event's type cannot
        /// change after it is created.
        /// </summary>
        EventTypeEnum _eventType;

        /// <summary>
        /// Protected, so an EventObj is only ever created through a subclass, and each subclass
        /// supplies its own constant event type.
        /// </summary>
        protected EventObj(EventTypeEnum eventType)
        {
            _eventType = eventType;
        }

        public EventTypeEnum EventType
        {
            get { return _eventType; }
        }
    }

    /// <summary>
    /// Pairs a site string with a category row. CategoryChangedEventObj carries the same two values
    /// under a different event type.
    /// </summary>
    public class SecondaryCategoryChangedEventObj : EventObj
    {
        string _selectedSite;
        /// <summary>
        /// Holds the caller's DataRow reference itself, so receivers see any later edits made to
        /// that row.
        /// </summary>
        DataRow _selectedCategory;
        public SecondaryCategoryChangedEventObj(string selectedSite, DataRow selectedCategory)
            : base(EventTypeEnum.SecondaryCategoryChanged)
        {
            _selectedSite = selectedSite;
            _selectedCategory = selectedCategory;
        }

        public string SelectedSite
        {
            get { return _selectedSite; }
        }

        public DataRow SelectedCategory
        {
            get { return _selectedCategory; }
        }
    }
    /// <summary>
    /// Carries a nullable price, so a null start price reaches receivers unchanged instead of being
    /// turned into zero.
    /// </summary>
    public class StartPriceChangedEventObj : EventObj
    {
        double? _startPrice;
        public StartPriceChangedEventObj(double? startPrice)
            : base(EventTypeEnum.StartPriceChanged)
        {
            _startPrice = startPrice;
        }

        public double? StartPrice
        {
            get { return _startPrice; }
        }
    }
    /// <summary>
    /// Carries the currency code as given.
    /// </summary>
    public class CurrencyChangedEventObj : EventObj
    {
        string _currency;
        public CurrencyChangedEventObj(string currency)
            : base(EventTypeEnum.CurrencyChanged)
        {
            _currency = currency;
        }
        public string Currency
        {
            get { return _currency; }
        }
    }
    /// <summary>
    /// Carries the DataRowView as a reference, so the receiver reads the same row view the sender
    /// selected.
    /// </summary>
    public class UserProductSelectedEventObj : EventObj
    {
        DataRowView _selectedProduct;
        public UserProductSelectedEventObj(DataRowView selectedProduct)
            : base(EventTypeEnum.UserProductSelected)
        {
            _selectedProduct = selectedProduct;
        }
        public DataRowView SelectedProduct
        {
            get { return _selectedProduct; }
        }
    }
    /// <summary>
    /// Pairs the saved product's ID with an OperationTypeEnum, so receivers can tell which kind of
    /// save produced the event.
    /// </summary>
    public class ProductSavedEventObj : EventObj
    {
        long _productID;
        OperationTypeEnum _operationType;

        public ProductSavedEventObj(long productID, OperationTypeEnum operationType)
            : base(EventTypeEnum.ProductSaved)
        {
            _productID = productID;
            _operationType = operationType;
        }

        public long ProductID
        {
            get { return _productID; }
        }

        public OperationTypeEnum OperationType
        {
            get { return _operationType; }
        }
    }
    /// <summary>
    /// The only payload is one flag, so receivers get the new ship/no-ship state but not the
    /// destination itself.
    /// </summary>
    public class ShippingDestinationChangedEventObj : EventObj
    {
        bool _willNotShip;
        public ShippingDestinationChangedEventObj(bool willNotShip)
            : base(EventTypeEnum.ShippingDestinationChanged)
        {
            _willNotShip = willNotShip;
        }

        public bool WillNotShip
        {
            get { return _willNotShip; }
        }
    }
    /// <summary>
    /// Reports profile changes as three separate ID lists: added, updated and deleted. Any of them
    /// may be null or empty, because none is checked.
    /// </summary>
    public class PaymentProfilesChangedEventObj : EventObj
    {
        long[] _profileIDsAdded;
        long[] _profileIDsUpdated;
        long[] _profileIDsDeleted;

        /// <summary>
        /// The arrays are kept by reference, so changes the sender makes to them later are visible
        /// to receivers.
        /// </summary>
        public PaymentProfilesChangedEventObj(long[] profileIDsAdded, long[] profileIDsUpdated, long[] profileIDsDeleted)
            : base(EventTypeEnum.PaymentProfilesChanged)
        {
            _profileIDsAdded = profileIDsAdded;
            _profileIDsUpdated = profileIDsUpdated;
            _profileIDsDeleted = profileIDsDeleted;
        }

        public long[] ProfileIDsAdded
        {
            get { return _profileIDsAdded; }
        }
        public long[] ProfileIDsUpdated
        {
            get { return _profileIDsUpdated; }
        }
        public long[] ProfileIDsDeleted
        {
            get { return _profileIDsDeleted; }
        }
    }
    /// <summary>
    /// Same three-list shape as PaymentProfilesChangedEventObj, but under its own event type, so
    /// receivers of one do not react to the other.
    /// </summary>
    public class ReturnPolicyProfilesChangedEventObj : EventObj
    {
        long[] _profileIDsAdded;
        long[] _profileIDsUpdated;
        long[] _profileIDsDeleted;

        public ReturnPolicyProfilesChangedEventObj(long[] profileIDsAdded, long[] profileIDsUpdated, long[] profileIDsDeleted)
            : base(EventTypeEnum.ReturnPolicyProfilesChanged)
        {
            _profileIDsAdded = profileIDsAdded;
            _profileIDsUpdated = profileIDsUpdated;
            _profileIDsDeleted = profileIDsDeleted;
        }

        public long[] ProfileIDsAdded
        {
            get { return _profileIDsAdded; }
        }
        public long[] ProfileIDsUpdated
        {
            get { return _profileIDsUpdated; }
        }
        public long[] ProfileIDsDeleted
        {
            get { return _profileIDsDeleted; }
        }
    }
    /// <summary>
    /// A third class with the identical added/updated/deleted layout, told apart from the other two
    /// only by its EventType.
    /// </summary>
    public class ShippingProfilesChangedEventObj : EventObj
    {
        long[] _profileIDsAdded;
        long[] _profileIDsUpdated;
        long[] _profileIDsDeleted;

        public ShippingProfilesChangedEventObj(long[] profileIDsAdded, long[] profileIDsUpdated, long[] profileIDsDeleted)
            : base(EventTypeEnum.ShippingProfilesChanged)
        {
            _profileIDsAdded = profileIDsAdded;
            _profileIDsUpdated = profileIDsUpdated;
            _profileIDsDeleted = profileIDsDeleted;
        }

        public long[] ProfileIDsAdded
        {
            get { return _profileIDsAdded; }
        }
        public long[] ProfileIDsUpdated
        {
            get { return _profileIDsUpdated; }
        }
        public long[] ProfileIDsDeleted
        {
            get { return _profileIDsDeleted; }
        }
    }

    /// <summary>
    /// Carries just the order ID as a string. Receivers have to look up the new payment status
    /// themselves.
    /// </summary>
    public class OrderPaymentStatusChangedEventObj : EventObj
    {
        string _orderID;

        public OrderPaymentStatusChangedEventObj(string orderID)
            : base(EventTypeEnum.OrderPaymentStatusChanged)
        {
            _orderID = orderID;
        }

        public string OrderID
        {
            get { return _orderID; }
        }
    }

    public class ShipmentTrackingInfoChangedEventObj : EventObj
    {
        string _orderID;
        /// <summary>
        /// Holds the sender's collection instance rather than a snapshot of it.
        /// </summary>
        MyObservableCollection<Common.DataObject.ShipmentTrackingDO> _shipmentTrackingDOs;

        public ShipmentTrackingInfoChangedEventObj(string orderID, MyObservableCollection<Common.DataObject.ShipmentTrackingDO> shipmentTrackingDOs)
            : base(EventTypeEnum.ShipmentTrackingInfoChanged)
        {
            _orderID = orderID;
            _shipmentTrackingDOs = shipmentTrackingDOs;
        }

        public string OrderID
        {
            get { return _orderID; }
        }
        
        public MyObservableCollection<Common.DataObject.ShipmentTrackingDO> ShipmentTrackingDOs
        {
            get { return _shipmentTrackingDOs; }
        }
    }

    /// <summary>
    /// Same order-ID-only payload as the payment and feedback events, told apart by EventType.
    /// </summary>
    public class OrderShipmentStatusChangedEventObj : EventObj
    {
        string _orderID;

        public OrderShipmentStatusChangedEventObj(string orderID)
            : base(EventTypeEnum.OrderShipmentStatusChanged)
        {
            _orderID = orderID;
        }

        public string OrderID
        {
            get { return _orderID; }
        }
    }

    /// <summary>
    /// Carries only the order ID for which feedback was left.
    /// </summary>
    public class FeedbackLeftEventObj : EventObj
    {
        string _orderID;

        public FeedbackLeftEventObj(string orderID)
            : base(EventTypeEnum.FeedbackLeft)
        {
            _orderID = orderID;
        }

        public string OrderID
        {
            get { return _orderID; }
        }
    }

    /// <summary>
    /// Identifies the saved view by two strings, its type and its name.
    /// </summary>
    public class ViewSavedEventObj : EventObj
    {
        string _viewType;
        string _viewName;

        public ViewSavedEventObj(string viewType, string viewName)
            : base(EventTypeEnum.ViewSaved)
        {
            _viewType = viewType;
            _viewName = viewName;
        }

        public string ViewType
        {
            get { return _viewType; }
        }

        public string ViewName
        {
            get { return _viewName; }
        }

    }

    /// <summary>
    /// Same DataRow payload as ListingAutomationRuleSelectedEventObj. The event type is what
    /// separates a save from a selection.
    /// </summary>
    public class ListingAutomationRuleSavedEventObj : EventObj
    {
        DataRow _drListingAutomationRule;

        public ListingAutomationRuleSavedEventObj(DataRow drListingAutomationRule)
            : base(EventTypeEnum.ListingAutomationRuleSaved)
        {
            _drListingAutomationRule = drListingAutomationRule;
        }

        public DataRow ListingAutomationRule
        {
            get { return _drListingAutomationRule; }
        }
    }

    public class ListingAutomationRuleSelectedEventObj : EventObj
    {
        DataRow _drListingAutomationRule;

        public ListingAutomationRuleSelectedEventObj(DataRow drListingAutomationRule)
            : base(EventTypeEnum.ListingAutomationRuleSelected)
        {
            _drListingAutomationRule = drListingAutomationRule;
        }

        public DataRow ListingAutomationRule
        {
            get { return _drListingAutomationRule; }
        }
    }

    /// <summary>
    /// Passes the supplier as a DataRow, and ConsignorChangedEventObj does the same for a
    /// consignor.
    /// </summary>
    public class SupplierChangedEventObj : EventObj
    {
        DataRow _drSupplier;

        public SupplierChangedEventObj(DataRow drSupplier)
            : base(EventTypeEnum.SupplierChanged)
        {
            _drSupplier = drSupplier;
        }

        public DataRow Supplier
        {
            get { return _drSupplier; }
        }
    }

    public class ConsignorChangedEventObj : EventObj
    {
        DataRow _drConsignor;

        public ConsignorChangedEventObj(DataRow drConsignor)
            : base(EventTypeEnum.ConsignorChanged)
        {
            _drConsignor = drConsignor;
        }

        public DataRow Consignor
        {
            get { return _drConsignor; }
        }
    }

    /// <summary>
    /// Mirrors ProductSavedEventObj: an ID plus the operation type, here for a purchase.
    /// </summary>
    public class PurchaseChangedEventObj : EventObj
    {
        long _purchaseID;
        OperationTypeEnum _operationType;

        public PurchaseChangedEventObj(long purchaseID, OperationTypeEnum operationType)
            : base(EventTypeEnum.PurchaseChanged)
        {
            _purchaseID = purchaseID;
            _operationType = operationType;
        }

        public long PurchaseID
        {
            get { return _purchaseID; }
        }

        public OperationTypeEnum OperationType
        {
            get { return _operationType; }
        }
    }
    /// <summary>
    /// Has no payload; raising the event type is the whole message. The same holds for the other
    /// parameterless events below.
    /// </summary>
    public class SystemConfiguredSuccessfullyEventObj : EventObj
    {
        public SystemConfiguredSuccessfullyEventObj()
            : base(EventTypeEnum.SystemConfiguredSuccessfully)
        {
        }
    }
    public class UsersListChangedEventObj : EventObj
    {
        public UsersListChangedEventObj()
            : base(EventTypeEnum.UsersListChanged)
        {
        }
    }
    public class StorageLocationsListChangedEventObj : EventObj
    {
        public StorageLocationsListChangedEventObj()
            : base(EventTypeEnum.StorageLocationsListChanged)
        {
        }
    }
    /// <summary>
    /// Uses get-only auto-properties. These can be assigned only in the constructor, which gives
    /// the same read-only behaviour as the explicit fields above.
    /// </summary>
    public class CategoryChangedEventObj : EventObj
    {
        public CategoryChangedEventObj(string selectedSite, DataRow selectedCategory)
            : base(EventTypeEnum.CategoryChanged)
        {
            SelectedSite = selectedSite;
            SelectedCategory = selectedCategory;
        }
        public string SelectedSite { get; }
        public DataRow SelectedCategory { get; }
    }
    public class SiteChangedEventObj : EventObj
    {
        public SiteChangedEventObj(string selectedSite)
            : base(EventTypeEnum.SiteChanged)
        {
            SelectedSite = selectedSite;
        }
        public string SelectedSite { get; }
    }
    /// <summary>
    /// Carries the seller identifier string as passed in.
    /// </summary>
    public class SellerChangedEventObj : EventObj
    {
        public SellerChangedEventObj(string eBayUserID)
            : base(EventTypeEnum.SellerChanged)
        {
            EBayUserID = eBayUserID;
        }
        public string EBayUserID { get; }
    }
    /// <summary>
    /// An empty reason means the user cancelled.
    /// </summary>
    public class SetReasonForEndingEventObj : EventObj
    {
        public SetReasonForEndingEventObj(string reason)
            : base(EventTypeEnum.SetReasonForEnding)
        {
            Reason = reason;
        }
        public string Reason { get; }
    }
    /// <summary>
    /// Carries the collection the view is to show again.
    /// </summary>
    public class RefreshItemSpecificsViewEventObj<T> : EventObj
    {
        /// <summary>
        /// T is chosen by the sender. A receiver must cast to the same closed type, because casting
        /// a RefreshItemSpecificsViewEventObj&lt;A&gt; to RefreshItemSpecificsViewEventObj&lt;B&gt;
        /// throws InvalidCastException.
        /// </summary>
        public RefreshItemSpecificsViewEventObj(MyObservableCollection<T> itemSpecifics)
            : base(EventTypeEnum.RefreshItemSpecificsView)
        {
            ItemSpecifics = itemSpecifics;
        }
        public MyObservableCollection<T> ItemSpecifics { get; }
    }
    /// <summary>
    /// Generic in the same way as the item-specifics event. The variations collection is handed
    /// over by reference.
    /// </summary>
    public class RefreshVariationsViewEventObj<T> : EventObj
    {
        public RefreshVariationsViewEventObj(MyObservableCollection<T> variations)
            : base(EventTypeEnum.RefreshVariationsView)
        {
            Variations = variations;
        }
        public MyObservableCollection<T> Variations { get; }
    }
    /// <summary>
    /// No payload; receivers reload the site list themselves.
    /// </summary>
    public class ListOfSitesChangedEventObj : EventObj
    {
        public ListOfSitesChangedEventObj()
            : base(EventTypeEnum.ListOfSitesChanged)
        {
        }
    }
    public class ListOfSellerAccountsChangedEventObj : EventObj
    {
        public ListOfSellerAccountsChangedEventObj()
            : base(EventTypeEnum.ListOfSellerAccountsChanged)
        {
        }
    }
    /// <summary>
    /// No payload; only the event type signals that the consignor policy changed.
    /// </summary>
    public class ConsignorPolicyChangedEventObj : EventObj
    {
        public ConsignorPolicyChangedEventObj()
            : base(EventTypeEnum.ConsignorPolicyChanged)
        {
        }
    }
    #endregion
}
