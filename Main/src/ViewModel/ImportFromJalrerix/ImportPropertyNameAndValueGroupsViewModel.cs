using System;
using System.Data.Common;
using System.Data;
using Main.DatabaseManager;
using Main.DataObject;

namespace Main.ViewModel.ImportFromJalrerix
{
    /// <summary>
    /// Imports item-specific names and values from CISPresets, then the custom field definitions
    /// from FieldNameLookup. Unlike the other importers, ImportNewOnly is not consulted here.
    /// </summary>
    public class ImportPropertyNameAndValueGroupsViewModel : BTImporterViewModel
    {
        public ImportPropertyNameAndValueGroupsViewModel(BaseViewModel owner, bool importNewOnly)
            : base(owner, importNewOnly) //calls base class constructor
        {
            //Set the import title
            StatusObj.ImportTitle = "Import Property names and values";
        }

        //Main import method
        public void Import(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            StatusObj.StartTime = DateTime.Now;

            //Get all the BT CISPresets rows
            string sqlQuery = "SELECT * FROM CISPresets WHERE CISPresetID > 1"; //skip the first default record
            // CISPresetID 1 is excluded as the default preset.
            DataTable btCISPresets = btDbManager.ExecuteSelectSQL(sqlQuery, null, dbConnection, dbTransaction, true);

            //Get all the BT FieldNameLookup records that are custom, except for Buyers
            sqlQuery = "SELECT * FROM FieldNameLookup WHERE IsCustom = 'true' AND TableName != 'Buyers'";
            DataTable btFieldNameLookups = btDbManager.ExecuteSelectSQL(sqlQuery, null, dbConnection, dbTransaction, true);

            // The total covers both passes, so progress counts from both loops add up against it.
            StatusObj.NbrToImport = btCISPresets.Rows.Count + btFieldNameLookups.Rows.Count;

            //Import the CISPresets
            foreach (DataRow drBTCISPreset in btCISPresets.Rows)
            {
                ImportCISPresets(drBTCISPreset);
            }

            //finally, import the custom fields
            foreach (DataRow drFieldNameLookup in btFieldNameLookups.Rows)
            {
                ImportCustomFields(drFieldNameLookup);
            }

            //Indicate the import has ended
            StatusObj.ImportEnded = true;
        }

        //Import CISPresets
        private void ImportCISPresets(DataRow drBTCISPreset)
        {
            //Parse the ItemSpecifics string and save any custom names and values
            string itemSpecifics = drBTCISPreset["ItemSpecifics"] as string;
            SaveCISNamesAndValues(itemSpecifics);

            // Counted as a success whatever SaveCIS does, because no result is returned.
            StatusObj.NbrImportedSuccessfully++;
        }

        // Parse the ItemSpecifics string and save any custom names and values
        //&Size=2XL\r\nManufacturer=Nike\r\nBrand=Upper Deck\r\n
        //Sometimes the ItemSpecifics imported from bT don't contain Name value pairs, just a list of names.
        //In those cases the values are suppose to want to be entered by the user
        //It's not clear these cases get handled correctly, but would not worry as the fixed values should be pretty rare
        private void SaveCISNamesAndValues(string itemSpecifics)
        {
            // A null or empty string saves nothing, but the preset is still counted as imported by
            // the caller.
            if (string.IsNullOrEmpty(itemSpecifics)) return;
            // The split is on each newline character rather than the whole sequence, so "\r\n"
            // yields an empty piece that RemoveEmptyEntries drops. For example,
            // "Size=2XL\r\nBrand=Nike\r\n" gives two pairs.
            char[] separators = Environment.NewLine.ToCharArray();
            string[] paramItemSpecifics = itemSpecifics.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            foreach (string paramPart in paramItemSpecifics)
            {
                // Only the text before the second '=' is kept. For example, "A=b=c" gives name "A"
                // and value "b".
                string[] paramNameValue = paramPart.Split(new Char[] { '=' });
                string paramName = paramNameValue[0].Trim();
                // A part with no '=' is saved as a name with an empty value.
                string paramValue = (paramNameValue.Length > 1) ? paramNameValue[1].Trim() : string.Empty; //Even existing product CIS fields with no value have the '=' at the end

                //CIS's
                //The custom field name must already exist in the FieldNameLookup table
                //if not, add it to the FieldNameLookup table
                //if the parameter doesn't already exist, add it to the PropertyNamesAndValues table
                DbManager.SaveCIS(paramName, paramValue);
            }
        }

        //Import custom fields from the lookup table
        private void ImportCustomFields(DataRow drFieldNameLookup)
        {
            //Get the NameValueGroupID for custom fields of this group type
            string sqlQuery = "SELECT * FROM " + DatabaseManager.TableNamesEnum.PropertyNameAndValueGroups +
                                " WHERE GroupType = @p1";
            // Maps the source table name, compared case-insensitively, to a group type. Any other
            // table is dropped without affecting any counter.
            DbParameter[] parameters = DbManager.GetDbParameters(1);
            string btTableName = drFieldNameLookup["TableName"] as string;
            string groupType = string.Empty;
            if (btTableName.ToLower().Equals("items")) groupType = PropertyNameAndValueGroups_GruupTypeEnum.Products.ToString();
            else if (btTableName.ToLower().Equals("listings")) groupType = PropertyNameAndValueGroups_GruupTypeEnum.Listings.ToString();
            else if (btTableName.ToLower().Equals("sales")) groupType = PropertyNameAndValueGroups_GruupTypeEnum.Sales.ToString();
            else if (btTableName.ToLower().Equals("suppliers")) groupType = PropertyNameAndValueGroups_GruupTypeEnum.Suppliers.ToString();
            else if (btTableName.ToLower().Equals("consignors")) groupType = PropertyNameAndValueGroups_GruupTypeEnum.Consignors.ToString();
            else return; //some obsolete groups we don't support custom fields for
            parameters[0].Value = groupType;
            DataTable cisGroups = DbManager.ExecuteSelectSQL(sqlQuery, parameters);
            // A failed lookup returns without counting, so this record adds to no counter.
            if (cisGroups == null) return;

            //Need a NameValueGroupID to add the custom field to - use the existing one if it exists, otherwise create a new one
            DataRow drCISGroup = null;
            long nameValueGroupID = 0;
            // The first custom field for a group type creates its "Custom Fields" group. Later
            // fields reuse it through the query.
            if (cisGroups.Rows.Count == 0)
            {
                //Add a new Name Value Group
                drCISGroup = cisGroups.NewRow();
                cisGroups.Rows.Add(drCISGroup);
                drCISGroup["GroupTitle"] = "Custom Fields";
                drCISGroup["GroupType"] = groupType;
                drCISGroup["BTCISPresetID"] = DBNull.Value;
                // The "NameValueGroupID" argument is passed so the new key can be read back from
                // the row after the save. If the save fails, this returns without counting.
                if (DbManager.SaveChanges(cisGroups, DatabaseManager.TableNamesEnum.PropertyNameAndValueGroups.ToString(), null, null, "NameValueGroupID")) nameValueGroupID = Convert.ToInt64(drCISGroup["NameValueGroupID"]);
                else return;
            }
            else
            {
                //Use the first one found
                drCISGroup = cisGroups.Rows[0];
                // If several groups share the type, only the first one is used.
                nameValueGroupID = Convert.ToInt64(drCISGroup["NameValueGroupID"]);
            }
            string customFieldName = drFieldNameLookup["FieldName"] as string;

            //Check to see if this item specific already exists in the custom custom group
            sqlQuery = "SELECT * FROM " + DatabaseManager.TableNamesEnum.PropertyNamesAndValues +
                                " WHERE NameValueGroupID = @p1 AND PropertyName = @p2";
            parameters = DbManager.GetDbParameters(2);
            parameters[0].Value = nameValueGroupID;
            parameters[1].Value = customFieldName;
            DataTable cisNameValues = DbManager.ExecuteSelectSQL(sqlQuery, parameters);
            // A query failure, returning null, is counted as skipped, not as an error. This check
            // also keeps the NewRow call below from seeing a null table.
            if ((cisNameValues == null) || (cisNameValues.Rows.Count > 0))
            {
                //Already exists - skip it
                StatusObj.NbrSkipped++;
                return;
            }

            //Create a new Name Value 
            DataRow drNameValues = cisNameValues.NewRow();
            cisNameValues.Rows.Add(drNameValues);
            drNameValues["NameValueGroupID"] = nameValueGroupID;
            drNameValues["PropertyName"] = customFieldName;
            drNameValues["PropertyValue"] = drFieldNameLookup["DefaultValue"] as string;
            drNameValues["Title"] = drFieldNameLookup["FieldTitleLong"] as string;
            // Every imported custom field is typed as String, whatever it was in the source.
            drNameValues["DataType"] = PropertyNamesAndValues_DataTypeEnum.String;

            //Save the changes
            if (DbManager.SaveChanges(cisNameValues, DatabaseManager.TableNamesEnum.PropertyNamesAndValues.ToString()))
                StatusObj.NbrImportedSuccessfully++;
            else StatusObj.NbrInError++;
        }
    }
}
