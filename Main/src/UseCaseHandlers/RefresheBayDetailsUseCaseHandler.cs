/*
 * Refreshes stored eBay reference details per site: for each site it calls GeteBayDetails through
 * ApiManager, flattens each response section into generic eBayDetailsDOType rows and saves them
 * with DbManager.SaveeBayDetails. The public RefresheBayDetails puts its arguments into private
 * fields and calls the parameterless private overload, which reads only those fields. When no
 * sites are given, every site name from DbManager.GetSitesConfigured is processed. API and
 * database results merge into one UseCaseResponseType; a failed API call ends the site loop, and
 * performance data is saved in a finally block. Return-policy and shipping-service sections go to
 * their own DbManager save methods.
 */
using System;

using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DatabaseManager;
using Main.DataObject;

namespace Main.UseCaseHandlers
{
    /// <summary>
    /// Handles one refresh per call and keeps that call's inputs and response in instance fields,
    /// so a second call on the same instance replaces the first call's state. DbManager provides
    /// persistence and ApiManager provides the web service call.
    /// </summary>
    public class RefresheBayDetailsUseCaseHandler : BaseUseCaseHandler
    {
        #region Private members

        /// <summary>
        /// Sites to process, in the order the loop visits them. After the public method's checks it
        /// is never null, and it is empty only when no sites are configured.
        /// </summary>
        private MyObservableCollection<SiteCodeType> _sitesSelected;
        /// <summary>
        /// Only recorded as the ForceRefresh performance input, in the form bool.ToString gives:
        /// "True" or "False".
        /// </summary>
        private bool _forceRefresh;
        
        /// <summary>
        /// Optional sink for user-facing progress text. Every use is guarded by a null check, so
        /// null suppresses the three messages sent per site.
        /// </summary>
        private IProgressMessageHandler _progressMessageHandler;
        /// <summary>
        /// Replaced with a new object at the start of each public call. It collects performance
        /// data, merged API and database responses and any exception message, and the public method
        /// returns it.
        /// </summary>
        private UseCaseResponseType _useCaseResponse;

        #endregion

        #region Public Methods

        /// <summary>
        /// Entry point. sitesSelected may be null or empty, forceRefresh defaults to true and
        /// progressMessageHandler defaults to null. The returned response carries the merged
        /// outcome of every site reached. Exceptions from the work are recorded in the response and
        /// then rethrown by the private overload, so callers must still handle them.
        /// </summary>
        public UseCaseResponseType RefresheBayDetails(MyObservableCollection<SiteCodeType> sitesSelected, bool forceRefresh = true, IProgressMessageHandler progressMessageHandler = null)
        {
            // Set member variables
            _useCaseResponse = new UseCaseResponseType();
            // The caller's collection reference is kept as is. A new collection is created only
            // for null input.
            _sitesSelected = sitesSelected;
            _forceRefresh = forceRefresh;
            _progressMessageHandler = progressMessageHandler;

            // Replacing null with an empty collection lets the Count check below treat null and
            // empty input the same way.
            if (sitesSelected == null)
            {
                _sitesSelected = new MyObservableCollection<SiteCodeType>();
            }

            // An empty selection means all configured sites. If the configuration also returns
            // none, the collection stays empty, the loop below never runs, and only the
            // performance data is saved.
            if (_sitesSelected.Count == 0)
            {
                // The configured sites come back as names, which are parsed into SiteCodeType
                // values below.
                var sitesConfigured = DbManager.GetSitesConfigured();
                foreach (var s in sitesConfigured)
                {
                    // Enum.Parse is case-sensitive here and throws ArgumentException for a name
                    // that matches no SiteCodeType member. This runs before the try block in the
                    // private overload, so such a failure propagates and no performance data is
                    // saved.
                    _sitesSelected.Add((SiteCodeType)Enum.Parse(typeof(SiteCodeType), s));
                }
            }

            // Call private method (method with no parameters)
            RefresheBayDetails();

            // Return response object
            return _useCaseResponse;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Does the actual work from the fields set by the public method, so it may only run after
        /// they are assigned. For each site the order is: fetch from eBay, stop on failure, convert
        /// every section into rows, then save the rows. A site's rows reach the database only after
        /// all its sections are converted.
        /// </summary>
        private void RefresheBayDetails()
        {
            // Labels the performance record so it is stored under the GeteBayDetails entity.
            _useCaseResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.GeteBayDetails;
            // Inputs are recorded before the loop, so the Sites entry lists every requested site
            // even when the loop stops early after a failed API call.
            _useCaseResponse.PerformanceDataObject.AddInput("Sites", eBayAPIManagerType.GetSitesSelectedAsCSV(_sitesSelected));
            _useCaseResponse.PerformanceDataObject.AddInput("ForceRefresh", _forceRefresh.ToString());

            // Try-catch for unexpected exceptions and finally for saving the performance data
            try
            {
                // For all sites selected
                foreach (var eBaySiteId in _sitesSelected)
                {
                    // Send progress message to user
                    if (_progressMessageHandler != null)
                    {
                        // First of three progress messages per site. It is sent before the web
                        // service call so the user sees which site is being fetched.
                        _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Reading eBay details from eBay for site: " + eBaySiteId.ToString()));
                    }

                    // Call web service
                    #region Pseudo Code for calling a Web Service

                    // Call web service with web service request
                    var apiResponse = ApiManager.GeteBayDetails(eBaySiteId);

                    // Merge web service response into the use case response
                    _useCaseResponse.MergeResponse(apiResponse);

                    // If an error has occurred
                    if (!apiResponse.IsSuccessful())
                    {
                        // Exit the loop here
                        break;
                    }

                    // Get the result object from the web service response
                    var originalResponse = apiResponse.ApiResponse as eBayAPIManager.ebaySvc.GeteBayDetailsResponseType;

                    #endregion

                    // Perform processing on data received from web service

                    // Send progress message to user
                    if (_progressMessageHandler != null)
                    {
                        // The second message marks the switch from fetching to local conversion of
                        // the response.
                        _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Processing eBay details received from eBay for site: " + eBaySiteId.ToString()));
                    }

                    // Create holding list (i.e. List that can also be used like an AddRange method)
                    var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

                    // Add data (rows) to the holding list
                    eBayDetailsDOColl.AddRange(ProcessCountryDetails(eBaySiteId, originalResponse));
                    // Each Process method returns its own collection, and its DetailID counter
                    // starts at 1, so within one site rows are distinct by DetailType plus
                    // DetailID. Sections are appended in this fixed order, which is also the order
                    // the rows reach SaveeBayDetails.
                    eBayDetailsDOColl.AddRange(ProcessCurrencyDetails(eBaySiteId, originalResponse));
                    eBayDetailsDOColl.AddRange(ProcessDispatchTimeMaxDetails(eBaySiteId, originalResponse));
                    eBayDetailsDOColl.AddRange(ProcessExcludeShippingLocationDetails(eBaySiteId, originalResponse));
                    eBayDetailsDOColl.AddRange(ProcessItemSpecificDetails(eBaySiteId, originalResponse));
                    eBayDetailsDOColl.AddRange(ProcessListingFeatureDetails(eBaySiteId, originalResponse));
                    eBayDetailsDOColl.AddRange(ProcessListingStartPriceDetails(eBaySiteId, originalResponse));
                    eBayDetailsDOColl.AddRange(ProcessPaymentOptionDetails(eBaySiteId, originalResponse));
                    eBayDetailsDOColl.AddRange(ProcessRecoupmentPolicyDetails(eBaySiteId, originalResponse));
                    eBayDetailsDOColl.AddRange(ProcessRegionDetails(eBaySiteId, originalResponse));
                    eBayDetailsDOColl.AddRange(ProcessRegionOfOriginDetails(eBaySiteId, originalResponse));
                    // This section is written straight to the database inside
                    // ProcessReturnPolicyDetails and adds no rows to the list. That write happens
                    // before the SaveeBayDetails call for the same site.
                    eBayDetailsDOColl.AddRange(ProcessReturnPolicyDetails(eBaySiteId, originalResponse));
                    eBayDetailsDOColl.AddRange(ProcessShippingCategoryDetails(eBaySiteId, originalResponse));
                    eBayDetailsDOColl.AddRange(ProcessShippingLocationDetails(eBaySiteId, originalResponse));
                    eBayDetailsDOColl.AddRange(ProcessShippingPackageDetails(eBaySiteId, originalResponse));
                    // Same pattern as return policies. Shipping services are saved by their own
                    // DbManager call when present, and the returned collection is always empty.
                    eBayDetailsDOColl.AddRange(ProcessShippingServiceDetails(eBaySiteId, originalResponse));
                    eBayDetailsDOColl.AddRange(ProcessSiteDetails(eBaySiteId, originalResponse));
                    eBayDetailsDOColl.AddRange(ProcessTaxJurisdiction(eBaySiteId, originalResponse));
                    eBayDetailsDOColl.AddRange(ProcessTimeZoneDetails(eBaySiteId, originalResponse));
                    eBayDetailsDOColl.AddRange(ProcessUnitOfMeasurementDetails(eBaySiteId, originalResponse));
                    eBayDetailsDOColl.AddRange(ProcessURLDetails(eBaySiteId, originalResponse));
                    // VariationDetails is a single object in the response, so this section adds at
                    // most one row.
                    eBayDetailsDOColl.AddRange(ProcessVariationDetails(eBaySiteId, originalResponse));

                    // Send progress message to user
                    if (_progressMessageHandler != null)
                    {
                        // The third message is sent after all sections are converted and just
                        // before the database write.
                        _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Saving eBay details received from eBay for site: " + eBaySiteId.ToString()));
                    }

                    // Save received data to database
                    var dbResponse = DbManager.SaveeBayDetails(eBaySiteId, eBayDetailsDOColl);

                    // Merge database response into the use case response
                    _useCaseResponse.MergeResponse(dbResponse);
                } // foreach eBaySiteId
            }
            catch (Exception exception)
            {
                // Process the exception
                _useCaseResponse.AddExceptionMessage(exception);
                // The new exception keeps the original message and holds the original as
                // InnerException, so its details stay reachable. The finally block runs before the
                // exception leaves this method, so performance data is saved on this path too.
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                // Save the performance data
                DbManager.SavePerformanceData(_useCaseResponse.PerformanceDataObject);
            }
        }

        /// <summary>
        /// /1/CountryDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessCountryDetails(SiteCodeType eBaySiteId, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // A missing section yields an empty collection, so the caller's AddRange adds nothing
            // for it.
            if (apiResponse.CountryDetails != null)
            {
                // The counter restarts for each section and each site. Three country rows
                // therefore get DetailID "1", "2" and "3" in response order.
                var detailID = 0;
                foreach (var row in apiResponse.CountryDetails)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = eBaySiteId.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.CountryDetails.ToString();
                    eBayDetailsDO.DetailID = detailID.ToString();
                    eBayDetailsDO.Description = row.Description;
                    // ExtraInfo holds the text of the row's Country value, next to the Description
                    // text taken from the response.
                    eBayDetailsDO.ExtraInfo = row.Country.ToString();
                    eBayDetailsDO.Version = row.DetailVersion;
                    // Every row built in this class stores UpdateTime converted from UTC to local
                    // time by UtilsType.UtcToLocalDate.
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/CurrencyDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessCurrencyDetails(SiteCodeType eBaySiteId, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // Same layout as country details: the response's Description plus one value in
            // ExtraInfo.
            if (apiResponse.CurrencyDetails != null)
            {
                var detailID = 0;
                foreach (var row in apiResponse.CurrencyDetails)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = eBaySiteId.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.CurrencyDetails.ToString();
                    eBayDetailsDO.DetailID = detailID.ToString();
                    eBayDetailsDO.Description = row.Description;
                    // The text of the row's Currency value becomes ExtraInfo.
                    eBayDetailsDO.ExtraInfo = row.Currency.ToString();
                    eBayDetailsDO.Version = row.DetailVersion;
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/DispatchTimeMaxDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessDispatchTimeMaxDetails(SiteCodeType eBaySiteId, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // An absent section produces no rows, as with every null-checked section here.
            if (apiResponse.DispatchTimeMaxDetails != null)
            {
                var detailID = 0;
                foreach (var row in apiResponse.DispatchTimeMaxDetails)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = eBaySiteId.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.DispatchTimeMaxDetails.ToString();
                    eBayDetailsDO.DetailID = detailID.ToString();
                    eBayDetailsDO.Description = row.Description;
                    // ExtraInfo holds the DispatchTimeMax value as text. For example, a value of 3
                    // is stored as "3".
                    eBayDetailsDO.ExtraInfo = row.DispatchTimeMax.ToString();
                    eBayDetailsDO.Version = row.DetailVersion;
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/ExcludeShippingLocationDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessExcludeShippingLocationDetails(SiteCodeType eBaySiteId, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            if (apiResponse.ExcludeShippingLocationDetails != null)
            {
                var detailID = 0;
                foreach (var row in apiResponse.ExcludeShippingLocationDetails)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = eBaySiteId.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.ExcludeShippingLocationDetails.ToString();
                    eBayDetailsDO.DetailID = detailID.ToString();
                    eBayDetailsDO.Description = row.Description;
                    // Two values are packed with the ";|;" separator, which this class uses
                    // between key=value pairs. For example, location A in region B reads
                    // "Location=A;|;Region=B".
                    eBayDetailsDO.ExtraInfo = "Location=" + row.Location.ToString() + ";|;" + "Region=" + row.Region.ToString();
                    eBayDetailsDO.Version = row.DetailVersion;
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/ItemSpecificDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessItemSpecificDetails(SiteCodeType eBaySiteId, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // Each ItemSpecificDetails entry becomes one row of size limits.
            if (apiResponse.ItemSpecificDetails != null)
            {
                var detailID = 0;
                foreach (var row in apiResponse.ItemSpecificDetails)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = eBaySiteId.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.ItemSpecificDetails.ToString();
                    eBayDetailsDO.DetailID = detailID.ToString();
                    // These limits go into Description rather than ExtraInfo, as four key=value
                    // pairs joined by ";|;". With illustrative limits 40, 50, 30 and 25 it reads
                    // "MaxCharactersPerName=40;|;MaxCharactersPerValue=50;|;MaxItemSpecificsPerItem=30;|;MaxValuesPerName=25".
                    eBayDetailsDO.Description = "MaxCharactersPerName=" + row.MaxCharactersPerName.ToString() + ";|;" + "MaxCharactersPerValue=" + row.MaxCharactersPerValue.ToString() + ";|;" + "MaxItemSpecificsPerItem=" + row.MaxItemSpecificsPerItem.ToString() + ";|;" + "MaxValuesPerName=" + row.MaxValuesPerName.ToString();
                    // ExtraInfo is set to null because all of this section's data sits in
                    // Description.
                    eBayDetailsDO.ExtraInfo = null;
                    eBayDetailsDO.Version = row.DetailVersion;
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/ListingFeatureDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessListingFeatureDetails(SiteCodeType eBaySiteId, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // Each ListingFeatureDetails entry becomes one row describing the feature values it
            // lists.
            if (apiResponse.ListingFeatureDetails != null)
            {
                var detailID = 0;
                foreach (var row in apiResponse.ListingFeatureDetails)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = eBaySiteId.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.ListingFeatureDetails.ToString();
                    eBayDetailsDO.DetailID = detailID.ToString();
                    // Unlike most sections, Description here is built rather than copied from the
                    // response: eight Name=value pairs in a fixed order, joined by ";|;",
                    // beginning "BoldTitle=...;|;Border=...".
                    eBayDetailsDO.Description = "BoldTitle=" + row.BoldTitle.ToString() + ";|;" + "Border=" + row.Border.ToString() + ";|;" + "FeaturedFirst=" + row.FeaturedFirst.ToString() + ";|;" + "FeaturedPlus=" + row.FeaturedPlus.ToString() + ";|;" + "GiftIcon=" + row.GiftIcon.ToString() + ";|;" + "Highlight=" + row.Highlight.ToString() + ";|;" + "HomePageFeatured=" + row.HomePageFeatured.ToString() + ";|;" + "ProPack=" + row.ProPack.ToString();
                    // ExtraInfo stays null because the feature values are already in Description.
                    eBayDetailsDO.ExtraInfo = null;
                    eBayDetailsDO.Version = row.DetailVersion;
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/ListingStartPriceDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessListingStartPriceDetails(SiteCodeType eBaySiteId, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // Each ListingStartPriceDetails entry becomes one row keyed by its listing type.
            if (apiResponse.ListingStartPriceDetails != null)
            {
                var detailID = 0;
                foreach (var row in apiResponse.ListingStartPriceDetails)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = eBaySiteId.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.ListingStartPriceDetails.ToString();
                    eBayDetailsDO.DetailID = detailID.ToString();
                    eBayDetailsDO.Description = row.Description;
                    // StartPrice is an amount object whose Value and currencyID become two
                    // separate pairs. A start price of 0.99 in currency X is stored as
                    // "StartPrice=0.99;|;StartPriceCurrency=X". Numeric text follows the current
                    // culture when concatenated. A row whose StartPrice is null throws
                    // NullReferenceException, which ends the whole refresh through the outer
                    // catch.
                    eBayDetailsDO.ExtraInfo = "ListingType=" + row.ListingType.ToString() + ";|;" + "MinBuyItNowPricePercent=" + row.MinBuyItNowPricePercent + ";|;" + "StartPrice=" + row.StartPrice.Value + ";|;" + "StartPriceCurrency=" + row.StartPrice.currencyID.ToString();
                    eBayDetailsDO.Version = row.DetailVersion;
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/PaymentOptionDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessPaymentOptionDetails(SiteCodeType eBaySiteId, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // Each PaymentOptionDetails entry becomes one row.
            if (apiResponse.PaymentOptionDetails != null)
            {
                var detailID = 0;
                foreach (var row in apiResponse.PaymentOptionDetails)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = eBaySiteId.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.PaymentOptionDetails.ToString();
                    eBayDetailsDO.DetailID = detailID.ToString();
                    eBayDetailsDO.Description = row.Description;
                    // The text of the payment option value becomes ExtraInfo, next to the
                    // response's Description.
                    eBayDetailsDO.ExtraInfo = row.PaymentOption.ToString();
                    eBayDetailsDO.Version = row.DetailVersion;
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/RecoupmentPolicyDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessRecoupmentPolicyDetails(SiteCodeType eBaySiteId, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // Each RecoupmentPolicyDetails entry becomes one row of two enforcement values.
            if (apiResponse.RecoupmentPolicyDetails != null)
            {
                var detailID = 0;
                foreach (var row in apiResponse.RecoupmentPolicyDetails)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = eBaySiteId.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.RecoupmentPolicyDetails.ToString();
                    eBayDetailsDO.DetailID = detailID.ToString();
                    // This section has no Description, so both values go into ExtraInfo.
                    eBayDetailsDO.Description = null;
                    // With true and false values this reads
                    // "EnforcedOnListingSite=True;|;EnforcedOnRegistrationSite=False".
                    eBayDetailsDO.ExtraInfo = "EnforcedOnListingSite=" + row.EnforcedOnListingSite.ToString() + ";|;" + "EnforcedOnRegistrationSite=" + row.EnforcedOnRegistrationSite.ToString();
                    eBayDetailsDO.Version = row.DetailVersion;
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/RegionDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessRegionDetails(SiteCodeType eBaySiteId, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // Each RegionDetails entry becomes one row numbered by detailID.
            if (apiResponse.RegionDetails != null)
            {
                var detailID = 0;
                if (apiResponse.RegionDetails != null)
                {
                    foreach (var row in apiResponse.RegionDetails)
                    {
                        detailID++;
                        var eBayDetailsDO = new eBayDetailsDOType();
                        eBayDetailsDO.SiteID = eBaySiteId.ToString();
                        eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.RegionDetails.ToString();
                        eBayDetailsDO.DetailID = detailID.ToString();
                        eBayDetailsDO.Description = row.Description;
                        // The text of RegionID becomes ExtraInfo, next to the region's
                        // Description.
                        eBayDetailsDO.ExtraInfo = row.RegionID.ToString();
                        eBayDetailsDO.Version = row.DetailVersion;
                        eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                        // Collect results (add objects to the list)
                        eBayDetailsDOColl.Add(eBayDetailsDO);
                    }
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/RegionOfOriginDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessRegionOfOriginDetails(SiteCodeType eBaySiteId, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // Each RegionOfOriginDetails entry becomes one row.
            if (apiResponse.RegionOfOriginDetails != null)
            {
                var detailID = 0;
                foreach (var row in apiResponse.RegionOfOriginDetails)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = eBaySiteId.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.RegionOfOriginDetails.ToString();
                    eBayDetailsDO.DetailID = detailID.ToString();
                    eBayDetailsDO.Description = row.Description;
                    // The text of the RegionOfOrigin value becomes ExtraInfo.
                    eBayDetailsDO.ExtraInfo = row.RegionOfOrigin.ToString();
                    eBayDetailsDO.Version = row.DetailVersion;
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/ReturnPolicyDetails
        /// </summary>
        /// <param name="siteCode"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessReturnPolicyDetails(SiteCodeType siteCode, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // Save record to database
            MySqlResponseType dbResponse;
            // Return policies go as a whole, together with the site code, to
            // DbManager.SaveeBayReturnPolicies instead of becoming generic rows. The section is
            // passed as received.
            DbManager.SaveeBayReturnPolicies(out dbResponse, siteCode, apiResponse.ReturnPolicyDetails);

            // The returned collection is always empty, so this section adds nothing to the rows
            // that SaveeBayDetails stores.
            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/ShippingCategoryDetails
        /// </summary>
        /// <param name="siteCode"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessShippingCategoryDetails(SiteCodeType siteCode, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // Each ShippingCategoryDetails entry becomes one row.
            if (apiResponse.ShippingCategoryDetails != null)
            {
                var detailID = 0;
                foreach (var row in apiResponse.ShippingCategoryDetails)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = siteCode.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.ShippingCategoryDetails.ToString();
                    eBayDetailsDO.DetailID = detailID.ToString();
                    eBayDetailsDO.Description = row.Description;
                    // The text of the ShippingCategory value becomes ExtraInfo.
                    eBayDetailsDO.ExtraInfo = row.ShippingCategory.ToString();
                    eBayDetailsDO.Version = row.DetailVersion;
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/ShippingLocationDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessShippingLocationDetails(SiteCodeType eBaySiteId, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // Each ShippingLocationDetails entry becomes one row.
            if (apiResponse.ShippingLocationDetails != null)
            {
                var detailID = 0;
                foreach (var row in apiResponse.ShippingLocationDetails)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = eBaySiteId.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.ShippingLocationDetails.ToString();
                    eBayDetailsDO.DetailID = detailID.ToString();
                    eBayDetailsDO.Description = row.Description;
                    // The text of the ShippingLocation value becomes ExtraInfo, next to its
                    // Description.
                    eBayDetailsDO.ExtraInfo = row.ShippingLocation.ToString();
                    eBayDetailsDO.Version = row.DetailVersion;
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/ShippingPackageDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessShippingPackageDetails(SiteCodeType eBaySiteId, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // Each ShippingPackageDetails entry becomes one row of four package values.
            if (apiResponse.ShippingPackageDetails != null)
            {
                var detailID = 0;
                foreach (var row in apiResponse.ShippingPackageDetails)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = eBaySiteId.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.ShippingPackageDetails.ToString();
                    eBayDetailsDO.DetailID = detailID.ToString();
                    eBayDetailsDO.Description = row.Description;
                    // With illustrative values this reads
                    // "DefaultValue=True;|;DimensionsSupported=False;|;PackageID=5;|;ShippingPackage=X",
                    // always in this order.
                    eBayDetailsDO.ExtraInfo = "DefaultValue=" + row.DefaultValue.ToString() + ";|;" + "DimensionsSupported=" + row.DimensionsSupported.ToString() + ";|;" + "PackageID=" + row.PackageID.ToString() + ";|;" + "ShippingPackage=" + row.ShippingPackage.ToString();
                    eBayDetailsDO.Version = row.DetailVersion;
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/ShippingServiceDetails
        /// </summary>
        /// <param name="siteCode"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessShippingServiceDetails(SiteCodeType siteCode, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // This section is checked for null before saving, so an absent section causes no
            // database call.
            if (apiResponse.ShippingServiceDetails != null)
            {
                MySqlResponseType dbResponse;
                // The whole ShippingServiceDetails array is saved together with the site code by a
                // dedicated DbManager method.
                DbManager.SaveeBayShippingServices(out dbResponse, siteCode, apiResponse.ShippingServiceDetails);
            }

            // Always empty, so this section contributes no generic rows.
            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/ShippingServiceDeprecationDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="shippingServiceDetails"></param>
        /// <param name="parentDetails"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessShippingService_DeprecationDetails_Details(SiteCodeType eBaySiteId, ShippingServiceDetailsType shippingServiceDetails, eBayDetailsDOType parentDetails)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // Builds child rows for one shipping service's deprecation entries. parentDetails must
            // be a non-null row that already carries DetailType and DetailID, because both are
            // read for every child.
            if (shippingServiceDetails.DeprecationDetails != null)
            {
                var detailID = 0;
                foreach (var row in shippingServiceDetails.DeprecationDetails)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = eBaySiteId.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.ShippingServiceDetails_DeprecationDetails.ToString();
                    // The child DetailID embeds its parent. The second deprecation entry under a
                    // parent with DetailType "ShippingServiceDetails" and DetailID "7" gets
                    // "2->ShippingServiceDetails:7", which keeps child IDs distinct across
                    // parents.
                    eBayDetailsDO.DetailID = detailID.ToString() + "->" + parentDetails.DetailType + ":" + parentDetails.DetailID;
                    eBayDetailsDO.Description = null;
                    // The new object's ExtraInfo is used as a prefix; C# concatenation treats a
                    // null prefix as empty. Unlike other sections, this value ends with a trailing
                    // ";|;".
                    eBayDetailsDO.ExtraInfo = eBayDetailsDO.ExtraInfo + "AnnouncementStartTime=" + row.AnnouncementStartTime.ToString() + ";|;" + "EventTime=" + row.EventTime.ToString() + ";|;" + "MessageType=" + row.MessageType.ToString() + ";|;";
                    // Version and UpdateTime come from the parent shipping service, not the
                    // deprecation row, so all children of one service share them.
                    eBayDetailsDO.Version = shippingServiceDetails.DetailVersion;
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(shippingServiceDetails.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/ShippingServicePackageDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="shippingServiceDetails"></param>
        /// <param name="parentDetails"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessShippingService_ShippingServicePackageDetails_Details(SiteCodeType eBaySiteId, ShippingServiceDetailsType shippingServiceDetails, eBayDetailsDOType parentDetails)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // Same parent-child scheme as the deprecation helper, applied to the service's package
            // entries.
            if (shippingServiceDetails.ShippingServicePackageDetails != null)
            {
                var detailID = 0;
                foreach (var row in shippingServiceDetails.ShippingServicePackageDetails)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = eBaySiteId.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.ShippingServiceDetails_ShippingServicePackageDetails.ToString();
                    // The first package entry under parent "ShippingServiceDetails" with DetailID
                    // "7" gets "1->ShippingServiceDetails:7".
                    eBayDetailsDO.DetailID = detailID.ToString() + "->" + parentDetails.DetailType + ":" + parentDetails.DetailID;
                    eBayDetailsDO.Description = null;
                    // With illustrative values this reads "DimensionsRequired=True;|;Name=X", with
                    // no trailing separator.
                    eBayDetailsDO.ExtraInfo = eBayDetailsDO.ExtraInfo + "DimensionsRequired=" + row.DimensionsRequired.ToString() + ";|;" + "Name=" + row.Name.ToString();
                    // As with deprecation rows, the version and time belong to the parent service
                    // and are shared by its package rows.
                    eBayDetailsDO.Version = shippingServiceDetails.DetailVersion;
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(shippingServiceDetails.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/SiteDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessSiteDetails(SiteCodeType eBaySiteId, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // Each SiteDetails entry becomes one row.
            if (apiResponse.SiteDetails != null)
            {
                var detailID = 0;
                foreach (var row in apiResponse.SiteDetails)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = eBaySiteId.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.SiteDetails.ToString();
                    eBayDetailsDO.DetailID = detailID.ToString();
                    eBayDetailsDO.Description = null;
                    // The SiteID column holds the requested site, while ExtraInfo names the site
                    // listed in this entry. Each listed site gets its own row under every
                    // requested site.
                    eBayDetailsDO.ExtraInfo = "Site=" + row.Site.ToString() + ";|;" + "SiteID=" + row.SiteID.ToString();
                    eBayDetailsDO.Version = row.DetailVersion;
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/TaxJurisdiction
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessTaxJurisdiction(SiteCodeType eBaySiteId, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // Each TaxJurisdiction entry becomes one row.
            if (apiResponse.TaxJurisdiction != null)
            {
                var detailID = 0;
                foreach (var row in apiResponse.TaxJurisdiction)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = eBaySiteId.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.TaxJurisdiction.ToString();
                    eBayDetailsDO.DetailID = detailID.ToString();
                    eBayDetailsDO.Description = null;
                    // The jurisdiction's ID and name are stored as two pairs, for example
                    // "JurisdictionID=A;|;JurisdictionName=B".
                    eBayDetailsDO.ExtraInfo = "JurisdictionID=" + row.JurisdictionID.ToString() + ";|;" + "JurisdictionName=" + row.JurisdictionName.ToString();
                    eBayDetailsDO.Version = row.DetailVersion;
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/TimeZoneDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessTimeZoneDetails(SiteCodeType eBaySiteId, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // Each TimeZoneDetails entry becomes one row of six values.
            if (apiResponse.TimeZoneDetails != null)
            {
                var detailID = 0;
                foreach (var row in apiResponse.TimeZoneDetails)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = eBaySiteId.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.TimeZoneDetails.ToString();
                    eBayDetailsDO.DetailID = detailID.ToString();
                    eBayDetailsDO.Description = null;
                    // DaylightSavingsLabel and DaylightSavingsOffset are concatenated directly, so
                    // a null value there becomes empty text. The others go through ToString, and
                    // the six pairs appear in this fixed order.
                    eBayDetailsDO.ExtraInfo = "DaylightSavingsInEffect=" + row.DaylightSavingsInEffect.ToString() + ";|;" + "DaylightSavingsLabel=" + row.DaylightSavingsLabel + ";|;" + "DaylightSavingsOffset=" + row.DaylightSavingsOffset + ";|;" + "StandardLabel=" + row.StandardLabel.ToString() + ";|;" + "StandardOffset=" + row.StandardOffset.ToString() + ";|;" + "TimeZoneID=" + row.TimeZoneID.ToString();
                    eBayDetailsDO.Version = row.DetailVersion;
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/UnitOfMeasurementDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessUnitOfMeasurementDetails(SiteCodeType eBaySiteId, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // Each UnitOfMeasurementDetails entry becomes one row that lists its units twice,
            // first by suggested text and then by alternate texts.
            if (apiResponse.UnitOfMeasurementDetails != null)
            {
                var detailID = 0;
                foreach (var row in apiResponse.UnitOfMeasurementDetails)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = eBaySiteId.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.UnitOfMeasurementDetails.ToString();
                    eBayDetailsDO.DetailID = detailID.ToString();
                    eBayDetailsDO.Description = null;
                    // Starts from empty text, not null, so a row with no units stores "" in
                    // ExtraInfo.
                    eBayDetailsDO.ExtraInfo = string.Empty;

                    // isFirst puts ";|;" between entries but not before the first one. It is reset
                    // before the second pass.
                    var isFirst = true;
                    // Both passes run only when the row has at least one unit; otherwise ExtraInfo
                    // stays "".
                    if (row.UnitOfMeasurement != null && row.UnitOfMeasurement.Length > 0)
                    {
                        // First pass: the suggested text of each unit, in array order.
                        eBayDetailsDO.ExtraInfo += "SuggestedTexts=";
                        foreach (var row2 in row.UnitOfMeasurement)
                        {
                            if (isFirst)
                            {
                                isFirst = false;
                            }
                            else
                            {
                                eBayDetailsDO.ExtraInfo += ";|;";
                            }

                            eBayDetailsDO.ExtraInfo += row2.SuggestedText;
                        }

                        // "||" separates the suggested-text list from the alternate-text list. It
                        // differs from the ";|;" separator used between items.
                        eBayDetailsDO.ExtraInfo += "||";
                        isFirst = true;

                        // The second pass walks the units in the same order, so the Nth entry of
                        // each list belongs to the same unit.
                        eBayDetailsDO.ExtraInfo += "AlternateTexts=";
                        foreach (var row2 in row.UnitOfMeasurement)
                        {
                            if (isFirst)
                            {
                                isFirst = false;
                            }
                            else
                            {
                                eBayDetailsDO.ExtraInfo += ";|;";
                            }

                            // A unit without alternate texts leaves an empty entry between
                            // separators.
                            if (row2.AlternateText != null)
                            {
                                foreach (var alternateText in row2.AlternateText)
                                {
                                    // Each alternate text is followed by a comma, and the trim
                                    // below removes the final one.
                                    eBayDetailsDO.ExtraInfo = eBayDetailsDO.ExtraInfo + alternateText + ",";
                                }
                            }

                            // TrimEnd acts on the whole accumulated string and removes every
                            // trailing comma, including one that ended an alternate text itself.
                            // For example, units ("kg", alternates "kilogram" and "kilo") and
                            // ("g", none) give
                            // "SuggestedTexts=kg;|;g||AlternateTexts=kilogram,kilo;|;".
                            eBayDetailsDO.ExtraInfo = eBayDetailsDO.ExtraInfo.TrimEnd(",".ToCharArray());
                        }
                    }

                    // Version and time come from the row, not from its individual units.
                    eBayDetailsDO.Version = row.DetailVersion;
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/URLDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessURLDetails(SiteCodeType eBaySiteId, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // Each URLDetails entry becomes one row.
            if (apiResponse.URLDetails != null)
            {
                var detailID = 0;
                foreach (var row in apiResponse.URLDetails)
                {
                    detailID++;
                    var eBayDetailsDO = new eBayDetailsDOType();
                    eBayDetailsDO.SiteID = eBaySiteId.ToString();
                    eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.URLDetails.ToString();
                    eBayDetailsDO.DetailID = detailID.ToString();
                    eBayDetailsDO.Description = null;
                    // The address and its type are stored as two pairs, "URL=...;|;URLType=...".
                    eBayDetailsDO.ExtraInfo = "URL=" + row.URL.ToString() + ";|;" + "URLType=" + row.URLType.ToString();
                    eBayDetailsDO.Version = row.DetailVersion;
                    eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                    // Collect results (add objects to the list)
                    eBayDetailsDOColl.Add(eBayDetailsDO);
                }
            }

            return eBayDetailsDOColl;
        }

        /// <summary>
        /// /1/VariationDetails
        /// </summary>
        /// <param name="eBaySiteId"></param>
        /// <param name="apiResponse"></param>
        /// <returns></returns>
        private MyObservableCollection<eBayDetailsDOType> ProcessVariationDetails(SiteCodeType eBaySiteId, GeteBayDetailsResponseType apiResponse)
        {
            // Create holding list (i.e. List that can also be used like an AddRange method)
            var eBayDetailsDOColl = new MyObservableCollection<eBayDetailsDOType>();

            // VariationDetails is one object, not an array, so this section yields at most one
            // row, always with DetailID "1".
            if (apiResponse.VariationDetails != null)
            {
                var detailID = 0;
                var row = apiResponse.VariationDetails;
                detailID++;
                var eBayDetailsDO = new eBayDetailsDOType();
                eBayDetailsDO.SiteID = eBaySiteId.ToString();
                eBayDetailsDO.DetailType = eBayDetailsDetailTypeEnum.VariationDetails.ToString();
                eBayDetailsDO.DetailID = detailID.ToString();
                eBayDetailsDO.Description = null;
                // The three variation limits are stored as pairs joined by ";|;", for example
                // "MaxNamesPerVariationSpecificsSet=5;|;MaxValuesPerVariationSpecificsSetName=30;|;MaxVariationsPerItem=250"
                // with illustrative values.
                eBayDetailsDO.ExtraInfo = "MaxNamesPerVariationSpecificsSet=" + row.MaxNamesPerVariationSpecificsSet.ToString() + ";|;" + "MaxValuesPerVariationSpecificsSetName=" + row.MaxValuesPerVariationSpecificsSetName.ToString() + ";|;" + "MaxVariationsPerItem=" + row.MaxVariationsPerItem.ToString();
                eBayDetailsDO.Version = row.DetailVersion;
                eBayDetailsDO.UpdateTime = UtilsType.UtcToLocalDate(row.UpdateTime);

                // Collect results (add objects to the list)
                eBayDetailsDOColl.Add(eBayDetailsDO);
            }

            return eBayDetailsDOColl;
        }

        #endregion
    }
}
