/*
 * Supplies the listings tile of the dashboard: eleven numbered items, each with a count and a
 * drill-down list of listings. SetCount turns an item's numeric id into a count read from the
 * shared mapOfCountIDEnumToDashboardDOObj lookup, and gives zero when that lookup has no entry.
 * DisplayDetailsForSelectedDashboardItem turns the selected item's id into a query. Each detail
 * method builds a SQL where clause, mostly from DbManager helpers, fills a positional parameter
 * list with any timestamps followed by the optional site code, and passes both to ShowListings.
 * The ids in the constructor, the switch in SetCount and the if chain for details must stay in
 * step.
 */
using System.Collections.Generic;
using System;
using Main.Helper;
using Main.DataObject;
using Main.Model;
using Common;

namespace Main.ViewModel
{
    #region ListingDashboardWidgetViewModel
    /// <summary>
    /// Each item's DashboardDOID is the single key used both for its count and for its detail
    /// query, so a new item needs a new id in all three places.
    /// </summary>
    public class ListingsDashboardWidgetViewModel : DashboardWidgetViewModel
    {
        /// <summary>
        /// Registers items 1 to 11 in the order they are added.
        /// </summary>
        public ListingsDashboardWidgetViewModel(DashboardViewModel owner)
            : base(owner, 3, "Listings")
        {
            // Every item starts with the two zero values shown; SetCount later overwrites ObjCount
            // with the looked-up count.
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 1, "All listings", 0, 0m));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 2, "Active listings", 0, 0m));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 3, "Ended listings", 0, 0m));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 4, "Scheduled listings", 0, 0m));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 5, "Scheduling Errors - So far", 0, 0m));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 6, "Active Listings with Bids", 0, 0m));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 7, "Listings this month that resulted in a Sale", 0, 0m));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 8, "Listings with Best Offers", 0, 0m));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 9, "Active Listings hidden from eBay search", 0, 0m));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 10, "Listings with automation rules", 0, 0m));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 11, "Active Listings using outdated product description", 0, 0m));
        }

        /// <summary>
        /// Maps the item's id to one of the count helpers below. An id outside 1 to 11 falls
        /// through with count still 0, so ObjCount is set to zero rather than left unchanged.
        /// </summary>
        protected override void SetCount(DashboardWidgetDO dashboardDO)
        {
            long count = 0;

            switch (dashboardDO.DashboardDOID)
            {
                case 1:
                    count = GetCountOfListings();
                    break;

                case 2:
                    count = GetCountOfActiveListings();
                    break;

                case 3:
                    count = GetCountOfEndedListings();
                    break;

                case 4:
                    count = GetCountOfScheduledListings();
                    break;

                case 5:
                    count = GetCountOfWLSchedulingErrorsSoFar();
                    break;

                case 6:
                    count = GetCountOfActiveListingsWithBids();
                    break;

                case 7:
                    count = GetCountOfListingsEndedThisMonthWithSale();
                    break;

                case 8:
                    count = GetCountOfListingsWithBestOffer();
                    break;

                case 9:
                    count = GetCountOfActiveListingsHiddenFromeBaySearch();
                    break;

                case 10:
                    count = GetCountOfListingsWithPendingAutomationRules();
                    break;

                case 11:
                    count = GetCountOfListingsWithOutdatedProductDescription();
                    break;
            }

            dashboardDO.ObjCount = count;
        }

        /// <summary>
        /// Loads the rows for the selected item, then copies its ObjTitle into the owning
        /// dashboard's selected widget view. SelectedDashboardItem must be non-null and Owner must
        /// be a DashboardViewModel, because both are dereferenced without checks. An id outside 1
        /// to 11 loads nothing but still updates the title.
        /// </summary>
        protected override void DisplayDetailsForSelectedDashboardItem()
        {
            if (SelectedDashboardItem.DashboardDOID == 1)
            {
                GetListings();
            }
            else if (SelectedDashboardItem.DashboardDOID == 2)
            {
                GetActiveListings();
            }
            else if (SelectedDashboardItem.DashboardDOID == 3)
            {
                GetEndedListings();
            }
            else if (SelectedDashboardItem.DashboardDOID == 4)
            {
                GetScheduledListings();
            }
            else if (SelectedDashboardItem.DashboardDOID == 5)
            {
                GetWLSchedulingErrorsSoFar();
            }
            else if (SelectedDashboardItem.DashboardDOID == 6)
            {
                GetActiveListingsWithBids();
            }
            else if (SelectedDashboardItem.DashboardDOID == 7)
            {
                GetListingsEndedThisMonthWithSale();
            }
            else if (SelectedDashboardItem.DashboardDOID == 8)
            {
                GetListingsWithBestOffer();
            }
            else if (SelectedDashboardItem.DashboardDOID == 9)
            {
                GetActiveListingsHiddenFromeBaySearch();
            }
            else if (SelectedDashboardItem.DashboardDOID == 10)
            {
                GetListingsWithPendingAutomationRules();
            }
            else if (SelectedDashboardItem.DashboardDOID == 11)
            {
                GetListingsWithOutdatedProductDescription();
            }

            (Owner as DashboardViewModel).SelectedDashboardWidgetViewModelObj.ViewTitle = SelectedDashboardItem.ObjTitle;
        }

        /// <summary>
        /// Like the ten count helpers after it, looks up one CountIDEnum key and returns the stored
        /// Count. A missing key leaves idoObj null and yields 0, so a lookup that is not yet
        /// populated shows zero instead of throwing.
        /// </summary>
        private long GetCountOfListings()
        {
            DashboardDO idoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(DatabaseManager.CountIDEnum.Listings, out idoObj);
            if (idoObj == null)
            {
                return 0;
            }

            return idoObj.Count;
        }

        private long GetCountOfActiveListings()
        {
            DashboardDO idoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(DatabaseManager.CountIDEnum.ActiveListings, out idoObj);
            if (idoObj == null)
            {
                return 0;
            }

            return idoObj.Count;
        }

        private long GetCountOfEndedListings()
        {
            DashboardDO idoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(DatabaseManager.CountIDEnum.EndedListings, out idoObj);
            if (idoObj == null)
            {
                return 0;
            }

            return idoObj.Count;
        }

        private long GetCountOfScheduledListings()
        {
            DashboardDO idoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(DatabaseManager.CountIDEnum.ScheduledListings, out idoObj);
            if (idoObj == null)
            {
                return 0;
            }

            return idoObj.Count;
        }

        private long GetCountOfWLSchedulingErrorsSoFar()
        {
            DashboardDO idoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(DatabaseManager.CountIDEnum.WLSchedulingErrorsSoFar, out idoObj);
            if (idoObj == null)
            {
                return 0;
            }

            return idoObj.Count;
        }

        private long GetCountOfActiveListingsWithBids()
        {
            DashboardDO idoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(DatabaseManager.CountIDEnum.ActiveListingsWithBids, out idoObj);
            if (idoObj == null)
            {
                return 0;
            }

            return idoObj.Count;
        }

        private long GetCountOfListingsEndedThisMonthWithSale()
        {
            DashboardDO idoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(DatabaseManager.CountIDEnum.ListingsEndedThisMonthWithSale, out idoObj);
            if (idoObj == null)
            {
                return 0;
            }

            return idoObj.Count;
        }

        private long GetCountOfListingsWithBestOffer()
        {
            DashboardDO idoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(DatabaseManager.CountIDEnum.ListingsWithBestOffer, out idoObj);
            if (idoObj == null)
            {
                return 0;
            }

            return idoObj.Count;
        }

        private long GetCountOfActiveListingsHiddenFromeBaySearch()
        {
            DashboardDO idoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(DatabaseManager.CountIDEnum.ActiveListingsHiddenFromeBaySearch, out idoObj);
            if (idoObj == null)
            {
                return 0;
            }

            return idoObj.Count;
        }

        private long GetCountOfListingsWithPendingAutomationRules()
        {
            DashboardDO idoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(DatabaseManager.CountIDEnum.ListingsWithPendingAutomationRules, out idoObj);
            if (idoObj == null)
            {
                return 0;
            }

            return idoObj.Count;
        }

        private long GetCountOfListingsWithOutdatedProductDescription()
        {
            DashboardDO idoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(DatabaseManager.CountIDEnum.ListingsWithOutdatedProductDescription, out idoObj);
            if (idoObj == null)
            {
                return 0;
            }

            return idoObj.Count;
        }

        /// <summary>
        /// SiteCode goes both to the clause builder and, when set, into the parameter list, so the
        /// number of parameters follows the same null test in both places.
        /// </summary>
        private void GetListings()
        {
            // Build where clause
            string whereClause = DbManager.GetCountOfListingsWhereClause(SiteCode, false);

            // Build parameters for WHERE clause if any
            List<object> paramVals = new List<object>();

            if (SiteCode != null)
            {
                paramVals.Add(SiteCode.ToString());
            }

            // Show Listings
            ShowListings(whereClause, paramVals);
        }

        private void GetActiveListings()
        {
            // Build where clause
            string whereClause = DbManager.GetCountOfActiveListingsWhereClause(SiteCode);

            // Build parameters for WHERE clause if any
            List<object> paramVals = new List<object>();
            // The current UTC time is added twice, ahead of the site code. This gives two
            // timestamp parameters followed by the optional site, and reordering them would bind
            // values to the wrong positions.
            paramVals.Add(DateTime.UtcNow);
            paramVals.Add(DateTime.UtcNow);

            if (SiteCode != null)
            {
                paramVals.Add(SiteCode.ToString());
            }

            // Show Listings
            ShowListings(whereClause, paramVals);
        }

        private void GetEndedListings()
        {
            // Build where clause
            string whereClause = DbManager.GetCountOfEndedListingsWhereClause(SiteCode, false);

            // Build parameters for WHERE clause if any
            List<object> paramVals = new List<object>();
            // One UTC timestamp comes first and the site code, when present, second.
            paramVals.Add(DateTime.UtcNow);

            if (SiteCode != null)
            {
                paramVals.Add(SiteCode.ToString());
            }

            // Show Listings
            ShowListings(whereClause, paramVals);
        }

        private void GetScheduledListings()
        {
            // Build where clause
            string whereClause = DbManager.GetCountOfScheduledListingsWhereClause(SiteCode, false);

            // Build parameters for WHERE clause if any
            List<object> paramVals = new List<object>();
            // As with ended listings, a single UTC timestamp precedes the optional site code.
            paramVals.Add(DateTime.UtcNow);

            if (SiteCode != null)
            {
                paramVals.Add(SiteCode.ToString());
            }

            // Show Listings
            ShowListings(whereClause, paramVals);
        }

        private void GetWLSchedulingErrorsSoFar()
        {
            // Build where clause
            string whereClause = DbManager.GetCountOfWLSchedulingErrorsBetwwenDatesWhereClause(SiteCode, false);

            // Build parameters for WHERE clause if any
            List<object> paramVals = new List<object>();

            // The range runs from 1 January 1900 to the current local time, so it takes in every
            // error recorded up to now. Unlike the UtcNow values used elsewhere in this class, the
            // upper bound is local time. Both bounds go in ahead of the site code.
            DateTime dateSincePluginIsUsed = new DateTime(1900, 01, 01);
            DateTime dateUntilNow = DateTime.Now;

            paramVals.Add(dateSincePluginIsUsed);
            paramVals.Add(dateUntilNow);

            if (SiteCode != null)
            {
                paramVals.Add(SiteCode.ToString());
            }

            // Show Listings
            ShowListings(whereClause, paramVals);
        }

        /// <summary>
        /// Only the optional site code is supplied, so this clause is given no timestamp values.
        /// </summary>
        private void GetActiveListingsWithBids()
        {
            // Build where clause
            string whereClause = DbManager.GetCountOfActiveListingsWithBidsWhereClause(SiteCode, false);

            // Build parameters for WHERE clause if any
            List<object> paramVals = new List<object>();

            if (SiteCode != null)
            {
                paramVals.Add(SiteCode.ToString());
            }

            // Show Listings
            ShowListings(whereClause, paramVals);
        }

        /// <summary>
        /// Keeps listings whose eBayItemID appears among the distinct ItemID values of the
        /// Transactions table. That table is aliased by its own prefix and filtered by the clause
        /// from GetCountOfListingsEndedThisMonthWithSaleWhereClause, joined through the WHERE
        /// constant. The outer clause consists only of this IN subquery.
        /// </summary>
        private void GetListingsEndedThisMonthWithSale()
        {
            // Build where clause
            string whereClause = DatabaseManager.BaseDatabaseManagerType.GetTablePrefix(DatabaseManager.TableNamesEnum.Listing) + ".eBayItemID IN (" +
                                 "SELECT DISTINCT " + DatabaseManager.BaseDatabaseManagerType.GetTablePrefix(DatabaseManager.TableNamesEnum.Transactions) +
                                 ".ItemID FROM " + DatabaseManager.TableNamesEnum.Transactions.ToString() + " " +
                                 DatabaseManager.BaseDatabaseManagerType.GetTablePrefix(DatabaseManager.TableNamesEnum.Transactions) + " " + SharedNonUIConstantsType.WHERE + DbManager.GetCountOfListingsEndedThisMonthWithSaleWhereClause(SiteCode) +
                                 ")";

            // Build parameters for WHERE clause if any
            List<object> paramVals = new List<object>();
            // Builds midnight on the first day of the current month in local time, then converts
            // it to UTC. For example, at UTC+2, 1 March 00:00 local becomes the last day of
            // February at 22:00 UTC.
            DateTime startDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0);
            startDate = startDate.ToUniversalTime(); // Now this value is in conformance with eBay date format as returned by eBay WS calls.

            // The month start is the first parameter and the site code, when set, the second.
            paramVals.Add(startDate);

            if(SiteCode != null)
            {
                paramVals.Add(SiteCode.ToString());
            }

            // Show Listings
            ShowListings(whereClause, paramVals);
        }

        /// <summary>
        /// The subquery SQL comes whole from DbManager and is wrapped as an IN list on the listing
        /// table's eBayItemID column. The site code, when set, is its only parameter.
        /// </summary>
        private void GetListingsWithBestOffer()
        {
            string tablePrefix = DatabaseManager.BaseDatabaseManagerType.GetTablePrefix(DatabaseManager.TableNamesEnum.Listing);

            // Build where clause
            string whereClause = tablePrefix + ".eBayItemID IN (" + DbManager.SQLGetCountOfListingsWithBestOffer(SiteCode) + ")";

            // Build parameters for WHERE clause if any
            List<object> paramVals = new List<object>();

            if(SiteCode != null)
            {
                paramVals.Add(SiteCode.ToString());
            }

            // Show Listings
            ShowListings(whereClause, paramVals);
        }

        /// <summary>
        /// Same shape as the bids query: no timestamp, and the site code only when one is selected.
        /// </summary>
        private void GetActiveListingsHiddenFromeBaySearch()
        {
            // Build where clause
            string whereClause = DbManager.GetCountOfActiveListingsHiddenFromeBaySearchWhereClause(SiteCode, false);

            // Build parameters for WHERE clause if any
            List<object> paramVals = new List<object>();

            if (SiteCode != null)
            {
                paramVals.Add(SiteCode.ToString());
            }

            // Show Listings
            ShowListings(whereClause, paramVals);
        }

        /// <summary>
        /// Builds its clause inline rather than through DbManager. It selects listings that have at
        /// least one ListingRules row whose ExecutionTime is NULL, and a trailing AND joins this to
        /// a site test.
        /// </summary>
        private void GetListingsWithPendingAutomationRules()
        {
            string tablePrefix = DatabaseManager.BaseDatabaseManagerType.GetTablePrefix(DatabaseManager.TableNamesEnum.Listing);
            string whereClause = " " + tablePrefix + ".ListingID IN (" + 
                                 "SELECT ListingID FROM ListingRules WHERE ExecutionTime IS NULL) AND ";

            // With a site, appends a filter on l.Site bound to @p1. Without one, "1 = 1" completes
            // the dangling AND so the clause stays valid SQL and matches every row.
            if (SiteCode != null)
            {
                whereClause = whereClause + "l.Site = @p1";
            }
            else
            {
                whereClause = whereClause + "1 = 1";
            }

            List<object> paramVals = new List<object>();

            // The site code is the only value in the list, added under the same condition that
            // appended @p1.
            if (SiteCode != null)
            {
                paramVals.Add(SiteCode.ToString());
            }

            // Show Listings
            ShowListings(whereClause, paramVals);
        }

        private void GetListingsWithOutdatedProductDescription()
        {
            // Build where clause
            string whereClause = DbManager.GetCountOfListingsWithOutdatedProductDescriptionWhereClause(SiteCode, false);

            // Build parameters for WHERE clause if any
            List<object> paramVals = new List<object>();
            // Two UTC timestamps precede the optional site code, in the same order as for active
            // listings.
            paramVals.Add(DateTime.UtcNow);
            paramVals.Add(DateTime.UtcNow);

            if (SiteCode != null)
            {
                paramVals.Add(SiteCode.ToString());
            }

            // Show Listings
            ShowListings(whereClause, paramVals);
        }
    }
    #endregion
}
