/*
 * Refreshes the locally stored eBay category data for a set of sites and records how each step
 * went. The public RefreshCategories copies its arguments into instance fields, so calls made on
 * one instance at the same time would overwrite each other's state. The private overload falls
 * back to the sites configured in the database when none are given, then runs
 * RefreshCategoriesForSite once per site. For each site, the category version reported by the API
 * is compared with the stored version. When they differ, or a refresh is forced, categories and
 * then category features are fetched and saved, after which site properties are written. Every
 * step merges into the shared _useCaseResponse; a separate chain from SaveCategoryMappings(site)
 * through RefreshCategoryMappings turns mapping API results into rows with ProcessApiResponse and
 * keeps its own response.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using Common;
using eBayAPIManager;
using Main.DataObject;
using Main.DatabaseManager;

namespace Main.UseCaseHandlers
{
    /// <summary>
    /// Use-case handler whose state is held in instance fields and reset by each public
    /// RefreshCategories call, so the private methods read the sites, flag, handler and response
    /// from those fields rather than from parameters.
    /// </summary>
    public class RefreshCategoriesUseCaseHandler : BaseUseCaseHandler
    {
        /// <summary>
        /// Sites to process. When the caller passes null or an empty collection, this field is
        /// replaced with a new collection built from the database configuration, so the caller's
        /// collection is not modified.
        /// </summary>
        private MyObservableCollection<eBayAPIManager.ebaySvc.SiteCodeType> _sitesSelected;
        /// <summary>
        /// When true, categories and features are saved even if the API and stored versions match.
        /// The public method defaults it to true, so a plain call always downloads.
        /// </summary>
        private bool _forceRefresh;
        /// <summary>
        /// Optional sink for progress text. It may be null, which is why every ShowProgressMessage
        /// call is guarded by a null check.
        /// </summary>
        private IProgressMessageHandler _progressMessageHandler;
        /// <summary>
        /// Aggregate result for one public call. Each per-site step merges its API, SQL or method
        /// response into it, and the finally block in the private RefreshCategories reads its
        /// errors.
        /// </summary>
        private UseCaseResponseType _useCaseResponse;

        //____________________________________________ PUBLIC METHODS ____________________________________________

        /// <summary>
        /// Used to refresh categories for the sites selected.
        /// </summary>
        public UseCaseResponseType RefreshCategories(MyObservableCollection<eBayAPIManager.ebaySvc.SiteCodeType> siteCodes, bool forceRefresh = true, IProgressMessageHandler progressMessageHandler = null)
        {
            _sitesSelected = siteCodes;
            _forceRefresh = forceRefresh;
            _progressMessageHandler = progressMessageHandler;
            // A fresh response object per call keeps messages and performance inputs from an
            // earlier run out of this result.
            _useCaseResponse = new UseCaseResponseType();

            // Exceptions inside a single site are caught in RefreshCategoriesForSite, but failures
            // while resolving configured site names happen before that and propagate to the
            // caller.
            this.RefreshCategories();

            // The caller inspects this response for errors; the method does not throw for a failed
            // site.
            return _useCaseResponse;
        }

        //____________________________________________ PRIVATE METHODS ____________________________________________
        private void RefreshCategories()
        {
            // Null or empty means all configured sites. For example, two configured site names
            // produce a two-element collection and two passes of the loop below.
            if (_sitesSelected == null || _sitesSelected.Count == 0)
            {
                // The database returns site names as strings, which are turned into enum values
                // below.
                string[] sitesConfigured = DbManager.GetSitesConfigured();
                _sitesSelected = new MyObservableCollection<eBayAPIManager.ebaySvc.SiteCodeType>();
                foreach (string site in sitesConfigured)
                {
                    // Enum.Parse is case-sensitive here and throws ArgumentException for a name
                    // that is not a SiteCodeType member. Nothing in this method catches that
                    // exception.
                    _sitesSelected.Add(((eBayAPIManager.ebaySvc.SiteCodeType)Enum.Parse(typeof(eBayAPIManager.ebaySvc.SiteCodeType), site)));
                }
            }

            //--00--
            //--0--
            _useCaseResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.UseCaseRefreshCategories;
            //--1--
            _useCaseResponse.PerformanceDataObject.AddInput("Sites Selected", eBayAPIManager.eBayAPIManagerType.GetSitesSelectedAsCSV(_sitesSelected));
            //..2..
            _useCaseResponse.PerformanceDataObject.AddInput("ForceRefresh", _forceRefresh.ToString());

            // The finally block saves performance data and logs errors even if the loop throws. A
            // site that fails does not stop later sites, because RefreshCategoriesForSite catches
            // its own exceptions and returns early on failure.
            try
            {
                //--1--
                foreach (eBayAPIManager.ebaySvc.SiteCodeType siteCode in _sitesSelected)
                {
                    //--2--
                    this.RefreshCategoriesForSite(siteCode);
                }
            }
            finally
            {
                //--1--
                //..2..
                DbManager.SavePerformanceData(_useCaseResponse.PerformanceDataObject);
                //:::2:::
                if (_useCaseResponse.HasErrors() == true)
                {
                    //....3....
                    foreach (AbstractMessageType myMessageType in _useCaseResponse.GetMessagesOfType(MessageTypeEnum.ERROR))
                    {
                        // Logs the content of every error gathered in the shared response,
                        // including errors from all sites processed in this call.
                        LogManager.LogError(myMessageType.Content);
                    }
                }
            }
        }

        //++++++++++++++Refresh Categories For Site++++++++++++++
        private void RefreshCategoriesForSite(eBayAPIManager.ebaySvc.SiteCodeType siteCode)
        {
            //--00--
            //--0--
            _useCaseResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.UseCaseRefreshCategories;
            //--1--
            _useCaseResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            //..2..
            _useCaseResponse.PerformanceDataObject.AddInput("ForceRefresh", _forceRefresh.ToString());

            // The steps for one site are: ask the API for the current category version, read the
            // stored version, and save categories and features only when the versions differ or a
            // refresh is forced. Site properties are written last. Each site also adds its own
            // "Site" and "ForceRefresh" inputs to the shared performance object.
            try
            {
                if (_progressMessageHandler != null)
                {
                    // Progress text is shown before each slow API or database step, so the user
                    // sees which site is being handled.
                    _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Checking latest version of categories available on eBay for site: " + siteCode));
                }
                //--2--
                MyApiResponseType myApiResponse = ApiManager.GetCategoriesVersion(siteCode);
                //****3****
                _useCaseResponse.MergeResponse(myApiResponse);
                //++++4++++
                if (myApiResponse.IsSuccessful() == false)
                {
                    //====5A====
                    this._useCaseResponse.AddErrorMessage("API execution failed to determine categories version for site: " + siteCode);
                }
                else
                {
                    //--6--
                    eBayAPIManager.ebaySvc.GetCategoriesResponseType getCategoriesResponse = myApiResponse.ApiResponse as eBayAPIManager.ebaySvc.GetCategoriesResponseType;
                    //--7--
                    long availableVersion = Convert.ToInt64(getCategoriesResponse.CategoryVersion);

                    // availableVersion has already been parsed from the API's version string at
                    // this point. A non-numeric value throws FormatException, which the catch
                    // below records as an exception message for this site.
                    if (_progressMessageHandler != null)
                    {
                        _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Checking latest version of categories stored locally for site: " + siteCode));
                    }
                    //--7.1--
                    MySqlResponseType mySqlResponse;
                    //--7.2--
                    long storedVersion = DbManager.GetCategoriesVersion(out mySqlResponse, siteCode);
                    //--7.3--
                    _useCaseResponse.MergeResponse(mySqlResponse);
                    //-8-
                    if (availableVersion != storedVersion || this._forceRefresh)
                    {
                        // This branch is entered when the versions differ or the refresh is
                        // forced. For example, available 120 and stored 120 with _forceRefresh
                        // false skips straight to the site properties, while stored 119, or a
                        // forced refresh, runs both saves.
                        if (_progressMessageHandler != null)
                        {
                            // Categories are saved before features, and features run only if the
                            // category save succeeded.
                            _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Saving categories for site: " + siteCode));
                        }
                        //----10----
                        MyMethodResponseType myMethodResponse = this.SaveCategories(siteCode);
                        //----11----
                        _useCaseResponse.MergeResponse(myMethodResponse);
                        //++++12++++
                        if (myMethodResponse.IsSuccessful() == false)
                        {
                            //====13A====
                            return;
                        }

                        // Reached only after a successful SaveCategories. A failed save returns
                        // from the method, which also skips SaveSiteProperties for this site.
                        if (_progressMessageHandler != null)
                        {
                            _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Saving category features for site: " + siteCode));
                        }
                        //----14----
                        myMethodResponse = this.SaveCategoryFeatures(siteCode);
                        //----15----
                        _useCaseResponse.MergeResponse(myMethodResponse);
                        //++++16++++
                        if (myMethodResponse.IsSuccessful() == false)
                        {
                            //====17A====
                            return;
                        }
                    }

                    //--17--
                    SitePropertiesDOType sitePropertiesDO = CreateSitePropertiesDO(getCategoriesResponse, siteCode);
                    //--18--
                    MySqlResponseType mySqlResponse2;
                    // Runs whether or not the download branch ran, so LatestCategoryVersion and
                    // the reserve settings are refreshed on every successful version check. Only
                    // the early returns above and exceptions skip it.
                    DbManager.SaveSiteProperties(out mySqlResponse2, sitePropertiesDO);
                    //--19--
                    _useCaseResponse.MergeResponse(mySqlResponse2);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and turned into a message in the shared response so the
                // caller's loop can continue with the next site.
                LogManager.LogException(ex);

                _useCaseResponse.AddExceptionMessage(ex);
            }
        }
        //ENDOF++++++++++++++Refresh Categories For Site++++++++++++++

        //++++++++++++++Save Categories++++++++++++++
        private MyMethodResponseType SaveCategories(eBayAPIManager.ebaySvc.SiteCodeType siteCode)
        {
            //--00--
            MyMethodResponseType myResponse = new MyMethodResponseType();
    
            //--0--
            //--1--
            myResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.MethodSaveCategories;
            //--2--
            myResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());

            //..3..
            DateTime startTime = DateTime.Now;
            // startTime is taken before the try, so the finally block times every path, including
            // the early returns. For example, start and end 2.5 seconds apart give a
            // TotalExecutionTimeInMS of 2500.
            try
            {
                if (_progressMessageHandler != null)
                {
                    // Two API calls must both succeed, GetCategories and then GetCategory2CS.
                    // Their results are saved together in one database call.
                    _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Getting categories from eBay for site: " + siteCode.ToString()));
                }
                //--4--
                MyApiResponseType myAPIResponse = ApiManager.GetCategories(siteCode);
                //--5--
                myResponse.MergeResponse(myAPIResponse);
                //++++6++++
                if (myAPIResponse.IsSuccessful() == false)
                {
                    //====7A====
                    return myResponse;
                }

                //--8--
                eBayAPIManager.ebaySvc.GetCategoriesResponseType apiResponse = myAPIResponse.ApiResponse as eBayAPIManager.ebaySvc.GetCategoriesResponseType;
                //++++9++++
                if (apiResponse == null)
                {
                    //====10A====
                    return myResponse;
                }

                // Reached only when the categories call succeeded and returned a
                // GetCategoriesResponseType.
                if (_progressMessageHandler != null)
                {
                    _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Getting category to Characteristics Sets for site: " + siteCode.ToString()));
                }
                //--11--
                myAPIResponse = ApiManager.GetCategory2CS(siteCode);
                //--12--
                myResponse.MergeResponse(myAPIResponse);
                //++++13++++
                if (myAPIResponse.IsSuccessful() == false)
                {
                    //====14A====
                    return myResponse;
                }

                //--15--
                //++++16++++
                eBayAPIManager.ebaySvc.GetCategory2CSResponseType apiResponse2 = myAPIResponse.ApiResponse as eBayAPIManager.ebaySvc.GetCategory2CSResponseType;
                //++++17++++
                if (apiResponse2 == null)
                {
                    //====18A====
                    return myResponse;
                }

                if (_progressMessageHandler != null)
                {
                    // Both the category array and the mapped characteristic-set array are needed
                    // for the single save below.
                    _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Saving categories received from eBay for site: " + siteCode.ToString()));
                }
                //--19--
                MySqlResponseType mySqlResponse;
                // The save's success is reported through mySqlResponse, which is merged into
                // myResponse next. The returned bool is stored in isSaved.
                bool isSaved = DbManager.SaveCategories(out mySqlResponse, siteCode, apiResponse.CategoryArray, apiResponse2.MappedCategoryArray);
                //--20--
                myResponse.MergeResponse(mySqlResponse);
            }
            finally
            {
                //..21..
                DateTime endTime = DateTime.Now;
                //--22--
                myResponse.PerformanceDataObject.TotalExecutionTimeInMS = (endTime - startTime).TotalMilliseconds;
            }

            //--23--
            return myResponse;
        }
        //ENDOF++++++++++++++Save Categories++++++++++++++

        //++++++++++++++Save Category Features++++++++++++++
        private MyMethodResponseType SaveCategoryFeatures(eBayAPIManager.ebaySvc.SiteCodeType siteCode)
        {
            //--00--
            MyMethodResponseType myResponse = new MyMethodResponseType();
    
            //--0--
            //--1--
            myResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.MethodSaveCategoryFeatures;
            //--2--
            myResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());

            //..3..
            DateTime startTime = DateTime.Now;
            // Same timing pattern as SaveCategories: startTime is taken before the try and the
            // elapsed time is set in the finally block on every path.
            try
            {
                if (_progressMessageHandler != null)
                {
                    // A single GetCategoryFeatures response feeds both the feature save and the
                    // listing-duration save below.
                    _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Getting category features from eBay for site: " + siteCode.ToString()));
                }
                //--4.0--
                //--4.1--
                bool onlyCatIDsWithValidFeaturesIDs = true;
                //--4.2--
                MyApiResponseType myAPIResponse = ApiManager.GetCategoryFeatures(siteCode, viewAllNodes: onlyCatIDsWithValidFeaturesIDs);
                //--5--
                myResponse.MergeResponse(myAPIResponse);
                //++++6++++
                if (myAPIResponse.IsSuccessful() == false)
                {
                    //====7A====
                    return myResponse;
                }

                //--8--
                eBayAPIManager.ebaySvc.GetCategoryFeaturesResponseType apiResponse = myAPIResponse.ApiResponse as eBayAPIManager.ebaySvc.GetCategoryFeaturesResponseType;
                //++++9++++
                if (apiResponse == null)
                {
                    //====10A====
                    return myResponse;
                }

                //++++11++++
                if (apiResponse.Category == null)
                {
                    //====12A====
                    return myResponse;
                }

                // Reached only when the API call succeeded, returned a
                // GetCategoryFeaturesResponseType and had a non-null Category. Otherwise nothing
                // is saved and myResponse is returned as it stands.
                if (_progressMessageHandler != null)
                {
                    _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Saving category features received from eBay for site: " + siteCode.ToString()));
                }
                //--13.0--
                //--13.1--
                MySqlResponseType mySqlResponse;
                // The outcome is carried in mySqlResponse and merged into myResponse on the next
                // line.
                DbManager.SaveCategoryFeatures(out mySqlResponse, siteCode, apiResponse);
                //--13.2--
                myResponse.MergeResponse(mySqlResponse);

                //--14.0--
                //--14.1--
                MySqlResponseType mySqlResponse2;
                // Listing durations are saved from the same API response right after the features.
                // No success check sits between the two saves, so this save runs even if the
                // feature save reported a failure.
                DbManager.SaveListingDurations(out mySqlResponse2, siteCode, apiResponse);
                //--14.2--
                myResponse.MergeResponse(mySqlResponse2);
            }
            finally
            {
                //..15..
                DateTime endTime = DateTime.Now;
                //--16--
                myResponse.PerformanceDataObject.TotalExecutionTimeInMS = (endTime - startTime).TotalMilliseconds;
            }

            //--17--
            return myResponse;
        }
        //ENDOF++++++++++++++Save Category Features++++++++++++++

        //++++++++++++++Save Category Mappings++++++++++++++
        private MyMethodResponseType SaveCategoryMappings(eBayAPIManager.ebaySvc.SiteCodeType siteCode)
        {
            //--00--
            MyMethodResponseType myResponse = new MyMethodResponseType();
    
            //--0--
            //--1--
            myResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.MethodSaveCategoryMappings;
            //--2--
            myResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());

            //..3..
            DateTime startTime = DateTime.Now;
            // Wraps the use-case-level RefreshCategoryMappings in a method-level response so its
            // result can be merged and timed like the other save steps.
            try
            {
                // RefreshCategoryMappings builds and stores its own performance data. Merging it
                // here adds its messages to this method's response.
                UseCaseResponseType useCaseResponse = this.RefreshCategoryMappings(siteCode);
                //--5--
                myResponse.MergeResponse(useCaseResponse);
            }
            finally
            {
                //..6..
                DateTime endTime = DateTime.Now;
                //--7--
                myResponse.PerformanceDataObject.TotalExecutionTimeInMS = (endTime - startTime).TotalMilliseconds;
            }

            //--8--
            return myResponse;
        }
        //ENDOF++++++++++++++Save Category Mappings++++++++++++++

        //++++++++++++++CreateSitePropertiesDO++++++++++++++
        private SitePropertiesDOType CreateSitePropertiesDO(eBayAPIManager.ebaySvc.GetCategoriesResponseType apiResponse, eBayAPIManager.ebaySvc.SiteCodeType siteSelected)
        {
            // Without an API response there is nothing to copy, so null is returned instead of an
            // object.
            if (apiResponse == null)
            {
                return null;
            }

            SitePropertiesDOType siteDO = null;

            siteDO = new SitePropertiesDOType();
            siteDO.SiteCode = siteSelected;
            // The same version string that was compared in RefreshCategoriesForSite is stored as
            // the latest known version.
            siteDO.LatestCategoryVersion = Convert.ToInt64(apiResponse.CategoryVersion);

            // Each optional value is copied only when its Specified flag is set. Otherwise it is
            // null, so an absent value is stored as unknown rather than as a default false or
            // zero.
            if (apiResponse.MinimumReservePriceSpecified == true)
            {
                siteDO.MinimumReservePrice = apiResponse.MinimumReservePrice;
            }
            else
            {
                siteDO.MinimumReservePrice = null;
            }

            if (apiResponse.ReduceReserveAllowedSpecified == true)
            {
                siteDO.ReduceReserveAllowed = apiResponse.ReduceReserveAllowed;
            }
            else
            {
                siteDO.ReduceReserveAllowed = null;
            }

            if (apiResponse.ReservePriceAllowedSpecified == true)
            {
                siteDO.ReservePriceAllowed = apiResponse.ReservePriceAllowed;
            }
            else
            {
                siteDO.ReservePriceAllowed = null;
            }

            if (apiResponse.UpdateTimeSpecified == true)
            {
                // The update time is converted to local time before it is stored.
                siteDO.LastUpdatedOn = apiResponse.UpdateTime.ToLocalTime();
            }
            else
            {
                siteDO.LastUpdatedOn = null;
            }

            return siteDO;
        }
        //ENDOF++++++++++++++CreateSitePropertiesDO++++++++++++++

        //++++++++++++++RefreshCategoryMappings++++++++++++++
        private UseCaseResponseType RefreshCategoryMappings(eBayAPIManager.ebaySvc.SiteCodeType siteCode)
        {
            //--00--
            UseCaseResponseType myResponse = new UseCaseResponseType();
    
            //--0--
            //--1--
            myResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.UseCaseRefreshCategoryMappings;
            //--2--
            myResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            //..3..
            myResponse.PerformanceDataObject.AddInput("ForceRefresh", _forceRefresh.ToString());

            // Uses its own UseCaseResponseType rather than the shared _useCaseResponse. The
            // finally block saves its performance data whether the API call succeeds, fails or
            // throws.
            try
            {
                if (_progressMessageHandler != null)
                {
                    // A failed API call is logged and returned below, and the save step is
                    // skipped.
                    _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Getting category mappings from eBay for site: " + siteCode.ToString()));
                }
                //--4--
                MyApiResponseType myApiResponse = ApiManager.GetCategoryMappings(siteCode);
                //--5--
                myResponse.MergeResponse(myApiResponse);
                //++++6++++
                if (myApiResponse.IsSuccessful() == false)
                {
                    //====7====
                    LogManager.LogError("API execution failed to determine category mappings for site: " + siteCode.ToString());
                    // The API response's messages were already merged above, so the caller still
                    // sees why the call failed.
                    return myResponse;
                }
    
                // Reached only after a successful GetCategoryMappings call. That response is
                // passed on whole to the overload below.
                if (_progressMessageHandler != null)
                {
                    _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Saving category mappings received from eBay for site: " + siteCode.ToString()));
                }
                //--8--
                MySqlResponseType mySqlResponse = SaveCategoryMappings(siteCode, myApiResponse);
                //--13--
                myResponse.MergeResponse(mySqlResponse);
            }
            finally
            {
                //..14..
                DbManager.SavePerformanceData(myResponse.PerformanceDataObject);
            }

            //--15--
            return myResponse;
        }
        //ENDOF++++++++++++++RefreshCategoryMappings++++++++++++++

        //++++++++++++++Save Category Mappings++++++++++++++
        private MySqlResponseType SaveCategoryMappings(eBayAPIManager.ebaySvc.SiteCodeType siteCode, eBayAPIManager.MyApiResponseType myApiResponse)
        {
            //--00--
            MySqlResponseType myResponse = new MySqlResponseType();
    
            //--0--
            //--1--
            myResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.MethodSaveCategoryMappings;

            //--2--
            string method = System.Reflection.MethodInfo.GetCurrentMethod().Name;
            //--3--
            LogManager.LogAPICalls(string.Format("Method Start executing: {0}.", method));
            //..4..
            int handle = StopWatchType.Start();

            //--5--
            bool isSaved = false;
            // A null CategoryMapping means there are no mappings, which counts as saved with no
            // database call. Otherwise the mappings become data objects and are written in one
            // call.
            try
            {
                //--6--
                eBayAPIManager.ebaySvc.GetCategoryMappingsResponseType apiResponse = (eBayAPIManager.ebaySvc.GetCategoryMappingsResponseType)myApiResponse.ApiResponse;
                //++++7++++
                if (apiResponse.CategoryMapping != null)
                {
                    //----8----
                    MyObservableCollection<Main.DataObject.eBayCategoryMappingsDOType> payLoad = this.ProcessApiResponse(siteCode, apiResponse);
                    //----9----
                    MySqlResponseType mySqlResponse;
                    // Only the SQL performance data is attached below as child data of this
                    // method's response.
                    isSaved = DbManager.SaveCategoryMappings(out mySqlResponse, siteCode, payLoad);
                    //----10----
                    myResponse.AddChildPerformanceData(mySqlResponse.PerformanceDataObject);
                }
                else
                {
                    //====11====
                    isSaved = true;
                }
            }
            finally
            {
                //--12--
                TimeSpan timeSpan = StopWatchType.Stop(handle);
                // The handle returned by StopWatchType.Start identifies this timing. Stop returns
                // the elapsed span, recorded in milliseconds here and logged in seconds below.
                myResponse.PerformanceDataObject.TotalExecutionTimeInMS = timeSpan.TotalMilliseconds;
                //--13--
                LogManager.LogAPICalls(string.Format("Call {0} took {1}.", method, timeSpan.TotalSeconds.ToString() + " secs"));
                //--14--
                LogManager.LogAPICalls(string.Format("Method End executing: {0}.", method));
            }

            //++++15++++
            if (isSaved == false)
            {
                //====16A====
                //--17--
                myApiResponse.AddErrorMessage(string.Format("Failed to save {0}", Main.DatabaseManager.TableNamesEnum.eBayCharities.ToString()));
            }

            //--18--
            return myResponse;
        }
        //ENDOF++++++++++++++Save Category Mappings++++++++++++++

        //++++++++++++++ProcessApiResponse++++++++++++++
        private MyObservableCollection<Main.DataObject.eBayCategoryMappingsDOType> ProcessApiResponse(eBayAPIManager.ebaySvc.SiteCodeType siteCode, eBayAPIManager.ebaySvc.GetCategoryMappingsResponseType apiResponse)
        {
            //--00--
            MyObservableCollection<Main.DataObject.eBayCategoryMappingsDOType> doList = new MyObservableCollection<Main.DataObject.eBayCategoryMappingsDOType>();

            //--0--
            foreach (eBayAPIManager.ebaySvc.CategoryMappingType apiResponseElement in apiResponse.CategoryMapping)
            {
                //--1--
                Main.DataObject.eBayCategoryMappingsDOType myDO = new Main.DataObject.eBayCategoryMappingsDOType();
                //--2--
                myDO.SiteID = siteCode;
                //--3--
                myDO.OldCategoryID = apiResponseElement.oldID;
                //--4--
                myDO.NewCategoryID = apiResponseElement.id;

                //--5--
                doList.Add(myDO);
            }

            //--6--
            return doList;
        }
        //ENDOF++++++++++++++ProcessApiResponse++++++++++++++
    }
}
