/*
 * Refreshes the stored category specifics (names and their allowed values) for one or more eBay
 * sites. The public entry walks the sites in order and stops at the first site that fails. For
 * each site it loads the stored name and value tables and picks the categories to refresh: every
 * category in use, or one chosen category. It merges each category's stored rows in, then sends
 * category IDs to the API in batches of 275. Each batch's response is applied to the two
 * DataTables by key, then saved, and the tables are emptied before the next batch. The handler's
 * fields carry the call's arguments into the per-site method, so the public method must set them
 * first.
 */
using System;
using System.Windows;
using System.Data;
using System.Linq;
using eBayAPIManager;
using ebaySvc = eBayAPIManager.ebaySvc;
using Common;
using Common.DataObject;
using Main.DatabaseManager;

namespace Main.UseCaseHandlers
{
    public class RefreshCategorySpecificsUseCaseHandler : BaseUseCaseHandler
    {
        /// <summary>
        /// These four fields are set by the public RefreshCategorySpecifics on each call and read
        /// by the per-site overload. In the code here, forceRefresh is only recorded as a
        /// performance input.
        /// </summary>
        private MyObservableCollection<ebaySvc.SiteCodeType> sites = null;
        private string categorySelected = null;
        private bool forceRefresh = false;
        private IProgressMessageHandler progressMessageHandler = null;

        /// <summary>
        /// Returns one response that merges the results of every site processed. A null or
        /// whitespace categorySelected means all categories in use on each site; otherwise only
        /// that category ID is refreshed. The loop stops after the first unsuccessful site: with
        /// sites US, UK and DE, a failure on UK means DE is never attempted.
        /// </summary>
        public UseCaseResponseType RefreshCategorySpecifics(MyObservableCollection<ebaySvc.SiteCodeType> sites, string categorySelected = null, bool forceRefresh = true, IProgressMessageHandler progressMessageHandler = null)
        {
            this.sites = sites;
            this.categorySelected = categorySelected;
            this.forceRefresh = forceRefresh;
            this.progressMessageHandler = progressMessageHandler;

            var response = new UseCaseResponseType();

            UseCaseResponseType responseTemp;
            foreach (var siteCode in sites)
            {
                responseTemp = this.RefreshCategorySpecifics(siteCode);
                response.MergeResponse(responseTemp);

                if(!responseTemp.IsSuccessful())
                {
                    break;
                }
            }

            return response;
        }

        /// <summary>
        /// The finally block saves this site's performance data even when an exception escapes.
        /// </summary>
        private UseCaseResponseType RefreshCategorySpecifics(ebaySvc.SiteCodeType siteCode)
        {
            var response = new UseCaseResponseType();
            response.PerformanceDataObject.EntityName = EntityNameEnum.CategorySpecifics;
            response.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            response.PerformanceDataObject.AddInput("CategoryId", this.categorySelected);
            response.PerformanceDataObject.AddInput("ForceRefresh", this.forceRefresh.ToString());

            try
            {
                // Before pulling new value, mark existing values to be purged later.
                MySqlResponseType saveToDbResponse;
                // The table read for category ID "-1" is the target into which each category's
                // stored rows are merged below. Its read response is merged into the response, but
                // processing continues whatever its outcome.
                var dtCategorySpecificsNames = DbManager.GetCategorySpecificsNames(out saveToDbResponse, siteCode, "-1");
                response.MergeResponse(saveToDbResponse);

                // IsDeleted exists only in memory. Rows still true after the API data is applied
                // are those the response did not mention, and SaveCategorySpecifics receives the
                // tables with this column.
                var columnIsDeleted = new DataColumn("IsDeleted");
                columnIsDeleted.DataType = typeof(bool);
                dtCategorySpecificsNames.Columns.Add(columnIsDeleted);
                foreach (DataRow row in dtCategorySpecificsNames.Rows)
                {
                    row[columnIsDeleted] = true;
                }
                // To facilitate Merge, define the primary key
                dtCategorySpecificsNames.PrimaryKey = new DataColumn[3] { dtCategorySpecificsNames.Columns["SiteID"], dtCategorySpecificsNames.Columns["CategoryID"], dtCategorySpecificsNames.Columns["Name"] };

                // Before pulling new value, mark existing values to be purged later.
                MySqlResponseType saveToDbResponse2;
                // The values table gets the same preparation, but it is also keyed on Value, so
                // each allowed value of a name is its own row.
                var dtCategorySpecificsValues = DbManager.GetCategorySpecificsValues(out saveToDbResponse2, siteCode, "-1");
                response.MergeResponse(saveToDbResponse2);

                columnIsDeleted = new DataColumn("IsDeleted");
                columnIsDeleted.DataType = typeof(bool);
                dtCategorySpecificsValues.Columns.Add(columnIsDeleted);
                foreach (DataRow row in dtCategorySpecificsValues.Rows)
                {
                    row[columnIsDeleted] = true;
                }
                // To facilitate Merge, define the primary key
                dtCategorySpecificsValues.PrimaryKey = new DataColumn[4] { dtCategorySpecificsValues.Columns["SiteID"], dtCategorySpecificsValues.Columns["CategoryID"], dtCategorySpecificsValues.Columns["Name"], dtCategorySpecificsValues.Columns["Value"] };

                DataTable dtCategoryDetails = null;
                // A whitespace-only selection also counts as no selection.
                if (String.IsNullOrWhiteSpace(this.categorySelected))
                {
                    if (this.progressMessageHandler != null)
                        this.progressMessageHandler.ShowProgressMessage(new InfoMessageType("Determining categories for which Category Specifics should be refreshed for site: " + siteCode.ToString()));
                    // Each row returned here contributes its CategoryID to the batches below.
                    dtCategoryDetails = DbManager.GetAllCategoriesInUse(siteCode);
                }
                else
                    dtCategoryDetails = DbManager.GetCategoryDetailsForSite(siteCode, this.categorySelected);

                var categories = new MyObservableCollection<String>();
                // This is the batch size for API requests. For example, 600 categories go out as
                // 275 and 275 inside the loop, then the remaining 50 after it.
                Int32 categoriesPerCall = 275;

                Boolean success = true;
                foreach (DataRow row in dtCategoryDetails.Rows)
                {
                    // This category's stored rows are merged into the working tables. Because the
                    // primary keys are set, Merge updates rows whose keys match instead of adding
                    // duplicates. The responses from these two reads are not merged into the
                    // response.
                    var dtCurrentCategory = DbManager.GetCategorySpecificsNames(out saveToDbResponse, siteCode, row["CategoryID"] as String);
                    if (dtCurrentCategory != null)
                        dtCategorySpecificsNames.Merge(dtCurrentCategory);

                    var dtCurrentCategory2 = DbManager.GetCategorySpecificsValues(out saveToDbResponse2, siteCode, row["CategoryID"] as String);
                    if (dtCurrentCategory2 != null)
                        dtCategorySpecificsValues.Merge(dtCurrentCategory2);

                    // Convert.ToString yields the ID even when the column is not a string, unlike
                    // the 'as String' reads above, which give null in that case.
                    categories.Add(Convert.ToString(row["CategoryID"]));
                    // Get Max 275 at a time
                    if (categories.Count == categoriesPerCall)
                    {
                        if (this.progressMessageHandler != null)
                            this.progressMessageHandler.ShowProgressMessage(new InfoMessageType("Reading Category Specifics from eBay for site: " + siteCode.ToString()));
                        // An API failure ends all batching, but rows already saved by earlier
                        // batches stay saved.
                        var myApiResponse = this.ProcessCategorySpecifics(siteCode, categories.ToArray(), dtCategorySpecificsNames, dtCategorySpecificsValues);
                        response.MergeResponse(myApiResponse);
                        if (!myApiResponse.IsSuccessful())
                        {
                            success = false;
                            break;
                        }

                        // Save
                        if (this.progressMessageHandler != null)
                            this.progressMessageHandler.ShowProgressMessage(new InfoMessageType("Saving Category Specifics received from eBay for site: " + siteCode.ToString()));
                        MySqlResponseType saveCategorySpecificsResponse;
                        // success now mirrors the save result, so a failed save also ends the loop
                        // and leads to the early return below.
                        success = DbManager.SaveCategorySpecifics(out saveCategorySpecificsResponse, dtCategorySpecificsNames, dtCategorySpecificsValues);
                        response.MergeResponse(saveCategorySpecificsResponse);
                        if (!success)
                        {
                            break;
                        }

                        // Reset
                        categories.Clear();
                        // Clear removes the rows outright rather than marking them deleted. The
                        // next batch therefore starts from empty tables and merges in only its own
                        // categories' stored rows.
                        dtCategorySpecificsNames.Rows.Clear();
                        dtCategorySpecificsValues.Rows.Clear();
                    }
                }

                // This returns before the leftover batch, so nothing more is sent or saved after a
                // failure; the finally block still saves performance data.
                if (!success)
                {
                    return response;
                }

                // Leftover categories (fewer than 275) are sent here. When the count was an exact
                // multiple of 275, nothing remains, no API call is made, and the save below
                // receives the tables emptied at the last reset.
                if (categories.Count > 0)
                {
                    if (this.progressMessageHandler != null)
                        this.progressMessageHandler.ShowProgressMessage(new InfoMessageType("Reading Category Specifics from eBay for site: " + siteCode.ToString()));
                    var myApiResponse = this.ProcessCategorySpecifics(siteCode, categories.ToArray(), dtCategorySpecificsNames, dtCategorySpecificsValues);
                    response.MergeResponse(myApiResponse);
                    if (!myApiResponse.IsSuccessful())
                    {
                        success = false;
                    }
                }

                if (!success)
                {
                    return response;
                }

                if (this.progressMessageHandler != null)
                    this.progressMessageHandler.ShowProgressMessage(new InfoMessageType("Saving Category Specifics received from eBay for site: " + siteCode.ToString()));
                MySqlResponseType saveResponse;
                // Unlike the save inside the loop, this result is not checked; its outcome reaches
                // the caller only through the merged response.
                DbManager.SaveCategorySpecifics(out saveResponse, dtCategorySpecificsNames, dtCategorySpecificsValues);
                response.MergeResponse(saveResponse);
            }
            finally
            {
                DbManager.SavePerformanceData(response.PerformanceDataObject);
            }

            return response;
        }

        /// <summary>
        /// Calls the API for one batch. If the response is unsuccessful, or its payload is not a
        /// GetCategorySpecificsResponseType, it is logged and returned without touching the tables.
        /// Otherwise every row in both tables is marked IsDeleted before the response is applied,
        /// so only rows the response mentions end up false.
        /// </summary>
        private MyApiResponseType ProcessCategorySpecifics(ebaySvc.SiteCodeType siteCode, String[] categories, DataTable dtCategorySpecificsNames, DataTable dtCategorySpecificsValues)
        {
            var myApiResponse = ApiManager.GetCategorySpecifics(siteCode, categories);
            if (!myApiResponse.IsSuccessful())
            {
                LogManager.LogError("Unsuccessful response returned from API: GetCategorySpecifics");
                return myApiResponse;
            }

            var apiResponse = myApiResponse.ApiResponse as ebaySvc.GetCategorySpecificsResponseType;
            if (apiResponse == null)
            {
                LogManager.LogError("Null response returned from API: GetCategorySpecifics");
                return myApiResponse;
            }

            // Mark existing values for deletion; later, unmark the ones that was found / updated.
            var isDeletedColumnNames = dtCategorySpecificsNames.Columns["IsDeleted"];
            foreach (DataRow row in dtCategorySpecificsNames.Rows)
            {
                row[isDeletedColumnNames] = true;
            }
            var isDeletedColumnValues = dtCategorySpecificsValues.Columns["IsDeleted"];
            foreach (DataRow row in dtCategorySpecificsValues.Rows)
            {
                row[isDeletedColumnValues] = true;
            }

            this.ProcessCategorySpecificsNamesAndValues(siteCode, apiResponse, dtCategorySpecificsNames, dtCategorySpecificsValues);

            return myApiResponse;
        }

        // Iterates over Recommendations
        //  Recommendation
        //      NameRecommendation (could be 0, 1 or many)
        //          name
        //          ValidationRule
        //          ValueRecommendation (could be 0, 1 or many)
        //              Value
        //              ValidationRule
        //  Then, using parent names, update ChildrenNames in dt.
        private void ProcessCategorySpecificsNamesAndValues(ebaySvc.SiteCodeType siteCode, ebaySvc.GetCategorySpecificsResponseType apiResponse, DataTable dtCategorySpecificsNames, DataTable dtCategorySpecificsValues)
        {
            // With no recommendations, every row stays marked deleted and the ChildrenNames
            // rebuild is skipped.
            if (apiResponse.Recommendations == null)
                return;

            foreach (ebaySvc.RecommendationsType recommendation in apiResponse.Recommendations)
            {
                if (recommendation.NameRecommendation == null)
                    continue;

                foreach (ebaySvc.NameRecommendationType nameRecommendation in recommendation.NameRecommendation)
                {
                    // Each name is written before its values, and the response Timestamp becomes
                    // that name row's LastUpdatedTime.
                    this.UpdateCategorySpecificsNamesData(siteCode, recommendation.CategoryID, nameRecommendation, dtCategorySpecificsNames, apiResponse.Timestamp);
                    if (nameRecommendation.ValueRecommendation != null)
                    {
                        foreach (ebaySvc.ValueRecommendationType valueRecommendation in nameRecommendation.ValueRecommendation)
                        {
                            this.UpdateCategorySpecificsValueData(siteCode, recommendation.CategoryID, nameRecommendation.Name, valueRecommendation, dtCategorySpecificsValues);
                        }
                    }
                }
            }

            // Update Children Names
            foreach (DataRow row in dtCategorySpecificsNames.Rows)
            {
                // This pass runs after all names are written, so every parent row already exists.
                // It covers every row in the table, including rows still marked deleted, and
                // appends each child's name to its parents' ChildrenNames. Example: if Model and
                // Year each have ParentNames "Brand", Brand's ChildrenNames becomes
                // "Model;|;Year".
                var parentNames = Convert.ToString(row["ParentNames"]);
                if (String.IsNullOrWhiteSpace(parentNames))
                    continue;

                // ";|;" is the same separator used when ParentNames is built in
                // UpdateCategorySpecificsNamesData; empty pieces are dropped.
                var parentNamesList = parentNames.Split(new String[] { ";|;" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var parentName in parentNamesList)
                {
                    // Single quotes are doubled so the name forms a valid DataTable.Select string
                    // literal. siteCode is formatted with its ToString, which matches how the
                    // update methods store SiteID.
                    var filter = String.Format("SiteID = '{0}' AND CategoryID = '{1}' AND [Name] = '{2}'", siteCode, row["CategoryID"], parentName.Replace("'", "''"));
                    var parentRows = dtCategorySpecificsNames.Select(filter);
                    if (parentRows != null && parentRows.Length > 0)
                    {
                        foreach (DataRow parentRow in parentRows)
                        {
                            var childrenNames = Convert.ToString(parentRow["ChildrenNames"]);
                            if (!string.IsNullOrWhiteSpace(childrenNames))
                                childrenNames += ";|;";
                            childrenNames += row["Name"];
                            parentRow["ChildrenNames"] = childrenNames;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the row by site, category and name, or creates a new one, then overwrites it with
        /// the API data and clears IsDeleted. Validation fields are written only when their
        /// Specified flag is true, so an existing row keeps its earlier value for any field the
        /// response omits. A new row is added to the table only after all its columns are filled.
        /// </summary>
        private void UpdateCategorySpecificsNamesData(ebaySvc.SiteCodeType siteCode, string categoryID, ebaySvc.NameRecommendationType nameRecommendation, DataTable dtCategorySpecificsNames, DateTime LastUpdatedTime)
        {
            String escapedValue = nameRecommendation.Name.Replace("'", "''");
            var filter = String.Format("SiteID = '{0}' AND CategoryID = '{1}' AND [Name] = '{2}'", siteCode.ToString(), categoryID, escapedValue);
            var existingRows = dtCategorySpecificsNames.Select(filter);
            DataRow newRow;
            Boolean addRow = false;
            if (existingRows.Length > 0)
            {
                newRow = existingRows[0];
            }
            else
            {
                newRow = dtCategorySpecificsNames.NewRow();
                addRow = true;
            }

            newRow["IsDeleted"] = false;
            newRow["SiteID"] = siteCode.ToString();
            newRow["CategoryID"] = categoryID;
            newRow["Name"] = nameRecommendation.Name;
            newRow["HelpText"] = nameRecommendation.HelpText;
            newRow["HelpURL"] = nameRecommendation.HelpURL;
            if (nameRecommendation.ValidationRules != null)
            {
                if (nameRecommendation.ValidationRules.MinValuesSpecified)
                    newRow["MinValues"] = nameRecommendation.ValidationRules.MinValues;
                if (nameRecommendation.ValidationRules.MaxValuesSpecified)
                    newRow["MaxValues"] = nameRecommendation.ValidationRules.MaxValues;
                if (nameRecommendation.ValidationRules.SelectionModeSpecified)
                    newRow["SelectionMode"] = nameRecommendation.ValidationRules.SelectionMode;
                if (nameRecommendation.ValidationRules.ValueTypeSpecified)
                    newRow["ValueType"] = nameRecommendation.ValidationRules.ValueType;
                if (nameRecommendation.ValidationRules.ValueFormatSpecified)
                    newRow["ValueFormat"] = nameRecommendation.ValidationRules.ValueFormat;
                if (nameRecommendation.ValidationRules.VariationPictureSpecified)
                    newRow["VariationPicture"] = nameRecommendation.ValidationRules.VariationPicture;
                if (nameRecommendation.ValidationRules.VariationSpecificsSpecified)
                    newRow["VariationSpecifics"] = nameRecommendation.ValidationRules.VariationSpecifics;
                if (nameRecommendation.ValidationRules.Relationship != null)
                {
                    var sbParentName = new System.Text.StringBuilder();
                    // Multiple relationships are joined with ";|;"; for example, parents Brand and
                    // Model give "Brand;|;Model". When Relationship is null, an existing row keeps
                    // its earlier ParentNames.
                    foreach (var parentName in nameRecommendation.ValidationRules.Relationship)
                    {
                        if (sbParentName.Length > 0)
                            sbParentName.Append(";|;");
                        sbParentName.Append(parentName.ParentName);
                    }
                    newRow["ParentNames"] = sbParentName.ToString();
                }
            }
            newRow["LastUpdatedTime"] = LastUpdatedTime;
            newRow["IsUserCreated"] = false;
            // This is reset so the rebuild pass in ProcessCategorySpecificsNamesAndValues
            // recomputes it from ParentNames instead of appending to earlier text.
            newRow["ChildrenNames"] = null;

            if (addRow)
                dtCategorySpecificsNames.Rows.Add(newRow);
        }

        /// <summary>
        /// Uses the same find-or-create pattern as the names method, but also matches on Value.
        /// Like there, a new row is added only after it is filled.
        /// </summary>
        private void UpdateCategorySpecificsValueData(ebaySvc.SiteCodeType siteCode, string categoryID, string name, ebaySvc.ValueRecommendationType valueRecommendation, DataTable dtCategorySpecificsValues)
        {
            String escapedName = name.Replace("'", "''");
            String escapedValue = valueRecommendation.Value.Replace("'", "''");
            var filter = String.Format("SiteID = '{0}' AND CategoryID = '{1}' AND [Name] = '{2}' AND [Value] = '{3}'", siteCode.ToString(), categoryID, escapedName, escapedValue);
            var existingRows = dtCategorySpecificsValues.Select(filter);
            DataRow newRow;
            Boolean addRow = false;
            if (existingRows.Length > 0)
            {
                newRow = existingRows[0];
            }
            else
            {
                newRow = dtCategorySpecificsValues.NewRow();
                addRow = true;
            }

            newRow["IsDeleted"] = false;
            newRow["SiteID"] = siteCode.ToString();
            newRow["CategoryID"] = categoryID;
            newRow["Name"] = name;
            newRow["Value"] = valueRecommendation.Value;
            if (valueRecommendation.ValidationRules != null)
            {
                if (valueRecommendation.ValidationRules.Relationship != null)
                {
                    // Only the first relationship entry's parent name and parent value are kept.
                    newRow["ParentName"] = valueRecommendation.ValidationRules.Relationship[0].ParentName;
                    newRow["ParentValue"] = valueRecommendation.ValidationRules.Relationship[0].ParentValue;
                }
            }
            newRow["IsUserCreated"] = false;

            if (addRow)
                dtCategorySpecificsValues.Rows.Add(newRow);
        }
    }
}
