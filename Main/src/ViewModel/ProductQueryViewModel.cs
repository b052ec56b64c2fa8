/*
 * Defines the fields a product query can filter on, drawn from the Products, ProductsDescription
 * and Inventory tables, each with a column name, a display title and a data type. The constructor
 * builds the 32-field list, sorts it by title using the class itself as the comparer, and
 * preselects the first entry.
 */
using System;
using System.Collections.Generic;

using Main.View;
using Main.DataObject;
using Main.Helper;
using Common;

namespace Main.ViewModel
{
    /// <summary>
    /// The IComparer implementation is what BuildQueryFields passes to List.Sort.
    /// </summary>
    public class ProductQueryViewModel : QueryViewModel, IComparer<QueryFieldDO>
    {
        public ProductQueryViewModel(BaseViewModel owner) : base(owner) 
        {
			this.AvailableQueryFields = this.BuildQueryFields();
            // Index 0 is taken after sorting, so the default is the first title in sort order, 'Ad
            // Template ID'; the list is built from fixed entries and is never empty.
            this.SelectedQueryField = this.AvailableQueryFields[0];
        }

        private List<QueryFieldDO> BuildQueryFields()
        {
            List<QueryFieldDO> queryFields = new List<QueryFieldDO>();
            // Maps each measurement system name to itself and is the only dictionary handed to a
            // QueryFieldDO here, on the MeasurementSystem field; Add throws on a repeated key, so
            // any new entries need distinct names.
            Dictionary<object, object> msItems = new Dictionary<object, object>(); 
            
            msItems.Add(MeasurementSystemCodeType.English.ToString(), MeasurementSystemCodeType.English.ToString());
            msItems.Add(MeasurementSystemCodeType.Metric.ToString(), MeasurementSystemCodeType.Metric.ToString());

			           // The second argument is the column name and the third is the display title
			           // that the sort orders by; the two differ for entries such as 'OpeningQty',
			           // shown as 'Opening Quantity'.
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "AdTemplateID", "Ad Template ID", DataTypeEnum.Number));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "Brand", "Brand", DataTypeEnum.String));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "ConditionDescription", "Condition Description", DataTypeEnum.String));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "ConsignorID", "Consignor ID", DataTypeEnum.Number));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "ConsignorPolicyID", "Consignor Policy ID", DataTypeEnum.Number));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "EAN", "EAN", DataTypeEnum.String));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "FolderID", "Folder ID", DataTypeEnum.Number));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "ISBN", "ISBN", DataTypeEnum.String));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "ISBN-13", "ISBN-13", DataTypeEnum.String));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "IsObsolete", "Is Obsolete?", DataTypeEnum.Bool));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "LotSize", "LotSize", DataTypeEnum.Number));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "MeasurementSystem", "Measurement System", DataTypeEnum.String, msItems));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "MPN", "MPN", DataTypeEnum.String));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "OpeningQty", "Opening Quantity", DataTypeEnum.Number));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "ProductID", "Product ID", DataTypeEnum.Number));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "SKU", "SKU", DataTypeEnum.String));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "StorageLocationBin", "Storage Location Bin", DataTypeEnum.String));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "SubTitle", "SubTitle", DataTypeEnum.String));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "Title", "Title", DataTypeEnum.String));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "TrackInventory", "Track Inventory", DataTypeEnum.Bool));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Products, "UPC", "UPC", DataTypeEnum.String));

			           // Description is tagged with its own ProductsDescription table rather than
			           // Products.
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.ProductsDescription, "Description", "Description", DataTypeEnum.String));

			           // The Inventory fields are all numeric and are mixed in with the product
			           // fields once sorted; for example, 'Quantity In' lands after 'Product ID'.
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Inventory, "QtyInwards", "Quantity In", DataTypeEnum.Number));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Inventory, "QtySold", "Quantity Sold", DataTypeEnum.Number));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Inventory, "QtySoldAndShipped", "Quantity Sold & Shipped", DataTypeEnum.Number));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Inventory, "QtyShippedReturned", "Quantity Shipped Returned", DataTypeEnum.Number));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Inventory, "QtyInStock", "Quantity in Stock", DataTypeEnum.Number));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Inventory, "QtyScheduled", "Quantity Scheduled", DataTypeEnum.Number));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Inventory, "QtyActive", "Quantity Active", DataTypeEnum.Number));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Inventory, "QtyToShip", "Quantity to Ship", DataTypeEnum.Number));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Inventory, "QtyAvailableToList", "Quantity Available to List", DataTypeEnum.Number));
			           queryFields.Add(new QueryFieldDO(DatabaseManager.TableNamesEnum.Inventory, "NumListings", "Number of Listings", DataTypeEnum.Number));
			
			// Sorts in place with Compare below; List.Sort is not stable, but no two titles here
			// are equal, so the resulting order is fixed.
			queryFields.Sort(this);

			return queryFields;
        }

        /// <summary>
        /// Orders by Title using string.CompareTo, a culture-sensitive comparison; 'ISBN' sorts
        /// before 'ISBN-13' because it is a prefix of it.
        /// </summary>
        public int Compare(QueryFieldDO x, QueryFieldDO y)
        {
            return x.Title.CompareTo(y.Title);
        }
    }
}
