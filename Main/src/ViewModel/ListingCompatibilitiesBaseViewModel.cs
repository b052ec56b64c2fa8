/*
 * Keeps the vehicle fitments of one marketplace listing in two DataTables, one for fitments in use
 * and one for fitments the user removed, and turns them into the compatibility list of an ItemType
 * for the eBay API. SetSiteAndCategory must run first: it loads the search names that define the
 * table columns, and every name lookup here reads them. Initialize then parses the listing's
 * stored fitments into rows. The remove and restore methods move rows between the two tables, and
 * MergeCompatibilities adds new rows. UpdateItem sends additions and note changes, plus delete
 * entries for stored fitments that are no longer in use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Main.Helper;
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Exception = System.Exception;

namespace Main.ViewModel
{
    /// <summary>
    /// Subclasses supply the list of makes and may reorder or replace the property columns; the
    /// rest of the fitment handling is shared here.
    /// </summary>
    public abstract class ListingCompatibilitiesBaseViewModel : BaseViewModel
    {
        /// <summary>
        /// These are column and field names, used as keys into the search-name table, the display
        /// tables and the database rows.
        /// </summary>
        public static string Notes = "Notes";
        public static string PropertyValue = "PropertyValue";
        public static string DisplayName = "DisplayName";
        public static string Name = "Name";
        public static string DisplaySequence = "DisplaySequence";

        /// <summary>
        /// The in-use table has editable Notes; the removed table is a clone with every column
        /// read-only.
        /// </summary>
        private DataView _compatibilitiesInUseDataView;
        protected DataTable _compatibilitiesInUse;
        private DataView _compatibilitiesRemovedDataView;
        protected DataTable _compatibilitiesRemoved;

        protected ListingModesEnum _listingMode;

        protected DataRow _drListing;

        protected eBayAPIManager.ebaySvc.SiteCodeType _siteCode;
        protected string _categoryID;

        /// <summary>
        /// This is null when the site and category support no fitments, and a non-null value is
        /// required before any fitments are loaded.
        /// </summary>
        protected string CompatibleVehicleType;

        /// <summary>
        /// Each row has a Name, a DisplayName and a DisplaySequence; the display tables get one
        /// column per row, and all name lookups scan these rows.
        /// </summary>
        protected DataTable _dtSearchNames;

        /// <summary>
        /// This holds the stored fitments as loaded by Initialize; UpdateItem removes rows still in
        /// use, so the rows left over are the ones to delete.
        /// </summary>
        protected DataTable _dtListingCompatibilities;

        /// <summary>
        /// This is the vehicle type as it was at load time, so UpdateItem can tell whether a later
        /// category change switched the type.
        /// </summary>
        private string _compatibleVehicleTypePerListing;

        /// <summary>
        /// This is rebuilt on every display refresh from the stored rows and keyed by
        /// CompatibilityID, so UpdateItem can match grid rows with their stored originals.
        /// </summary>
        private Dictionary<Int64, DataRow> _mapOfExistingCompatibilitiesByID = null;

        /// <summary>
        /// This is called at the end of a successful SetSiteAndCategory, once the search names and
        /// tables are in place.
        /// </summary>
        protected abstract void PopulateMakes();

        /// <summary>
        /// Each read wraps the current table in a new view, so bindings pick up rows added since
        /// the last read; the value is null until a vehicle type has been found.
        /// </summary>
        public System.Data.DataView CompatibilitiesInUse
        {
            get
            {
                return _compatibilitiesInUse != null ? _compatibilitiesInUse.AsDataView() : null;
            }
            // Callers assign null only to raise the change notifications for the grid and its tab
            // header.
            protected set
            {
                _compatibilitiesInUseDataView = value;
                OnPropertyChanged("CompatibilitiesInUse");
                OnPropertyChanged("CompatibilitiesInUseTabItemHeader");
            }
        }

        public System.Data.DataView CompatibilitiesRemoved
        {
            get
            {
                return _compatibilitiesRemoved != null ? _compatibilitiesRemoved.AsDataView() : null;
            }
            protected set
            {
                _compatibilitiesRemovedDataView = value;
                OnPropertyChanged("CompatibilitiesRemoved");
                OnPropertyChanged("CompatibilitiesRemovedTabItemHeader");
            }
        }

        /// <summary>
        /// The count is read live from the table, so the header tracks every add and remove once
        /// its notification has been raised.
        /// </summary>
        public string CompatibilitiesInUseTabItemHeader
        {
            get
            {
                if (_compatibilitiesInUse != null)
                    return "Compatibilities In Use (" + _compatibilitiesInUse.Rows.Count + ")";
                else
                    return "Compatibilities In Use (0)";
            }
        }

        public string CompatibilitiesRemovedTabItemHeader
        {
            get
            {
                if (_compatibilitiesRemoved != null)
                    return "Compatibilities Removed (" + _compatibilitiesRemoved.Rows.Count + ")";
                else
                    return "Compatibilities Removed (0)";
            }

        }


        internal ListingCompatibilitiesBaseViewModel(BaseViewModel owner) : base(owner)
        {
        }

        /// <summary>
        /// The mode and the row are stored even when the row is null; in that case nothing is
        /// loaded and the tables stay as they were.
        /// </summary>
        public void Initialize(ListingModesEnum listingMode, DataRow drListing)
        {
            _listingMode = listingMode;
            _drListing = drListing;

            if (drListing == null)
                return;

            // Enum.Parse throws if the Site column holds a name that is not in SiteCodeType.
            SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), drListing["Site"] as string);
            string categoryID = drListing["PrimaryCategoryID"] as string;
            SetSiteAndCategory(siteCode, categoryID);

            // This must be recorded after SetSiteAndCategory, which fills CompatibleVehicleType.
            _compatibleVehicleTypePerListing = CompatibleVehicleType;

            // If the category supports no fitments, SetSiteAndCategory has already cleared the
            // tables and set the message, so there is nothing to load.
            if (string.IsNullOrWhiteSpace(CompatibleVehicleType))
                return;

            _dtListingCompatibilities = DbManager.GetListingCompatibilitiesByListingID((Int64)drListing["ListingID"], null, null);

            PopulateCompatibilitiesForDisplay(_dtListingCompatibilities, _compatibilitiesInUse);
        }

        /// <summary>
        /// The vehicle type comes from the site and category; the search names for that type then
        /// fix the column set of both tables, which are recreated empty on every call.
        /// </summary>
        public void SetSiteAndCategory(SiteCodeType siteCode, string categoryID)
        {
            _siteCode = siteCode;
            _categoryID = categoryID;

            CompatibleVehicleType = DbManager.GetCompatibleVehicleType(siteCode, categoryID);

            // A null type drops both tables, so the properties read as null and the headers show
            // zero; only the in-use notifications are raised here.
            if (CompatibleVehicleType == null)
            {
                _compatibilitiesInUse = null;
                _compatibilitiesRemoved = null;

                OnPropertyChanged("CompatibilitiesInUse");
                OnPropertyChanged("CompatibilitiesInUseTabItemHeader");
                
                Message = new InfoMessageType("The selected category does not support Fitments");
                return;
            }

            // This must be loaded before GetCompatibilityDataTableStructure, whose columns come
            // from these rows.
            _dtSearchNames = DbManager.GetCompatibilitySearchNames(siteCode, CompatibleVehicleType, null, null);

            DataTable[] compatibilityStructure = GetCompatibilityDataTableStructure();
            _compatibilitiesInUse = compatibilityStructure[0];
            _compatibilitiesRemoved = compatibilityStructure[1];

            OnPropertyChanged("CompatibilitiesInUse");
            OnPropertyChanged("CompatibilitiesInUseTabItemHeader");
            // This runs last, so a subclass can rely on the search names and empty tables being
            // ready.
            PopulateMakes();
        }

        /// <summary>
        /// This returns a pair: element 0 is the in-use layout and element 1 is its read-only clone
        /// for removed rows.
        /// </summary>
        private DataTable[] GetCompatibilityDataTableStructure()
        {
            DataTable dtCompatibilitiesInUse = CreateCompatibilitiesDataTable();

            // The ID column goes last, after the property columns and Notes; its column mapping is
            // set to Hidden.
            DataColumn colCompatibilityID = new DataColumn(CompatibilityDisplayNamesEnum.CompatibilityID.ToString());
            colCompatibilityID.ColumnMapping = MappingType.Hidden;
            colCompatibilityID.DataType = typeof(Int64);
            dtCompatibilitiesInUse.Columns.Add(colCompatibilityID);

            // The clone is taken after the ID column is added, so both tables share the same
            // columns and ImportRow can move rows between them.
            DataTable dtCompatibilitiesRemoved = dtCompatibilitiesInUse.Clone();
            foreach (DataColumn dc in dtCompatibilitiesRemoved.Columns)
                dc.ReadOnly = true;

            return new DataTable[] { dtCompatibilitiesInUse, dtCompatibilitiesRemoved };

        }

        /// <summary>
        /// This rebuilds the given table from stored rows whose CompatibilityNamesAndValues look
        /// like "Make=Ford||Model=Focus"; on a null source it returns before clearing anything or
        /// touching the ID map.
        /// </summary>
        private void PopulateCompatibilitiesForDisplay(DataTable dtCompatibilitiesInUsePerDb, DataTable CompatibilitiesInUse)
        {
            if (dtCompatibilitiesInUsePerDb == null)
                return;

            // The map is replaced rather than extended, and Add throws if the source holds the
            // same CompatibilityID twice.
            _mapOfExistingCompatibilitiesByID = new Dictionary<long, DataRow>();

            CompatibilitiesInUse.Rows.Clear();
            foreach (DataRow drCompatibility in dtCompatibilitiesInUsePerDb.Rows)
            {
                Int64 compatibilityID = (Int64)drCompatibility["CompatibilityID"];
                string compatibilityNamesAndValues = drCompatibility["CompatibilityNamesAndValues"] as string;

                string compatibilityNotes = drCompatibility["CompatibilityNotes"] as string;

                _mapOfExistingCompatibilitiesByID.Add(compatibilityID, drCompatibility);

                // The example splits into "Make=Ford" and "Model=Focus"; each piece is split again
                // on "=", giving the name "Make" and the value "Ford".
                string[] compatibilitiesToSplit = compatibilityNamesAndValues.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);

                DataRow dr = CompatibilitiesInUse.NewRow();

                foreach (string t in compatibilitiesToSplit)
                {
                    string[] tToSplit = t.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                    string displayName = GetPropertyDisplayNameForName(tToSplit[0]);
                    // Names with no matching search name are dropped, so properties outside the
                    // current vehicle type never reach a column.
                    if (string.IsNullOrEmpty(displayName))
                        continue;

                    dr[displayName] = tToSplit[1];
                }

                dr[Notes] = compatibilityNotes;
                dr[CompatibilityDisplayNamesEnum.CompatibilityID.ToString()] = compatibilityID;
                CompatibilitiesInUse.Rows.Add(dr);

            }

            OnPropertyChanged("CompatibilitiesInUse");
            OnPropertyChanged("CompatibilitiesRemoved");
            OnPropertyChanged("CompatibilitiesInUseTabItemHeader");
            OnPropertyChanged("CompatibilitiesRemovedTabItemHeader");

        }

        /// <summary>
        /// This assumes the in-use table exists, that is, a vehicle type was found.
        /// </summary>
        internal void ClearAllCompatibilities()
        {
            _compatibilitiesInUse.Rows.Clear();
            CompatibilitiesInUse = null;
            OnPropertyChanged("CompatibilitiesInUse");
            OnPropertyChanged("CompatibilitiesInUseTabItemHeader");
        }

        /// <summary>
        /// Each row is copied into the removed table before it leaves the in-use table, so its
        /// values and its CompatibilityID move with it; the rows must belong to the in-use table.
        /// </summary>
        internal void RemoveSelectedCompatibilities(MyObservableCollection<DataRowView> compatibilitiesToRemove)
        {
            foreach (DataRowView drv in compatibilitiesToRemove)
            {
                _compatibilitiesRemoved.ImportRow(drv.Row);
                _compatibilitiesInUse.Rows.Remove(drv.Row);
            }

            CompatibilitiesInUse = null;
            CompatibilitiesRemoved = null;

            OnPropertyChanged("CompatibilitiesInUse");
            OnPropertyChanged("CompatibilitiesRemoved");
            OnPropertyChanged("CompatibilitiesInUseTabItemHeader");
            OnPropertyChanged("CompatibilitiesRemovedTabItemHeader");
        }

        /// <summary>
        /// This mirrors RemoveSelectedCompatibilities in the other direction; the restored copy
        /// gets the in-use table's column settings, so its Notes are editable again.
        /// </summary>
        internal void MoveBackToCompatibilitiesInUse(MyObservableCollection<DataRowView> compatibilitiesToMoveBack)
        {
            foreach (DataRowView drv in compatibilitiesToMoveBack)
            {
                _compatibilitiesInUse.ImportRow(drv.Row);
                _compatibilitiesRemoved.Rows.Remove(drv.Row);
            }

            CompatibilitiesInUse = null;
            CompatibilitiesRemoved = null;

            OnPropertyChanged("CompatibilitiesInUse");
            OnPropertyChanged("CompatibilitiesRemoved");
            OnPropertyChanged("CompatibilitiesInUseTabItemHeader");
            OnPropertyChanged("CompatibilitiesRemovedTabItemHeader");
        }

        /// <summary>
        /// This writes add entries for new fitments and for fitments whose notes changed, then puts
        /// delete entries for stored fitments no longer in use in front of them.
        /// </summary>
        internal void UpdateItem(ItemType item, ListingModesEnum listingMode)
        {

            // Without search names no fitments were loaded, so there is nothing to send.
            if (_dtSearchNames == null)
                return;

            // This is a fresh empty table with the in-use layout, used only as scratch space for
            // building the delete entries.
            DataTable[] compatibilityStructure = GetCompatibilityDataTableStructure();
            
            // An empty grid means every stored fitment is sent as a delete and nothing is added.
            if (_compatibilitiesInUse == null || _compatibilitiesInUse.Rows.Count == 0)
            {
                DeleteAllExistingCompatibilities(item, listingMode, compatibilityStructure[0]);
                return;
            }

            // This compares the type recorded by Initialize with the current one, which
            // SetSiteAndCategory may have replaced after a category switch.
            if (!string.IsNullOrWhiteSpace(_compatibleVehicleTypePerListing))
                if (!_compatibleVehicleTypePerListing.Equals(CompatibleVehicleType))
                    DeleteAllExistingCompatibilities(item, listingMode, compatibilityStructure[0]);


            if (item.ItemCompatibilityList == null)
                item.ItemCompatibilityList = new ItemCompatibilityListType();

            MyObservableCollection<ItemCompatibilityType> compatibilities = new MyObservableCollection<ItemCompatibilityType>();
            foreach (DataRow dr in _compatibilitiesInUse.Rows)
            {
                Int64 compatibilityID = (Int64)dr[CompatibilityDisplayNamesEnum.CompatibilityID.ToString()];

                // Rows added by MergeCompatibilities carry ID 0, so they normally miss this check
                // and are always sent.
                if (_mapOfExistingCompatibilitiesByID != null && _mapOfExistingCompatibilitiesByID.ContainsKey(compatibilityID))
                {
                    DataRow row = _mapOfExistingCompatibilitiesByID[compatibilityID];
                    string notes1 = row["CompatibilityNotes"] as string;
                    string notes2 = dr[Notes] as string;

                    // Taking the row out here keeps it out of the final delete list, because that
                    // list is built from whatever stored rows remain.
                    _dtListingCompatibilities.Rows.Remove(row);
                    _mapOfExistingCompatibilitiesByID.Remove(compatibilityID);

                    // An unchanged stored fitment is not sent. For example, "Front only" stored
                    // and "Front only" in the grid is skipped, but "Rear" is sent, and so is a
                    // note added to or cleared from a row that was blank before; the comparison is
                    // case-sensitive.
                    if (string.IsNullOrWhiteSpace(notes1) && string.IsNullOrWhiteSpace(notes2))
                        continue;

                    if (! (string.IsNullOrWhiteSpace(notes1) || string.IsNullOrWhiteSpace(notes2)))
                        if (notes1.Equals(notes2))
                            continue;
                }


                ItemCompatibilityType compatibility = new ItemCompatibilityType();
                MyObservableCollection<NameValueListType> compPropertyList = new MyObservableCollection<NameValueListType>();


                foreach (DataColumn column in _compatibilitiesInUse.Columns)
                {
                    // Notes is sent as CompatibilityNotes, not as a name/value pair, and the ID
                    // column is local only.
                    if (column.ColumnName.Equals(Notes))
                    {
                        compatibility.CompatibilityNotes = dr[column.ColumnName] as string;
                        continue;
                    }

                    if (column.ColumnName.Equals(CompatibilityDisplayNamesEnum.CompatibilityID.ToString()))
                        continue;

                    // Display names map back to API names ignoring case; blank values are left
                    // out, so a row with no Model sends no Model pair.
                    string actualPropertyName = GetPropertyNameForDisplayName(column.ColumnName);
                    string propertyValue = dr[column.ColumnName] as string;
                    if (string.IsNullOrWhiteSpace(actualPropertyName) || string.IsNullOrWhiteSpace(propertyValue))
                        continue;

                    NameValueListType actualProperty = new NameValueListType();
                    actualProperty.Name = actualPropertyName;
                    actualProperty.Value = new string[] { propertyValue };

                    compPropertyList.Add(actualProperty);
                }

                compatibility.NameValueList = compPropertyList.ToArray();
                compatibilities.Add(compatibility);
            }

            // This replaces any list already on the item, so the last call sets the full set of
            // additions before the deletes are added.
            item.ItemCompatibilityList.Compatibility = compatibilities.ToArray();

            DeleteAllExistingCompatibilities(item, listingMode, compatibilityStructure[0]);

        }

        /// <summary>
        /// This refills the given table from the stored rows still in _dtListingCompatibilities and
        /// turns each one into a delete entry; whatever list the item already holds is appended
        /// after the deletes.
        /// </summary>
        private void DeleteAllExistingCompatibilities(ItemType item, ListingModesEnum listingMode, DataTable dtCompatibilitiesInUse)
        {
            // This also rebuilds the ID map and raises the display notifications, though the rows
            // go into the scratch table passed in, not the bound one.
            PopulateCompatibilitiesForDisplay(_dtListingCompatibilities, dtCompatibilitiesInUse);

            if (item.ItemCompatibilityList == null)
                item.ItemCompatibilityList = new ItemCompatibilityListType();

            MyObservableCollection<ItemCompatibilityType> compatibilities = new MyObservableCollection<ItemCompatibilityType>();

            foreach (DataRow dr in dtCompatibilitiesInUse.Rows)
            {
                ItemCompatibilityType compatibility = new ItemCompatibilityType();
                MyObservableCollection<NameValueListType> compPropertyList = new MyObservableCollection<NameValueListType>();

                foreach (DataColumn column in dtCompatibilitiesInUse.Columns)
                {
                    if (column.ColumnName.Equals(Notes))
                    {
                        compatibility.CompatibilityNotes = dr[column.ColumnName] as string;
                        continue;
                    }

                    if (column.ColumnName.Equals(CompatibilityDisplayNamesEnum.CompatibilityID.ToString()))
                        continue;

                    string actualPropertyName = GetPropertyNameForDisplayName(column.ColumnName);
                    string propertyValue = dr[column.ColumnName] as string;
                    if (string.IsNullOrWhiteSpace(actualPropertyName) || string.IsNullOrWhiteSpace(propertyValue))
                        continue;

                    NameValueListType actualProperty = new NameValueListType();
                    actualProperty.Name = actualPropertyName;
                    actualProperty.Value = new string[] { propertyValue };

                    compPropertyList.Add(actualProperty);
                }

                compatibility.NameValueList = compPropertyList.ToArray();
                // In the generated API types the Delete value is only serialized when
                // DeleteSpecified is true, so both must be set.
                compatibility.Delete = true;
                compatibility.DeleteSpecified = true;


                compatibilities.Add(compatibility);

            }

            // Existing entries, such as the additions UpdateItem just wrote, are kept and placed
            // after the deletes.
            if (item.ItemCompatibilityList.Compatibility != null && item.ItemCompatibilityList.Compatibility.Length > 0)
            {
                foreach (var q in item.ItemCompatibilityList.Compatibility)
                {
                    var comp = q;
                    compatibilities.Add(comp);
                }
            }

            item.ItemCompatibilityList.Compatibility = compatibilities.ToArray();
        }

        /// <summary>
        /// This matches DisplayName ignoring culture and case and returns the row's Name, or an
        /// empty string if none matches; the first match wins.
        /// </summary>
        protected string GetPropertyNameForDisplayName(string inDisplayName)
        {
            string propertyToLookout = string.Empty;

            foreach (DataRow dr in _dtSearchNames.Rows)
            {
                string displayName = dr[DisplayName] as string;
                if (displayName.Equals(inDisplayName.ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    propertyToLookout = dr[Name] as string;
                    break;
                }
            }
            return propertyToLookout;
        }

        /// <summary>
        /// This is the reverse lookup; unlike GetPropertyNameForDisplayName, the comparison here is
        /// exact and case-sensitive.
        /// </summary>
        protected string GetPropertyDisplayNameForName(string inName)
        {
            string propertyToLookout = string.Empty;

            foreach (DataRow dr in _dtSearchNames.Rows)
            {
                string name = dr[Name] as string;
                if (!name.Equals(inName))
                    continue;

                propertyToLookout = dr[DisplayName] as string;
                break;
            }
            return propertyToLookout;
        }


        /// <summary>
        /// This maps a column's display name to the database column that holds its value. For
        /// example, a DisplaySequence of 3 gives "PropertyValue3"; an unknown name or a sequence of
        /// 0 gives an empty string.
        /// </summary>
        protected string GetPropertyNameAsUsedInDb(string compatibilityDisplayName)
        {
            int displaySequence = 0;
            foreach (DataRow dr in _dtSearchNames.Rows)
            {
                // get the display sequence
                string displayName = dr[DisplayName] as string;
                if (displayName.Equals(compatibilityDisplayName.ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    displaySequence = (Int32)dr[DisplaySequence];
                    break;
                }

            }

            if (displaySequence > 0)
                return PropertyValue + displaySequence;
            else
                return string.Empty;
        }


        /// <summary>
        /// There is one column per search-name row, in the row order, named and captioned by
        /// DisplayName; Columns.Add throws if two rows share a display name.
        /// </summary>
        protected virtual DataTable CreateCompatibilitiesDataTable()
        {
            DataTable dt = new DataTable();

            foreach (DataRow dr in _dtSearchNames.Rows)
            {
                DataColumn col = new DataColumn();
                col.ColumnName = dr[DisplayName] as string;
                col.Caption = dr[DisplayName] as string;
                // Property values are fixed per fitment; only Notes, added below, can be edited in
                // the grid.
                col.ReadOnly = true;
                dt.Columns.Add(col);
            }

            // Reordering happens before Notes and the ID column are added, so overrides see only
            // the property columns and Notes stays after them.
            ReOrderColumns(dt);

            DataColumn colNotes = new DataColumn();
            colNotes.ColumnName = Notes;
            colNotes.Caption = Notes;
            dt.Columns.Add(colNotes);

            return dt;

        }


        /// <summary>
        /// This is a hook for subclasses to change the order of the property columns; the base
        /// order is the order of the search-name rows.
        /// </summary>
        protected virtual void ReOrderColumns(DataTable dtCompatibilities)
        {
        }


        /// <summary>
        /// New fitments are added from dtCompatibilities, whose values sit in PropertyValueN
        /// columns, with duplicates skipped. The key joins a row's property values with "||", e.g.
        /// "Ford||Focus||2010||", leaving out Notes and the ID.
        /// </summary>
        protected virtual void MergeCompatibilities(DataTable dtCompatibilities)
        {
            HashSet<string> hashOfExistingRows = new HashSet<string>();

            // Keys from both the in-use and removed tables are collected, so a merge never brings
            // back a fitment the user removed.
            foreach (DataRow dr in _compatibilitiesInUse.Rows)
            {
                StringBuilder sb = new StringBuilder();

                foreach (DataColumn dc in _compatibilitiesInUse.Columns)
                {
                    if (dc.ColumnName.Equals(Notes) || dc.ColumnName.Equals(CompatibilityDisplayNamesEnum.CompatibilityID.ToString()))
                        continue;

                    sb.Append(dr[dc.ColumnName] as string);
                    sb.Append("||");
                }

                hashOfExistingRows.Add(sb.ToString());
            }

            foreach (DataRow dr in _compatibilitiesRemoved.Rows)
            {
                StringBuilder sb = new StringBuilder();

                foreach (DataColumn dc in _compatibilitiesRemoved.Columns)
                {
                    if (dc.ColumnName.Equals(Notes) || dc.ColumnName.Equals(CompatibilityDisplayNamesEnum.CompatibilityID.ToString()))
                        continue;

                    sb.Append(dr[dc.ColumnName] as string);
                    sb.Append("||");
                }
                hashOfExistingRows.Add(sb.ToString());
            }


            // Incoming keys follow the in-use column order but read the DisplaySequence-based
            // database columns, so they line up with the keys built above.
            foreach (DataRow dr in dtCompatibilities.Rows)
            {
                StringBuilder sb = new StringBuilder();

                foreach (DataColumn dc in _compatibilitiesInUse.Columns)
                {
                    if (dc.ColumnName.Equals(Notes) || dc.ColumnName.Equals(CompatibilityDisplayNamesEnum.CompatibilityID.ToString()))
                        continue;

                    sb.Append(dr[GetPropertyNameAsUsedInDb(dc.ColumnName)] as string);
                    sb.Append("||");

                }

                // Adding the key right away also drops repeats within the incoming table itself.
                if (hashOfExistingRows.Contains(sb.ToString()))
                    continue;
                else
                {
                    hashOfExistingRows.Add(sb.ToString());

                    // Add new Row
                    DataRow drCompatibility = _compatibilitiesInUse.NewRow();

                    foreach (DataColumn dc in _compatibilitiesInUse.Columns)
                    {
                        // The ID 0 marks the row as new, so UpdateItem sends it as an addition;
                        // Notes start empty.
                        if (dc.ColumnName.Equals(CompatibilityDisplayNamesEnum.CompatibilityID.ToString()))
                            drCompatibility[dc.ColumnName] = 0;
                        else if (dc.ColumnName.Equals(Notes))
                            drCompatibility[dc.ColumnName] = string.Empty;
                        else
                            drCompatibility[dc.ColumnName] = dr[GetPropertyNameAsUsedInDb(dc.ColumnName)];
                    }
                    drCompatibility.EndEdit();

                    _compatibilitiesInUse.Rows.Add(drCompatibility);

                }


            }

            // Only the in-use notifications are raised, since the removed table is unchanged.
            CompatibilitiesInUse = null;
            OnPropertyChanged("CompatibilitiesInUse");
            OnPropertyChanged("CompatibilitiesInUseTabItemHeader");
        }


        /// <summary>
        /// This returns the site passed to SetSiteAndCategory, directly or through Initialize.
        /// </summary>
        public eBayAPIManager.ebaySvc.SiteCodeType GetSite()
        {
            return _siteCode;
        }

        public string GetCategoryID()
        {
            return _categoryID;
        }

    }
}
