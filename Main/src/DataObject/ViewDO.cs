/*
 * Describes a grid view: its type, its name, two ownership flags and an ordered list of column
 * definitions, each naming a table, a field and a sequence number. The instance properties call
 * OnPropertyChanged with their own name, but only when a value actually changes. The static
 * factories build the system views. The product, listing and transaction overviews are each filled
 * column by column with a running index. Three listing variants start from a freshly built listing
 * overview and append more columns after its last index. Each factory call returns a new object
 * that owns its own column collection.
 */
using Common;
using Common.DataObject;
using Main.DatabaseManager;
using System.Linq;

namespace Main.DataObject
{
    public class ViewDO : BaseDOType
    {
        /// <summary>
        /// With these defaults, a bare new ViewDO describes the system, public listing overview
        /// with no creator and no columns, so the factories only override what differs.
        /// </summary>
        private ViewTypeEnum _viewType = ViewTypeEnum.ListingView;
        public ViewTypeEnum ViewType
        {
            get => _viewType;
            set
            {
                if (_viewType != value)
                {
                    _viewType = value;
                    // The literal must match the property name exactly; if the property is
                    // renamed, this string has to change too, or the notification names a property
                    // that no longer exists.
                    OnPropertyChanged("ViewType");
                }
            }
        }   // end of prop

        /// <summary>
        /// Enum ToString yields the member name, so the default name is "Overview".
        /// </summary>
        private string _viewName = ListingViewNameEnum.Overview.ToString();
        public string ViewName
        {
            get => _viewName;
            set
            {
                if (_viewName != value)
                {
                    _viewName = value;
                    OnPropertyChanged("ViewName");
                }
            }
        }   // end of prop

        /// <summary>
        /// IsSystem and IsPublic both default to true, so a factory that assigns true again changes
        /// nothing and raises no notification.
        /// </summary>
        private bool _isSystem = true;
        public bool IsSystem
        {
            get => _isSystem;
            set
            {
                if (_isSystem != value)
                {
                    _isSystem = value;
                    OnPropertyChanged("IsSystem");
                }
            }
        }   // end of prop

        private bool _isPublic = true;
        public bool IsPublic
        {
            get => _isPublic;
            set
            {
                if (_isPublic != value)
                {
                    _isPublic = value;
                    OnPropertyChanged("IsPublic");
                }
            }
        }   // end of prop

        /// <summary>
        /// Starts as an empty string rather than null, so reading CreatedBy yields null only if a
        /// caller assigns null.
        /// </summary>
        private string _createdBy = string.Empty;
        public string CreatedBy
        {
            get => _createdBy;
            set
            {
                if (_createdBy != value)
                {
                    _createdBy = value;
                    OnPropertyChanged("CreatedBy");
                }
            }
        }   // end of prop

        /// <summary>
        /// Initialised to an empty collection so ViewColumns is never null on a fresh object.
        /// </summary>
        private MyObservableCollection<ViewColumnDO> _viewColumns = new MyObservableCollection<ViewColumnDO>();
        public MyObservableCollection<ViewColumnDO> ViewColumns
        {
            get => _viewColumns;
            set
            {
                // Compares collection references, so assigning a different collection notifies,
                // while adding or removing items in the current collection never passes through
                // this setter.
                if (_viewColumns != value)
                {
                    _viewColumns = value;
                    OnPropertyChanged("ViewColumns");
                }
            }
        }   // end of prop

        /// <summary>
        /// Builds the product overview with every column taken from the Products table. ViewType
        /// moves away from the ListingView default, so that assignment notifies, and the name comes
        /// from ProductViewNameEnum rather than the listing enum.
        /// </summary>
        public static ViewDO CreateProductView_Overview()
        {
            ViewDO vd = new ViewDO();
            vd.ViewType = ViewTypeEnum.ProductView;
            vd.ViewName = ProductViewNameEnum.Overview.ToString();
            vd.IsSystem = true;
            vd.IsPublic = true;
            vd.CreatedBy = string.Empty;

            // Replaces the initial collection with a new empty one, so the list holds only the
            // columns added below, with indices starting at 0.
            vd.ViewColumns = new MyObservableCollection<ViewColumnDO>();
            int sequenceIndex = 0;
            // Each constructor call receives sequenceIndex and then increments it, so Title gets
            // 0, SKU gets 1, and the 26 columns that follow take 0 to 25 in the order written;
            // reordering these lines reorders the view.
            ViewColumnDO vcd = null;
            // from view system's Products SubPanel
            vcd = new ViewColumnDO(TableNamesEnum.Products, "Title", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "SKU", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "IsObsolete", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "TrackInventory", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "OpeningQty", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "StorageLocationBin", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "SubTitle", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "ConditionDescription", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "LotSize", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "MeasurementSystem", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "PackageLength", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "PackageWidth", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "PackageHeight", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "WeightMajor", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "WeightMinor", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "UPC", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "ISBN", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "ISBN_13", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "EAN", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "Brand", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "MPN", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "MPN", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "ConsignorPolicyID", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "FolderID", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "AdTemplateID", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "ProductID", sequenceIndex++); vd.ViewColumns.Add(vcd);

            // The last column takes index 26, for 27 in all, and is marked hidden after
            // construction; it stays in the collection, so it still occupies a sequence position.
            vcd = new ViewColumnDO(TableNamesEnum.Products, "CFNamesAndValues", sequenceIndex++);
            vcd.IsHidden = true;
            vd.ViewColumns.Add(vcd);

            return vd;
        }   // end of createproductview_overview

        /// <summary>
        /// Builds the listing overview that the three listing variants start from; its final column
        /// count of 26 is where their added indices begin.
        /// </summary>
        public static ViewDO CreateListingView_Overview()
        {
            ViewDO vd = new ViewDO();
            vd.ViewType = ViewTypeEnum.ListingView;
            vd.ViewName = ListingViewNameEnum.Overview.ToString();
            vd.IsSystem = true;
            vd.IsPublic = true;
            vd.CreatedBy = string.Empty;

            vd.ViewColumns = new MyObservableCollection<ViewColumnDO>();

            // Indices start at 0: Title gets 0, and eBayItemID, the 24th column, gets 23.
            int sequenceIndex = 0;

            ViewColumnDO vcd = null;

            // from view system's Listings SubPanel
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "Title", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "ListingType", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "ListingStatus", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "Quantity", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "QuantitySold", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "StartPrice", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "CurrentPrice", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "BuyItNowPrice", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "ReservePrice", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "BidCount", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "HitCount", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "WatchCount", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "BestOfferCount", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "StartTime", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "EndTime", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "ScheduleTime", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "Site", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "Currency", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "ListingDuration", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "SecondChanceEligible", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "TotalQuestionCount", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "HasPublicMessages", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "HasUnansweredQuestions", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "eBayItemID", sequenceIndex++); vd.ViewColumns.Add(vcd);
            // we also need to display these two for deleting users to select or edit function
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "ListingID", sequenceIndex++); vd.ViewColumns.Add(vcd);
            // With ListingID at 24, ProductID takes 25, the last base index, leaving
            // ViewColumns.Count at 26 on return.
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "ProductID", sequenceIndex++); vd.ViewColumns.Add(vcd);

            return vd;
        }   // end of createlistingview_overview

        /// <summary>
        /// Starts from a freshly built listing overview, so the changes here never touch another
        /// view's columns. The name is a literal rather than an enum name, and ViewType stays
        /// ListingView even though the added columns come from the Products table.
        /// </summary>
        public static ViewDO CreateListingView_OverviewWithProductIdentifiers()
        {
            ViewDO vd = CreateListingView_Overview();
            vd.ViewName = "Overview + Product Identifiers";

            // Count is 26 here, so SKU gets 26 and MPN gets 31, giving 32 columns. This relies on
            // the base indices running from 0 to Count - 1 without gaps; adding base columns
            // shifts these indices up without further edits.
            int sequenceIndex = vd.ViewColumns.Count;   // since we add NEW columns
            ViewColumnDO vcd = null;

            vcd = new ViewColumnDO(TableNamesEnum.Products, "SKU", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "UPC", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "ISBN", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "EAN", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "Brand", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Products, "MPN", sequenceIndex++); vd.ViewColumns.Add(vcd);

            return vd;
        }   // end of createlistingview_overviewwithproductidentifiers

        /// <summary>
        /// Follows the same pattern under a different literal name; the 11 appended Listing-table
        /// columns take indices 26 to 36, for 37 columns in all.
        /// </summary>
        public static ViewDO CreateListingView_OverviewWithOptions()
        {
            ViewDO vd = CreateListingView_Overview();
            vd.ViewName = "Overview + Options";

            int sequenceIndex = vd.ViewColumns.Count;   // since we add NEW columns
            ViewColumnDO vcd = null;

            vcd = new ViewColumnDO(TableNamesEnum.Listing, "Adult", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "AdminEnded", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "ApplyShippingDiscount", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "AutoPay", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "BestOfferEnabled", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "BuyerResponsibleForShipping", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "GetItFast", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "HasUnansweredQuestions", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "PrivateListing", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "ReserveMet", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "SecondChanceEligible", sequenceIndex++); vd.ViewColumns.Add(vcd);
            return vd;
        }   // end of createlistingview_overviewwithoptions

        /// <summary>
        /// Appends three columns from the ListingRules table at indices 26, 27 and 28, for 29
        /// columns; the view type remains ListingView.
        /// </summary>
        public static ViewDO CreateListingView_OverviewWithRuleDetails()
        {
            ViewDO vd = CreateListingView_Overview();
            vd.ViewName = "Overview + Automation Rule Details";

            int sequenceIndex = vd.ViewColumns.Count;   // since we add NEW columns
            ViewColumnDO vcd = null;

            vcd = new ViewColumnDO(TableNamesEnum.ListingRules, "ExecutionStatus", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.ListingRules, "RuleID", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.ListingRules, "ExecutionTime", sequenceIndex++); vd.ViewColumns.Add(vcd);

            return vd;
        }   // end of createlistingview_overviewwithruledetails
        /// <summary>
        /// Builds the transaction overview from three tables. Each index follows the column's
        /// display position, not its table, so Listing's Title takes 0 and the 18 columns run up to
        /// OrderID at 17.
        /// </summary>
        public static ViewDO CreateTransactionView_Overview()
        {
            ViewDO vd = new ViewDO();
            vd.ViewType = ViewTypeEnum.TransactionView;
            vd.ViewName = TransactionViewNameEnum.Overview.ToString();
            vd.IsSystem = true;
            vd.IsPublic = true;
            vd.CreatedBy = string.Empty;

            vd.ViewColumns = new MyObservableCollection<ViewColumnDO>();
            int sequenceIndex = 0;
            ViewColumnDO vcd = null;
            vcd = new ViewColumnDO(TableNamesEnum.Listing, "Title", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Transactions, "CreatedDate", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Transactions, "QuantityPurchased", sequenceIndex++); vd.ViewColumns.Add(vcd);
            // Currency and the two actual cost columns are read from the Orders table, placed
            // between the Transactions columns by display position.
            vcd = new ViewColumnDO(TableNamesEnum.Orders, "Currency", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Transactions, "ItemCost", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Orders, "ActualHandlingCost", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Orders, "ActualShippingCost", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Transactions, "TransactionPrice", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Transactions, "Taxes_TotalTaxAmount", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Transactions, "TotaleBayFees", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Transactions, "FinalValueFee", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Transactions, "RefundAmount", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Transactions, "InvoiceSentTime", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Transactions, "FeedbackLeft", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Transactions, "FeedbackReceived", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Transactions, "BuyerEmailAddress", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Transactions, "ItemID", sequenceIndex++); vd.ViewColumns.Add(vcd);
            vcd = new ViewColumnDO(TableNamesEnum.Transactions, "OrderID", sequenceIndex++); vd.ViewColumns.Add(vcd);
            

            return vd;
        }   // end of createtransactionview_overview
    }   // end of class
}   // end of ns
