/*
 * Holds one product's editable data for a data-bound screen: descriptive text, identifier codes,
 * package size and weight, inventory counts, consignor links and custom fields. Each editable
 * property setter raises a change notification through the base type and sets IsDirty. Init loads
 * every field from a product DataRow, then records the loaded ProductID, SKU and opening quantity
 * and clears IsDirty. The Mapped* properties show size and weight in whichever measurement system
 * is selected and keep the inch/pound fields and the centimetre/kilogram fields in step. Consignor
 * and policy IDs stay synchronised with the selected objects from the Available* lists, and custom
 * fields live in a name-to-value dictionary that GetCustomFieldNamesAndValuesAsString turns back
 * into text.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using Common;
using eBayAPIManager.ebaySvc;
using Main.ViewModel;
using System;
using System.Data;
using eBayAPIManager;
using MeasurementSystemCodeType = eBayAPIManager.ebaySvc.MeasurementSystemCodeType;

namespace Main.DataObject
{
   /// <summary>
   /// Every editable property follows one pattern: SetNotifyingProperty receives the backing field
   /// by ref and an expression that names the property, and afterwards IsDirty is set
   /// unconditionally. As a result, assigning a value equal to the current one still marks the
   /// object dirty.
   /// </summary>
   public class ProductDOType : Common.DataObject.BaseDOType
   {
      #region Properties

      /// <summary>
      /// Holds the ProductID as it was when Init last ran. No code in this class reads it again, so
      /// other code can use it to compare against the current ProductID.
      /// </summary>
      internal long oldProductID;

      /// <summary>
      /// Set by each notifying setter, including writes made through the Mapped* setters and
      /// SetWeights. It is cleared only at the end of the constructor and of Init. The custom field
      /// indexer and the plain auto-properties never change it.
      /// </summary>
      internal bool IsDirty;

      public bool ImportUsingExistingProduct { get; set; }

      private string _description;
      public string Description
      {
         get
         {
            return this._description;
         }
         set
         {
            this.SetNotifyingProperty<string>(() => this.Description, ref this._description, value);
            IsDirty = true;
         }
      }

      private long _productID;
      public long ProductID
      {
         get
         {
            return this._productID;
         }
         set
         {
            this.SetNotifyingProperty<long>(() => this.ProductID, ref this._productID, value);
            IsDirty = true;
         }
      }

      private long? _revisedIntoProductID;
      public long? RevisedIntoProductID
      {
         get
         {
            return this._revisedIntoProductID;
         }
         set
         {
            this.SetNotifyingProperty<long?>(() => this.RevisedIntoProductID, ref this._revisedIntoProductID, value);
            IsDirty = true;
         }
      }

      private long? _revisedFromProductID;
      public long? RevisedFromProductID
      {
         get
         {
            return this._revisedFromProductID;
         }
         set
         {
            this.SetNotifyingProperty<long?>(() => this.RevisedFromProductID, ref this._revisedFromProductID, value);
            IsDirty = true;
         }
      }

      private long? _mergedIntoProductID;
      public long? MergedIntoProductID
      {
         get
         {
            return this._mergedIntoProductID;
         }
         set
         {
            this.SetNotifyingProperty<long?>(() => this.MergedIntoProductID, ref this._mergedIntoProductID, value);
            IsDirty = true;
         }
      }

      private string _title;
      public string Title
      {
         get
         {
            return this._title;
         }
         set
         {
            this.SetNotifyingProperty<string>(() => this.Title, ref this._title, value);
            IsDirty = true;
         }
      }

      private string _subTitle;
      public string SubTitle
      {
         get
         {
            return this._subTitle;
         }
         set
         {
            this.SetNotifyingProperty<string>(() => this.SubTitle, ref this._subTitle, value);
            IsDirty = true;
         }
      }

      private string _conditionDescription;
      public string ConditionDescription
      {
         get
         {
            return this._conditionDescription;
         }
         set
         {
            this.SetNotifyingProperty<string>(() => this.ConditionDescription, ref this._conditionDescription, value);
            IsDirty = true;
         }
      }

      /// <summary>
      /// Nullable. Validate rejects negative values but accepts null, because a comparison of null
      /// with zero is false.
      /// </summary>
      private int? _lotSize;
      public int? LotSize
      {
         get
         {
            return this._lotSize;
         }
         set
         {
            this.SetNotifyingProperty<int?>(() => this.LotSize, ref this._lotSize, value);
            IsDirty = true;
         }
      }

      private string _measurementSystem;
      public string MeasurementSystem
      {
         get
         {
            return this._measurementSystem;
         }
         set
         {
            // The change notifications below are needed because each Mapped* getter chooses its
            // backing field from this value. No units are converted here: switching systems just
            // shows the other stored set of fields as it is.
            this.SetNotifyingProperty<string>(() => this.MeasurementSystem, ref this._measurementSystem, value);
            IsDirty = true;
            this.OnPropertyChanged("MappedPackageLength");
            this.OnPropertyChanged("MappedPackageWidth");
            this.OnPropertyChanged("MappedPackageHeight");
            this.OnPropertyChanged("MappedWeightMajor");
            this.OnPropertyChanged("MappedWeightMinor");
         }
      }

      // These package attributes are in inches. Use MetricXXX for measurements in centimeters
      private decimal? _packageLength;
      public decimal? PackageLength
      {
         get
         {
            return this._packageLength;
         }
         set
         {
            this.SetNotifyingProperty<decimal?>(() => this.PackageLength, ref this._packageLength, value);
            IsDirty = true;
         }
      }

      private decimal? _packageWidth;
      public decimal? PackageWidth
      {
         get
         {
            return this._packageWidth;
         }
         set
         {
            this.SetNotifyingProperty<decimal?>(() => this.PackageWidth, ref this._packageWidth, value);
            IsDirty = true;
         }
      }

      private decimal? _packageHeight;
      public decimal? PackageHeight
      {
         get
         {
            return this._packageHeight;
         }
         set
         {
            this.SetNotifyingProperty<decimal?>(() => this.PackageHeight, ref this._packageHeight, value);
            IsDirty = true;
         }
      }

      // These are in lb and oz. The MetricWeightMajor and MetricWeight Minor store values in kg and gms
      private decimal? _weightMajor;
      public decimal? WeightMajor
      {
         get
         {
            return this._weightMajor;
         }
         set
         {
            this.SetNotifyingProperty<decimal?>(() => this.WeightMajor, ref this._weightMajor, value);
            IsDirty = true;
         }
      }

      private decimal? _weightMinor;
      public decimal? WeightMinor
      {
         get
         {
            return this._weightMinor;
         }
         set
         {
            this.SetNotifyingProperty<decimal?>(() => this.WeightMinor, ref this._weightMinor, value);
            IsDirty = true;
         }
      }

      // These package attributes are in centimeters
      private decimal? _metricPackageLength;
      public decimal? MetricPackageLength
      {
         get
         {
            return this._metricPackageLength;
         }
         set
         {
            this.SetNotifyingProperty<decimal?>(() => this.MetricPackageLength, ref this._metricPackageLength, value);
            IsDirty = true;
         }
      }

      private decimal? _metricPackageWidth;
      public decimal? MetricPackageWidth
      {
         get
         {
            return this._metricPackageWidth;
         }
         set
         {
            this.SetNotifyingProperty<decimal?>(() => this.MetricPackageWidth, ref this._metricPackageWidth, value);
            IsDirty = true;
         }
      }

      private decimal? _metricPackageHeight;
      public decimal? MetricPackageHeight
      {
         get
         {
            return this._metricPackageHeight;
         }
         set
         {
            this.SetNotifyingProperty<decimal?>(() => this.MetricPackageHeight, ref this._metricPackageHeight, value);
            IsDirty = true;
         }
      }

      // Weight in kilograms and grams
      private decimal? _metricWeightMajor;
      public decimal? MetricWeightMajor
      {
         get
         {
            return this._metricWeightMajor;
         }
         set
         {
            this.SetNotifyingProperty<decimal?>(() => this.MetricWeightMajor, ref this._metricWeightMajor, value);
            IsDirty = true;
         }
      }

      private decimal? _metricWeightMinor;
      public decimal? MetricWeightMinor
      {
         get
         {
            return this._metricWeightMinor;
         }
         set
         {
            this.SetNotifyingProperty<decimal?>(() => this.MetricWeightMinor, ref this._metricWeightMinor, value);
            IsDirty = true;
         }
      }

      private string _upc;
      public string UPC
      {
         get
         {
            return this._upc;
         }
         set
         {
            this.SetNotifyingProperty<string>(() => this.UPC, ref this._upc, value);
            IsDirty = true;
         }
      }

      private string _isbn;
      public string ISBN
      {
         get
         {
            return this._isbn;
         }
         set
         {
            this.SetNotifyingProperty<string>(() => this.ISBN, ref this._isbn, value);
            IsDirty = true;
         }
      }

      private string _isbn_13;
      public string ISBN_13
      {
         get
         {
            return this._isbn_13;
         }
         set
         {
            this.SetNotifyingProperty<string>(() => this.ISBN_13, ref this._isbn_13, value);
            IsDirty = true;
         }
      }

      private string _ean;
      public string EAN
      {
         get
         {
            return this._ean;
         }
         set
         {
            this.SetNotifyingProperty<string>(() => this.EAN, ref this._ean, value);
            IsDirty = true;
         }
      }

      private string _brand;
      public string Brand
      {
         get
         {
            return this._brand;
         }
         set
         {
            this.SetNotifyingProperty<string>(() => this.Brand, ref this._brand, value);
            IsDirty = true;
         }
      }

      private string _mpn;
      public string MPN
      {
         get
         {
            return this._mpn;
         }
         set
         {
            this.SetNotifyingProperty<string>(() => this.MPN, ref this._mpn, value);
            IsDirty = true;
         }
      }

      private string _eBayProductReferenceID;
      public string eBayProductReferenceID
      {
         get
         {
            return this._eBayProductReferenceID;
         }
         set
         {
            this.SetNotifyingProperty<string>(() => this.eBayProductReferenceID, ref this._eBayProductReferenceID, value);
            IsDirty = true;
         }
      }

      private string _eBayProductID;
      public string eBayProductID
      {
         get
         {
            return this._eBayProductID;
         }
         set
         {
            this.SetNotifyingProperty<string>(() => this.eBayProductID, ref this._eBayProductID, value);
            IsDirty = true;
         }
      }

      private string _eBayProductDetailsURL;
      public string eBayProductDetailsURL
      {
         get
         {
            return this._eBayProductDetailsURL;
         }
         set
         {
            this.SetNotifyingProperty<string>(() => this.eBayProductDetailsURL, ref this._eBayProductDetailsURL, value);
            IsDirty = true;
         }
      }

      private bool _trackInventory;
      public bool TrackInventory
      {
         get
         {
            return this._trackInventory;
         }
         set
         {
            this.SetNotifyingProperty<bool>(() => this.TrackInventory, ref this._trackInventory, value);
            IsDirty = true;
         }
      }

      private string _sku;
      public string SKU
      {
         get
         {
            return this._sku;
         }
         set
         {
            this.SetNotifyingProperty<string>(() => this.SKU, ref this._sku, value);
            IsDirty = true;
         }
      }

      /// <summary>
      /// Holds the SKU as loaded by Init, so later code can tell whether SKU was edited. Before
      /// Init runs it is the empty string.
      /// </summary>
      internal string originalSKU = string.Empty;

      private int _openingQty = 0;
      public int OpeningQty
      {
         get
         {
            return this._openingQty;
         }
         set
         {
            this.SetNotifyingProperty<int>(() => this.OpeningQty, ref this._openingQty, value);
            IsDirty = true;
         }
      }
      /// <summary>
      /// Holds OpeningQty as loaded by Init. It stays 0 on an object that was never initialised
      /// from a row.
      /// </summary>
      internal int originalOpeningQty = 0;

      private decimal _averageUnitCost;
      public decimal AverageUnitCost
      {
         get
         {
            return this._averageUnitCost;
         }
         set
         {
            this.SetNotifyingProperty<decimal>(() => this.AverageUnitCost, ref this._averageUnitCost, value);
            IsDirty = true;
         }
      }

      /// <summary>
      /// This and the following counters are plain auto-properties with no change notification and
      /// no effect on IsDirty. Init fills them from the row and uses 0 for DBNull.
      /// </summary>
      public decimal TotalQtyInwards { get; set; }

      public decimal TotalQtySold { get; set; }

      public decimal TotalQtySoldAndShipped { get; set; }

      public decimal TotalQtyShippedReturned { get; set; }

      public decimal TotalQtyInStock { get; set; }

      public decimal TotalQtyScheduled { get; set; }

      public decimal TotalQtyActive { get; set; }

      public decimal TotalQtyToShip { get; set; }

      public decimal TotalQtyAvailableToList { get; set; }

      public int NumListings { get; set; }

      public DateTime? InventoryCountsUpdatedOn { get; set; }

      public decimal? MappedPackageLength
      {
         get
         {
            // The mode is English only when MeasurementSystem equals the English enum member's
            // name exactly. Any other text, including null or empty, selects the metric field.
            if (MeasurementSystem == MeasurementSystemCodeType.English.ToString())
            {
               return PackageLength;
            }

            return MetricPackageLength;
         }
         // Null clears both unit fields. Otherwise the typed value is stored in the current
         // system's field, and the other field is derived through double arithmetic with
         // CENTIMETERS_PER_INCH. For example, in English mode, 10 stores PackageLength 10 and
         // MetricPackageLength 10 × CENTIMETERS_PER_INCH. In metric mode, 10 stores
         // MetricPackageLength 10 and PackageLength 10 ÷ CENTIMETERS_PER_INCH.
         set
         {
            if (!value.HasValue)
            {
               PackageLength = null;
               MetricPackageLength = null;
            }
            else
            {
               if (MeasurementSystem == MeasurementSystemCodeType.English.ToString())
               {
                  PackageLength = value;
                  MetricPackageLength = Convert.ToDecimal((double)value.Value * SharedNonUIConstantsType.CENTIMETERS_PER_INCH);
               }
               else
               {
                  PackageLength = Convert.ToDecimal((double)value.Value / SharedNonUIConstantsType.CENTIMETERS_PER_INCH);
                  MetricPackageLength = value;
               }
            }
         }
      }

      /// <summary>
      /// Follows the same rules as MappedPackageLength, applied to the width fields.
      /// </summary>
      public decimal? MappedPackageWidth
      {
         get
         {
            if (MeasurementSystem == MeasurementSystemCodeType.English.ToString())
            {
               return PackageWidth;
            }

            return MetricPackageWidth;
         }
         set
         {
            if (!value.HasValue)
            {
               PackageWidth = null;
               MetricPackageWidth = null;
            }
            else
            {
               if (MeasurementSystem == MeasurementSystemCodeType.English.ToString())
               {
                  PackageWidth = value;
                  MetricPackageWidth = Convert.ToDecimal((double)value.Value * SharedNonUIConstantsType.CENTIMETERS_PER_INCH);
               }
               else
               {
                  PackageWidth = Convert.ToDecimal((double)value.Value / SharedNonUIConstantsType.CENTIMETERS_PER_INCH);
                  MetricPackageWidth = value;
               }
            }
         }
      }

      /// <summary>
      /// Follows the same rules as MappedPackageLength, applied to the height fields.
      /// </summary>
      public decimal? MappedPackageHeight
      {
         get
         {
            if (MeasurementSystem == MeasurementSystemCodeType.English.ToString())
            {
               return PackageHeight;
            }

            return MetricPackageHeight;
         }
         set
         {
            if (!value.HasValue)
            {
               PackageHeight = null;
               MetricPackageHeight = null;
            }
            else
            {
               if (MeasurementSystem == MeasurementSystemCodeType.English.ToString())
               {
                  PackageHeight = value;
                  MetricPackageHeight = Convert.ToDecimal((double)value.Value * SharedNonUIConstantsType.CENTIMETERS_PER_INCH);
               }
               else
               {
                  PackageHeight = Convert.ToDecimal((double)value.Value / SharedNonUIConstantsType.CENTIMETERS_PER_INCH);
                  MetricPackageHeight = value;
               }
            }
         }
      }

      /// <summary>
      /// Only the current system's major field is written here. SetWeights then recomputes both
      /// fields of the other system from the major and minor pair together, so setting major or
      /// minor alone always rewrites both converted fields.
      /// </summary>
      public decimal? MappedWeightMajor
      {
         get
         {
            if (MeasurementSystem == MeasurementSystemCodeType.English.ToString())
            {
               return WeightMajor;
            }

            return MetricWeightMajor;
         }
         set
         {
            if (MeasurementSystem == MeasurementSystemCodeType.English.ToString())
            {
               WeightMajor = value;
            }
            else
            {
               MetricWeightMajor = value;
            }

            SetWeights();
         }
      }

      /// <summary>
      /// Works like MappedWeightMajor but writes the minor field (ounces or grams), then SetWeights
      /// rebuilds both fields of the other system.
      /// </summary>
      public decimal? MappedWeightMinor
      {
         get
         {
            if (MeasurementSystem == MeasurementSystemCodeType.English.ToString())
            {
               return WeightMinor;
            }

            return MetricWeightMinor;
         }
         set
         {
            if (MeasurementSystem == MeasurementSystemCodeType.English.ToString())
            {
               WeightMinor = value;
            }
            else
            {
               MetricWeightMinor = value;
            }

            SetWeights();
         }
      }
      private bool _isObsolete;
      public bool IsObsolete
      {
         get
         {
            return this._isObsolete;
         }
         set
         {
            this.SetNotifyingProperty<bool>(() => this.IsObsolete, ref this._isObsolete, value);
            IsDirty = true;
         }
      }

      private long? _consignorID;
      public long? ConsignorID
      {
         get
         {
            return this._consignorID;
         }
         set
         {
            this.SetNotifyingProperty<long?>(() => this.ConsignorID, ref this._consignorID, value);
            IsDirty = true;

            // Looks for the first consignor in the list whose ID equals the new value and selects
            // it. The SelectedConsignor setter then writes ConsignorID again. That second pass
            // finds the same object, and because SelectedConsignor already equals it, the equality
            // check there ends the back-and-forth. If no entry matches, or the list is null or
            // empty, the current selection stays as it is.
            if (AvailableConsignors != null && AvailableConsignors.Count > 0)
            {
               foreach (ConsignorDOType cDO in AvailableConsignors)
               {
                  if (cDO.ConsignorID == value)
                  {
                     SelectedConsignor = cDO;
                     break;
                  }
               }
            }
         }
      }

      private long? _consignorPolicyID;
      public long? ConsignorPolicyID
      {
         get
         {
            return this._consignorPolicyID;
         }
         set
         {
            this.SetNotifyingProperty<long?>(() => this.ConsignorPolicyID, ref this._consignorPolicyID, value);
            IsDirty = true;

            // Uses the same ID-to-selection synchronisation as ConsignorID, applied to
            // AvailableConsignorPolicies. The equality check in SelectedConsignorPolicy ends the
            // mutual assignment after one round trip.
            if (AvailableConsignorPolicies != null && AvailableConsignorPolicies.Count > 0)
            {
               foreach (ConsignorPolicyDO cpDO in AvailableConsignorPolicies)
               {
                  if (cpDO.ConsignorPolicyID == value)
                  {
                     SelectedConsignorPolicy = cpDO;
                     break;
                  }
               }
            }

         }
      }

      /// <summary>
      /// Only stored from the constructor argument. Nothing in this class reads it.
      /// </summary>
      public bool CanClearCustomFields { get; set; }

      /// <summary>
      /// FolderID and CISNameValueGroupID are plain auto-properties: Init sets them, but they raise
      /// no notification and do not mark the object dirty.
      /// </summary>
      public long? FolderID { get; set; }

      private long? _adTemplateID;
      public long? AdTemplateID
      {
         get
         {
            return this._adTemplateID;
         }
         set
         {
            this.SetNotifyingProperty<long?>(() => this.AdTemplateID, ref this._adTemplateID, value);
            IsDirty = true;
         }
      }

      public long? CISNameValueGroupID { get; set; }

      /// <summary>
      /// Created empty by the constructor and replaced in Init by
      /// BLManager.CreateMapOfCustomFieldValuesByName. The indexer reads and writes here, and
      /// GetCustomFieldNamesAndValuesAsString serialises it.
      /// </summary>
      private Dictionary<string, string> mapOfCustomFieldValuesByName;

      private string _cfFNamesAndValues;
      /// <summary>
      /// Holds the text loaded from the row, from which Init builds the dictionary. Edits made
      /// through the indexer do not update this string; GetCustomFieldNamesAndValuesAsString
      /// rebuilds the text from the dictionary instead.
      /// </summary>
      public string CFNamesAndValues
      {
         get
         {
            return this._cfFNamesAndValues;
         }
         set
         {
            this.SetNotifyingProperty<string>(() => this.CFNamesAndValues, ref this._cfFNamesAndValues, value);
            IsDirty = true;
         }
      }

      /// <summary>
      /// Reading a name that is not in the dictionary returns null rather than throwing. Writing
      /// adds the name or overwrites its value, without raising a notification, setting IsDirty or
      /// touching CFNamesAndValues. A null name makes the Dictionary calls throw.
      /// </summary>
      public string this[string customFieldName]
      {
         get
         {
            return mapOfCustomFieldValuesByName.ContainsKey(customFieldName) ? mapOfCustomFieldValuesByName[customFieldName] : null;
         }
         set
         {
            if (mapOfCustomFieldValuesByName.ContainsKey(customFieldName))
            {
               mapOfCustomFieldValuesByName[customFieldName] = value;
            }
            else
            {
               mapOfCustomFieldValuesByName.Add(customFieldName, value);
            }
         }
      }

      private string _storageLocationBin;
      public string StorageLocationBin
      {
         get
         {
            return this._storageLocationBin;
         }
         set
         {
            this.SetNotifyingProperty<string>(() => this.StorageLocationBin, ref this._storageLocationBin, value);
            IsDirty = true;
         }
      }
      #endregion

      #region Lists and SelectedItems

      #region AvailableMeasurementSystems           

      private MyObservableCollection<string> _availableMeasurementSystems;
      /// <summary>
      /// The private setter means only this class replaces the list. The constructor fills it with
      /// the English and Metric enum names.
      /// </summary>
      public MyObservableCollection<string> AvailableMeasurementSystems
      {
         get
         {
            return this._availableMeasurementSystems;
         }
         private set
         {
            if (this._availableMeasurementSystems != value)
            {
               this._availableMeasurementSystems = value;
               this.OnPropertyChanged("AvailableMeasurementSystems");
            }
         }
      }

      #endregion

      #region AvailableConsignors           

      private MyObservableCollection<ConsignorDOType> _availableConsignors;
      /// <summary>
      /// Assigning a new list does not reselect a consignor from the current ConsignorID; selection
      /// happens only in the ConsignorID setter. The list therefore has to be in place before
      /// ConsignorID is set, for example before Init, if the selection should resolve.
      /// </summary>
      public MyObservableCollection<ConsignorDOType> AvailableConsignors
      {
         get
         {
            return this._availableConsignors;
         }
         set
         {
            if (this._availableConsignors != value)
            {
               this._availableConsignors = value;
               this.OnPropertyChanged("AvailableConsignors");
            }
         }
      }

      #endregion

      #region SelectedConsignor           

      private ConsignorDOType _selectedConsignor;
      public ConsignorDOType SelectedConsignor
      {
         get
         {
            return this._selectedConsignor;
         }
         set
         {
            // The equality check stops the recursion with ConsignorID. A null selection clears
            // ConsignorID; otherwise the selected object's ID is copied.
            if (this._selectedConsignor != value)
            {
               this._selectedConsignor = value;
               this.OnPropertyChanged("SelectedConsignor");

               if (value != null)
               {
                  ConsignorID = value.ConsignorID;
               }
               else
               {
                  ConsignorID = null;
               }
            }
         }
      }

      #endregion

      #region AvailableConsignorPolicies           

      private MyObservableCollection<ConsignorPolicyDO> _availableConsignorPolicies;
      public MyObservableCollection<ConsignorPolicyDO> AvailableConsignorPolicies
      {
         get
         {
            return this._availableConsignorPolicies;
         }
         // Like AvailableConsignors, assigning a new list here does not reselect a policy; only
         // the ConsignorPolicyID setter does.
         set
         {
            if (this._availableConsignorPolicies != value)
            {
               this._availableConsignorPolicies = value;
               this.OnPropertyChanged("AvailableConsignorPolicies");
            }
         }
      }

      #endregion

      #region SelectedConsignorPolicy           

      private ConsignorPolicyDO _selectedConsignorPolicy;
      public ConsignorPolicyDO SelectedConsignorPolicy
      {
         get
         {
            return this._selectedConsignorPolicy;
         }
         set
         {
            // Uses the same guard and ID copy as SelectedConsignor, with null clearing
            // ConsignorPolicyID.
            if (this._selectedConsignorPolicy != value)
            {
               this._selectedConsignorPolicy = value;
               this.OnPropertyChanged("SelectedConsignorPolicy");

               if (value != null)
               {
                  ConsignorPolicyID = value.ConsignorPolicyID;
               }
               else
               {
                  ConsignorPolicyID = null;
               }
            }
         }
      }
      #endregion        

      #endregion

      #region Public Methods

      /// <summary>
      /// Assigning LotSize goes through its setter and marks the object dirty, so IsDirty is reset
      /// afterwards. MeasurementSystem is left null, so Validate fails until a system is chosen or
      /// Init loads one.
      /// </summary>
      public ProductDOType(bool canClearCustomFields)
      {
         CanClearCustomFields = canClearCustomFields;
         LotSize = 0;

         AvailableMeasurementSystems = new MyObservableCollection<string>();
         AvailableMeasurementSystems.Add(Common.MeasurementSystemCodeType.English.ToString());
         AvailableMeasurementSystems.Add(Common.MeasurementSystemCodeType.Metric.ToString());

         IsDirty = false;

         mapOfCustomFieldValuesByName = new Dictionary<string, string>();
      }

      #region Validation

      /// <summary>
      /// Clears any earlier Message, then checks title, lot size and measurement system in that
      /// order. The first failure stores an ErrorMessageType and returns false; Message stays null
      /// on success.
      /// </summary>
      public override bool Validate()
      {
         this.Message = null;

         if (string.IsNullOrWhiteSpace(this.Title))
         {
            this.Message = new ErrorMessageType("Title must be entered.");
            return false;
         }

         if (this.LotSize < 0)
         {
            this.Message = new ErrorMessageType("Lot size can not be less than zero (0)");
            return false;
         }

         if (string.IsNullOrWhiteSpace(this.MeasurementSystem))
         {
            this.Message = new ErrorMessageType("Measurement system must be selected.");
            return false;
         }

         return true;
      }

      #endregion

      #endregion

      #region Private methods

      /// <summary>
      /// Rebuilds the other system's weight pair from the pair belonging to the current
      /// MeasurementSystem. It writes the raw Weight* or MetricWeight* properties, whose setters do
      /// not call back here, so there is no recursion.
      /// </summary>
      private void SetWeights()
      {
         if (MeasurementSystem == MeasurementSystemCodeType.English.ToString())
         {
            if (WeightMajor == null && WeightMinor == null)
            {
               MetricWeightMajor = null;
               MetricWeightMinor = null;
            }
            else
            {
               // Despite its name, this local holds grams: pounds multiplied by GRAMS_PER_POUND.
               double ounces = 0;

               // The both-null case was handled above, so when the minor value is null the major
               // value is known to be present.
               if (WeightMinor == null)
               {
                  ounces = (double)WeightMajor.Value * SharedNonUIConstantsType.GRAMS_PER_POUND;
               }
               else
               {
                  double pounds = 0;
                  if (WeightMajor != null)
                  {
                     // Converts the pair to decimal pounds: (major × 16 + minor) ÷ 16. For 2 lb 8
                     // oz this is (32 + 8) ÷ 16 = 2.5 pounds, which then becomes 2.5 ×
                     // GRAMS_PER_POUND grams.
                     pounds = ((double)WeightMajor.Value * 16 + (double)WeightMinor.Value) / 16;
                  }
                  else
                  {
                     pounds = (double)WeightMinor.Value / 16;
                  }

                  ounces = pounds * SharedNonUIConstantsType.GRAMS_PER_POUND;
               }

               // Whole kilograms come from truncating grams ÷ 1000. The remaining grams are
               // rounded by Convert.ToInt32, which rounds halves to the even number. For example,
               // 1500.4 grams gives 1 kg and 500 g.
               MetricWeightMajor = (int)(ounces / 1000);
               MetricWeightMinor = Convert.ToInt32(ounces - ((double)MetricWeightMajor.Value * 1000));
            }
         }
         else
         {
            if (MetricWeightMajor == null && MetricWeightMinor == null)
            {
               WeightMajor = null;
               WeightMinor = null;
            }
            else
            {
               // The local names here are reversed: ounces below holds grams, and pounds is grams
               // divided by 453.592.
               double pounds = 0;

               if (MetricWeightMinor == null)
               {
                  // With only kilograms present, the kilograms are scaled to grams first. For 1
                  // kg: 1000 ÷ 453.592 ≈ 2.2046 pounds.
                  pounds = (double)MetricWeightMajor.Value * 1000 / 453.592;
               }
               else
               {
                  double ounces = 0;
                  if (MetricWeightMajor != null)
                  {
                     ounces = (double)MetricWeightMajor.Value * 1000 + (double)MetricWeightMinor.Value;
                  }
                  else
                  {
                     ounces = (double)MetricWeightMinor.Value;
                  }

                  pounds = ounces / 453.592;
               }

               // Whole pounds come from truncation, and the fraction becomes ounces rounded by
               // Convert.ToInt32. For 2.2046 pounds: WeightMajor 2, and 0.2046 × 16 ≈ 3.27 gives
               // WeightMinor 3.
               WeightMajor = (int)pounds;
               WeightMinor = Convert.ToInt32((pounds - (double)WeightMajor.Value) * 16);
            }
         }
      }

      #endregion

      #region Internal Methods

      /// <summary>
      /// Every column read below must exist in drProduct, or the DataRow indexer throws. The
      /// description row is optional; without it, Description keeps its current value.
      /// </summary>
      internal void Init(DataRow drProduct, DataRow drProductDescription = null)
      {
         if (drProductDescription != null)
         {
            this.Description = drProductDescription["Description"] as string;
         }

         // ProductID must hold a non-null long. A DBNull or a value of another type makes the cast
         // yield null, and .Value then throws.
         this.ProductID= (drProduct["ProductID"] as long?).Value;

         // The nullable link IDs are assigned only when the column is not DBNull. On an object
         // that was already loaded, a null column therefore leaves the earlier value in place.
         if (drProduct["RevisedIntoProductID"] != DBNull.Value)
         {
            this.RevisedIntoProductID = (drProduct["RevisedIntoProductID"] as long?).Value;
         }

         if (drProduct["RevisedFromProductID"] != DBNull.Value)
         {
            this.RevisedFromProductID = (drProduct["RevisedFromProductID"] as long?).Value;
         }

         if (drProduct["MergedIntoProductID"] != DBNull.Value)
         {
            this.MergedIntoProductID = (drProduct["MergedIntoProductID"] as long?).Value;
         }

         // The as casts turn DBNull, or a value of a different runtime type, into null without
         // throwing.
         this.Title = drProduct["Title"] as string;
         this.SubTitle = drProduct["SubTitle"] as string;
         this.ConditionDescription = drProduct["ConditionDescription"] as string;
         this.LotSize = drProduct["LotSize"] as int?;
         // The raw inch, pound and metric fields are assigned directly rather than through the
         // Mapped* setters, so both stored sets load as saved with no conversion or rounding.
         this.MeasurementSystem = drProduct["MeasurementSystem"] as string;
         this.PackageLength = drProduct["PackageLength"] as decimal?;
         this.PackageWidth = drProduct["PackageWidth"] as decimal?;
         this.PackageHeight = drProduct["PackageHeight"] as decimal?;
         this.WeightMajor = drProduct["WeightMajor"] as decimal?;
         this.WeightMinor = drProduct["WeightMinor"] as decimal?;

         this.MetricPackageLength = drProduct["MetricPackageLength"] as decimal?;
         this.MetricPackageWidth = drProduct["MetricPackageWidth"] as decimal?;
         this.MetricPackageHeight = drProduct["MetricPackageHeight"] as decimal?;
         this.MetricWeightMajor = drProduct["MetricWeightMajor"] as decimal?;
         this.MetricWeightMinor = drProduct["MetricWeightMinor"] as decimal?;

         this.UPC = drProduct["UPC"] as string;
         this.ISBN = drProduct["ISBN"] as string;
         this.ISBN_13 = drProduct["ISBN_13"] as string;
         this.EAN = drProduct["EAN"] as string;
         this.Brand = drProduct["Brand"] as string;
         this.MPN = drProduct["MPN"] as string;

         this.eBayProductReferenceID = drProduct["eBayProductReferenceID"] as string;
         this.eBayProductID = drProduct["eBayProductID"] as string;
         this.eBayProductDetailsURL = drProduct["eBayProductDetailsURL"] as string;

         // Flags and counts that are not nullable fall back to false or 0 when the column is
         // DBNull.
         this.TrackInventory = drProduct["TrackInventory"] != DBNull.Value ? (drProduct["TrackInventory"] as bool?).Value : false;
         this.SKU = drProduct["SKU"] as string;
         this.OpeningQty = drProduct["OpeningQty"] != DBNull.Value ? (drProduct["OpeningQty"] as int?).Value : 0;
         this.AverageUnitCost = drProduct["AverageUnitCost"] != DBNull.Value ? (drProduct["AverageUnitCost"] as decimal?).Value : 0;

         this.TotalQtyInwards = drProduct["TotalQtyInwards"] != DBNull.Value ? (drProduct["TotalQtyInwards"] as decimal?).Value : 0;
         this.TotalQtySold = drProduct["TotalQtySold"] != DBNull.Value ? (drProduct["TotalQtySold"] as decimal?).Value : 0;
         this.TotalQtySoldAndShipped = drProduct["TotalQtySoldAndShipped"] != DBNull.Value ? (drProduct["TotalQtySoldAndShipped"] as decimal?).Value : 0;
         this.TotalQtyShippedReturned = drProduct["TotalQtyShippedReturned"] != DBNull.Value ? (drProduct["TotalQtyShippedReturned"] as decimal?).Value : 0;
         this.TotalQtyInStock = drProduct["TotalQtyInStock"] != DBNull.Value ? (drProduct["TotalQtyInStock"] as decimal?).Value : 0;
         this.TotalQtyScheduled = drProduct["TotalQtyScheduled"] != DBNull.Value ? (drProduct["TotalQtyScheduled"] as decimal?).Value : 0;
         this.TotalQtyActive = drProduct["TotalQtyActive"] != DBNull.Value ? (drProduct["TotalQtyActive"] as decimal?).Value : 0;
         this.TotalQtyToShip = drProduct["TotalQtyToShip"] != DBNull.Value ? (drProduct["TotalQtyToShip"] as decimal?).Value : 0;
         this.TotalQtyAvailableToList = drProduct["TotalQtyAvailableToList"] != DBNull.Value ? (drProduct["TotalQtyAvailableToList"] as decimal?).Value : 0;

         this.NumListings = drProduct["NumListings"] != DBNull.Value ? (drProduct["NumListings"] as int?).Value : 0;
         this.InventoryCountsUpdatedOn = drProduct["InventoryCountsUpdatedOn"] as DateTime?;

         this.IsObsolete = drProduct["IsObsolete"] != DBNull.Value ? (drProduct["IsObsolete"] as bool?).Value : false;
         // A matching SelectedConsignor or SelectedConsignorPolicy is picked only if the Available
         // lists were assigned before Init runs.
         this.ConsignorID = drProduct["ConsignorID"] as long?;
         this.ConsignorPolicyID = drProduct["ConsignorPolicyID"] as long?;

         this.FolderID = drProduct["FolderID"] as long?;
         this.AdTemplateID = drProduct["AdTemplateID"] as long?;
         this.CISNameValueGroupID = drProduct["CISNameValueGroupID"] as long?;
         this.CFNamesAndValues = drProduct["CFNamesAndValues"] as string;
         
         // Rebuilds the dictionary from the loaded text, replacing whatever the indexer held
         // before.
         this.mapOfCustomFieldValuesByName = ViewModel.BLManager.CreateMapOfCustomFieldValuesByName(this.CFNamesAndValues);

         // Tells listeners that the indexer values may have changed after the dictionary was
         // replaced.
         this.OnPropertyChanged("this");

         this.StorageLocationBin = drProduct["StorageLocationBin"] as string;

         // Takes these snapshots after all fields are loaded. IsDirty is cleared last because
         // every setter above set it to true.
         oldProductID = this.ProductID;
         originalSKU = this.SKU;
         originalOpeningQty = this.OpeningQty;
         IsDirty = false;
      }

      /// <summary>
      /// Returns null when the dictionary is null or empty. Otherwise it writes one name=value line
      /// for each entry whose value is not blank, in dictionary enumeration order. If every value
      /// is blank, the result is an empty string rather than null.
      /// </summary>
      internal string GetCustomFieldNamesAndValuesAsString()
      {
         if (mapOfCustomFieldValuesByName == null || mapOfCustomFieldValuesByName.Count == 0)
         {
            return null;
         }

         string item = string.Empty;

         foreach (string cfName in mapOfCustomFieldValuesByName.Keys)
         {
            if (mapOfCustomFieldValuesByName.ContainsKey(cfName))
            {
               if (!string.IsNullOrWhiteSpace(mapOfCustomFieldValuesByName[cfName]))
               {
                  item += cfName + "=" + mapOfCustomFieldValuesByName[cfName] + Environment.NewLine;
               }
            }
         }

         // Trims the newline characters left at the ends. For example, Color=Red, Size blank and
         // Wt=2 produce Color=Red, a newline, then Wt=2.
         return item.Trim(Environment.NewLine.ToCharArray());
      }

      #endregion
   }
}
