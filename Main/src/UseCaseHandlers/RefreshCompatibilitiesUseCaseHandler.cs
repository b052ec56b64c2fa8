/*
 * Downloads eBay compatibility search names and values for the chosen sites and stores them in the
 * database. Unless a refresh is forced, the download is skipped when the stored data version
 * matches eBay's. RefreshCompatibilities saves its arguments into fields and calls the per-site
 * overload for each site. That overload uses the given category, or else one leaf category per
 * vehicle type the site supports, and calls the per-category overload for each. The per-category
 * overload walks up parents to find the vehicle type, descends to a leaf, checks versions, then
 * fetches, flattens and saves names, values and the version pair, with each level recording its
 * own performance entry.
 */
using System;
using Common;
using System.Data;
using eBayAPIManager;
using Main.DataObject;
using Main.DatabaseManager;
using eBayAPIManager.ProductMetadataService;

namespace Main.UseCaseHandlers
{
    public class RefreshCompatibilitiesUseCaseHandler : BaseUseCaseHandler
    {
        /// <summary>
        /// Arguments of the latest RefreshCompatibilities call, kept in fields so the private
        /// overloads can read them without parameters; each new call overwrites them.
        /// </summary>
        MyObservableCollection<eBayAPIManager.ebaySvc.SiteCodeType> _sitesSelected;
        string _categoryID;
        bool _forceRefresh;
        IProgressMessageHandler _progressMessageHandler;
        UseCaseResponseType _useCaseResponse;

        /// <summary>
        /// Set only by HasCompatibilityVersionChanged, which runs on every refresh, forced or not.
        /// They are null when the version call fails, and that is what gets saved as the data
        /// version.
        /// </summary>
        string _namesVersionPerApi;
        string _valuesVersionPerApi;

        /// <summary>
        /// Responses from all sites are merged into one result, and a failing site does not stop
        /// the loop. forceRefresh defaults to true, which fetches from eBay whatever the stored
        /// versions are.
        /// </summary>
        public UseCaseResponseType RefreshCompatibilities(
            MyObservableCollection<eBayAPIManager.ebaySvc.SiteCodeType> sitesSelected,
            string categoryID = null,
            bool forceRefresh = true,
            IProgressMessageHandler progressMessageHandler = null)
        {
            _sitesSelected = sitesSelected;
            _categoryID = categoryID;
            _forceRefresh = forceRefresh;
            _progressMessageHandler = progressMessageHandler;

            _useCaseResponse = new UseCaseResponseType();
            foreach (var siteCode in sitesSelected)
            {
                var response = RefreshCompatibilitySearchNamesAndValues(siteCode);
                _useCaseResponse.MergeResponse(response);
            }

            return _useCaseResponse;
        }

        /// <summary>
        /// Builds the list of categories to refresh for one site. With no category ID, each vehicle
        /// type the site supports contributes the leaf category the database links to it, and types
        /// without one are skipped; with an ID, only that category is used. The performance entry
        /// is saved in finally, so it is written even on the early return or when an exception
        /// escapes.
        /// </summary>
        private UseCaseResponseType RefreshCompatibilitySearchNamesAndValues(
            eBayAPIManager.ebaySvc.SiteCodeType siteCode
            )
        {
            UseCaseResponseType response = new UseCaseResponseType();
            response.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.CompatibilitySearchMetadata;
            response.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            response.PerformanceDataObject.AddInput("CategoryID", !string.IsNullOrWhiteSpace(_categoryID) ? _categoryID : "Not specified");
            response.PerformanceDataObject.AddInput("ForceRefresh", _forceRefresh.ToString());

            try
            {

                //find leaf categories
                MyObservableCollection<string> leafCategories = new MyObservableCollection<string>();
                if (string.IsNullOrWhiteSpace(_categoryID))
                {
                    var allCompatibleVehcileTypes = DbManager.GetAllCompatibleVehicleTypesSupported(siteCode);
                    // A null or empty list of vehicle types ends this site with an info message
                    // rather than an error message.
                    if (allCompatibleVehcileTypes == null || allCompatibleVehcileTypes.Length == 0)
                    {
                        response.AddInfoMessage("Site: " + siteCode + " does not support Compatibilities");
                        return response;
                    }

                    foreach (var vehicleType in allCompatibleVehcileTypes)
                    {
                        var tmpCategoryId = DbManager.GetLeafCategorySupportingCompatibleVehicleType(siteCode, vehicleType);
                        if (string.IsNullOrWhiteSpace(tmpCategoryId))
                        {
                            continue;
                        }

                        leafCategories.Add(tmpCategoryId);
                    }

                }
                else
                {
                    leafCategories.Add(_categoryID);
                }

                foreach (var leafCategoryId in leafCategories)
                {
                    // Each category also writes its own performance entry, so a site run records
                    // one entry per category plus this site-level one.
                    var tmpResponse = RefreshCompatibilitySearchNamesAndValues(siteCode, leafCategoryId);
                    response.MergeResponse(tmpResponse);
                }
            }
            finally
            {
                DbManager.SavePerformanceData(response.PerformanceDataObject);
            }


            return response;
        }

        /// <summary>
        /// Validates the category, resolves its vehicle type and a leaf category, then refreshes
        /// names and values for that vehicle type. An API call or names save that fails returns
        /// early with what has been merged so far. Exceptions are logged and rethrown, and the
        /// performance entry is saved in every case.
        /// </summary>
        private UseCaseResponseType RefreshCompatibilitySearchNamesAndValues(
            eBayAPIManager.ebaySvc.SiteCodeType siteCode,
            string categoryID
            )
        {
            UseCaseResponseType response = new UseCaseResponseType();
            response.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.CompatibilitySearchMetadata;
            response.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            response.PerformanceDataObject.AddInput("CategoryID", !string.IsNullOrWhiteSpace(categoryID) ? categoryID : "Not specified");
            response.PerformanceDataObject.AddInput("ForceRefresh", _forceRefresh.ToString());

            try
            {
                //VALIDATIONS
                //check for valid category
                var dataTable = DbManager.GetCategoryDetailsForSite(siteCode, categoryID);
                if (dataTable == null || dataTable.Rows.Count == 0)
                {
                    response.AddErrorMessage("Invalid category: " + categoryID + " for Site: " + siteCode);
                    return response;
                }

                //check whether category is enabled for compatibilities
                string compatibleVehicleType = null;
                var tmpCategoryId = categoryID;
                // Walks up the parent chain until a category's features name a vehicle type, so a
                // subcategory takes it from an ancestor. The walk stops when features are missing,
                // a parent is blank, or a category is its own parent, which ends the loop at the
                // root. Example: 300 and its parent 200 have no type, grandparent 100 has one;
                // three feature lookups, and 100's type is used.
                while (string.IsNullOrWhiteSpace(compatibleVehicleType))
                {
                    dataTable = DbManager.GetCategoryFeatures(out MySqlResponseType categoryFeaturesResponse, siteCode, tmpCategoryId);
                    response.MergeResponse(categoryFeaturesResponse);
                    if (dataTable == null || dataTable.Rows.Count == 0)
                    {
                        //no features defined implies we could not find any category attribute, so category not enabled for Compatibilities
                        break;
                    }

                    compatibleVehicleType = dataTable.Rows[0].Field<string>("CompatibleVehicleType");
                    if (!string.IsNullOrWhiteSpace(compatibleVehicleType))
                    {
                        break;
                    }

                    var parentCategoryId = GetParentCategory(siteCode, tmpCategoryId);
                    if (string.IsNullOrWhiteSpace(parentCategoryId) || parentCategoryId.Equals(tmpCategoryId))
                    {
                        break;
                    }

                    tmpCategoryId = parentCategoryId;
                }

                if (string.IsNullOrWhiteSpace(compatibleVehicleType))
                {
                    response.AddErrorMessage("Category: " + categoryID + " for Site: " + siteCode + " is not enabled for Compatibilities");
                    return response;
                }

                // The API calls below use a leaf under the requested category rather than the
                // category itself; a category that is already a leaf comes back unchanged.
                tmpCategoryId = GetAnyLeafCategory(siteCode, categoryID);

                //NAMES
                //see if compatibility names changed version
                var hasChanged = HasCompatibilityVersionChanged(siteCode, tmpCategoryId, compatibleVehicleType);
                // The version check runs even when forced, because it also sets the two version
                // fields saved at the end. Only an unforced run whose stored versions match exits
                // here, with nothing fetched.
                if (!_forceRefresh && !hasChanged)
                {
                    return response;
                }

                _progressMessageHandler?.ShowProgressMessage(new InfoMessageType("Reading compatibility names from eBay for site: " + siteCode.ToString() + " (" + compatibleVehicleType + ")"));

                //get from server
                var compatibilitySearchNamesBatchResponse = ApiManager.GetCompatibilitySearchNames(siteCode, tmpCategoryId);
                response.MergeResponse(compatibilitySearchNamesBatchResponse);
                if (!compatibilitySearchNamesBatchResponse.IsSuccessful())
                {
                    return response;
                }

                var getCompatibilitySearchNamesBatchResponse = (GetProductSearchNamesResponse)compatibilitySearchNamesBatchResponse.ApiResponse;

                var compabilitySearchNames = new MyObservableCollection<eBayCompatibilitySearchNamesDOType>();
                // Flattens the response's groups of property names into one record per name,
                // tagged with site and vehicle type.
                foreach (var properties in getCompatibilitySearchNamesBatchResponse.properties)
                {
                    foreach (var property in properties.propertyName)
                    {
                        var compabilitySearchName = new eBayCompatibilitySearchNamesDOType();
                        compabilitySearchName.SiteID = siteCode;
                        compabilitySearchName.CompatibleVehicleType = compatibleVehicleType;
                        compabilitySearchName.Name = property.propertyName;
                        compabilitySearchName.DisplayName = property.propertyDisplayName;
                        compabilitySearchName.DisplaySequence = property.propertyNameMetadata.displaySequence;

                        compabilitySearchNames.Add(compabilitySearchName);
                    }
                }

                _progressMessageHandler?.ShowProgressMessage(new InfoMessageType("Saving compatibility names received from eBay for site: " + siteCode.ToString() + " (" + compatibleVehicleType + ")"));

                //save to database
                var result = DbManager.SaveeBayCompatibilitySearchNames(out MySqlResponseType saveCompatibilitySearchNamesResponse, siteCode, compatibleVehicleType, compabilitySearchNames);
                response.MergeResponse(saveCompatibilitySearchNamesResponse);
                // When the names save fails, values are not fetched or saved in this run.
                if (!result)
                {
                    return response;
                }

                //VALUES
                var names = new string[compabilitySearchNames.Count];
                // Copies the names in list order into the array the bulk values call uses to
                // request values for those names.
                int cnt = 0;
                foreach (var searchName in compabilitySearchNames)
                {
                    var compabilitySearchName = searchName;
                    names[cnt++] = compabilitySearchName.Name;
                }

                _progressMessageHandler?.ShowProgressMessage(new InfoMessageType("Reading compatibility values from eBay for site: " + siteCode.ToString() + " (" + compatibleVehicleType + ")"));

                //get from server
                compatibilitySearchNamesBatchResponse = ApiManager.GetCompatibilitySearchValuesBulk(siteCode, tmpCategoryId, names);
                response.MergeResponse(compatibilitySearchNamesBatchResponse);
                if (!compatibilitySearchNamesBatchResponse.IsSuccessful())
                {
                    return response;
                }

                var getCompatibilitySearchValuesResponse = (GetCompatibilitySearchValuesBulkResponse)compatibilitySearchNamesBatchResponse.ApiResponse;

                _progressMessageHandler?.ShowProgressMessage(new InfoMessageType("Processing compatibility values received from eBay for site: " + siteCode.ToString() + " (" + compatibleVehicleType + ")"));

                var allNameValues = new MyObservableCollection<string>();
                // Each top-level node of the value tree gets a fresh empty entry at the end of the
                // list, which ProcessPropery fills with name=value pairs; a null child array
                // leaves the list empty.
                if (getCompatibilitySearchValuesResponse.propertyValuesTree.childPropertyNameValue != null)
                {
                    foreach (var pnv in getCompatibilitySearchValuesResponse.propertyValuesTree.childPropertyNameValue)
                    {
                        allNameValues.Add("");

                        ProcessPropery(pnv, allNameValues);
                    }
                }

                _progressMessageHandler?.ShowProgressMessage(new InfoMessageType("Saving compatibility values received from eBay for site: " + siteCode.ToString() + " (" + compatibleVehicleType + ")"));

                //save to database
                DbManager.SaveeBayCompatibilitySearchValues(out MySqlResponseType saveBulkValuesResponse, siteCode, compatibleVehicleType, allNameValues);
                response.MergeResponse(saveBulkValuesResponse);

                //save the version of dataset saved
                DbManager.SaveeBayCompatibilitySearchDataVersion(out MySqlResponseType saveToDbResponse, siteCode, compatibleVehicleType, _namesVersionPerApi, _valuesVersionPerApi);
                response.MergeResponse(saveToDbResponse);
            }
            catch (Exception ex)
            {
                // throw; keeps the original stack trace, and finally still stores the performance
                // entry before the exception leaves.
                LogManagerType.LogException(LogManager, ex);
                throw;
            }
            finally
            {
                DbManager.SavePerformanceData(response.PerformanceDataObject);
            }


            return response;
        }

        /// <summary>
        /// Reports whether eBay's names or values version differs from the pair stored for this
        /// site and vehicle type, and records eBay's versions in the fields along the way. A
        /// missing, failed or differently typed version response counts as changed, as does having
        /// no stored pair. object.Equals compares the strings by value and accepts nulls. Example:
        /// stored ("5","7") against eBay ("5","8") passes the names check and returns true on the
        /// values check.
        /// </summary>
        private bool HasCompatibilityVersionChanged(
            eBayAPIManager.ebaySvc.SiteCodeType siteCode,
            string tmpCategoryId,
            string compatibleVehicleType)
        {
            //check whether product search names version changed
            var productSearchVersionResponse = ApiManager.GetCompatibilitySearchDataVersion(siteCode, tmpCategoryId);

            var versionResponse = productSearchVersionResponse != null && productSearchVersionResponse.IsSuccessful()
                ? productSearchVersionResponse.ApiResponse as GetProductSearchDataVersionResponse
                : null;
            if (versionResponse == null)
            {
                _namesVersionPerApi = null;
                _valuesVersionPerApi = null;
                return true;
            }

            _namesVersionPerApi = versionResponse.namesDetails.version;
            _valuesVersionPerApi = versionResponse.valueDetails.version;

            var savedVersions = DbManager.GetCompatibilitiesDataVersion(siteCode, compatibleVehicleType);
            if (savedVersions == null)
            {
                //implies we do not have any names saved in database yet!
                return true;
            }

            // Index 0 is compared with the names version and index 1 with the values version.
            if (!object.Equals(savedVersions[0], _namesVersionPerApi))
            {
                return true;
            }

            if (!object.Equals(savedVersions[1], _valuesVersionPerApi))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the CategoryParentID of the category's row, or null when the category is not
        /// found for the site; the caller treats null, blank or self-parent as the top of the
        /// chain.
        /// </summary>
        private string GetParentCategory(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId, string categoryID)
        {
            var categoryTable = DbManager.GetCategoryDetailsForSite(eBaySiteId, categoryID);

            if (categoryTable == null || categoryTable.Rows.Count == 0)
            {
                return null;
            }

            return categoryTable.Rows[0].Field<string>("CategoryParentID");
        }

        /// <summary>
        /// Descends from the given category, each time taking the first child row returned, until a
        /// row marked LeafCategory is reached; a DBNull flag counts as not a leaf. Returns null if
        /// a category on the way is not found or a non-leaf has no children. Example: 100 (not
        /// leaf) → first child 110 (not leaf) → first child 111 (leaf) returns 111.
        /// </summary>
        private string GetAnyLeafCategory(eBayAPIManager.ebaySvc.SiteCodeType eBaySiteId, string categoryID)
        {
            string foundLeafId = null;
            var tmpCategoryId = categoryID;
            while (true)
            {
                var categoryTable = DbManager.GetCategoryDetailsForSite(eBaySiteId, tmpCategoryId);
                if (categoryTable == null || categoryTable.Rows.Count == 0)
                {
                    break;
                }

                var leafCategory = categoryTable.Rows[0]["LeafCategory"] == DBNull.Value ? false : (bool)categoryTable.Rows[0]["LeafCategory"];
                if (leafCategory)
                {
                    foundLeafId = tmpCategoryId;
                    break;
                }

                categoryTable = DbManager.GetAllChildrenCategoriesForSite(out MySqlResponseType getCategoryResponse, eBaySiteId, tmpCategoryId);
                if (categoryTable == null || categoryTable.Rows.Count == 0)
                {
                    break;
                }

                tmpCategoryId = categoryTable.Rows[0].Field<string>("CategoryID");
            }

            return foundLeafId;
        }

        /// <summary>
        /// Flattens one node of the value tree into the last list entry, which holds the path built
        /// so far as name=value|| pairs. If that path already holds this node's name, it is cut
        /// back to just before it, so a sibling replaces the previous sibling and all below it. A
        /// leaf completes the path and appends a new entry with only the part before the leaf's
        /// name.
        /// </summary>
        private void ProcessPropery(PropertyNameValue pnv, MyObservableCollection<string> listOfPropertyNamesAndValues)
        {

            var myString = pnv.propertyName + "=" + (pnv.value.Item as StringValue).value + "||";
            var propertyNameValues = listOfPropertyNamesAndValues[listOfPropertyNamesAndValues.Count - 1];
            var index = propertyNameValues.IndexOf(pnv.propertyName + "=");
            // Example: Year=2010 → Make=Ford → Model=Focus, Model=Fiesta. After Focus the list
            // holds Year=2010||Make=Ford||Model=Focus|| then Year=2010||Make=Ford||. Fiesta
            // extends that last entry and again appends the Year and Make prefix. A later
            // Make=Toyota would find Make= there and cut back to Year=2010|| first.
            if (index >= 0)
            {
                propertyNameValues = propertyNameValues.Substring(0, index);
            }

            propertyNameValues += myString;
            // Update to new set of nameValues
            listOfPropertyNamesAndValues[listOfPropertyNamesAndValues.Count - 1] = propertyNameValues;


            if (pnv.childPropertyNameValue == null || pnv.childPropertyNameValue.Length == 0)
            {
                // We are done processing this one
                index = propertyNameValues.IndexOf(pnv.propertyName);
                // IndexOf finds the first occurrence of the leaf's name, so the new entry keeps
                // only the pairs above the leaf.
                listOfPropertyNamesAndValues.Add(propertyNameValues.Substring(0, index));
            }
            else
            {
                // Process child
                foreach (var childPropNameValue in pnv.childPropertyNameValue)
                {
                    ProcessPropery(childPropNameValue, listOfPropertyNamesAndValues);
                }
            }
        }
    }
}
