/*
 * Action Center dashboard widget with three items: pending Best Offers to respond to, transactions
 * still needing feedback to be left, and transactions still waiting to receive feedback. Counts
 * come from the map supplied to the base class's Initialize. Each item's ID is paired with a fixed
 * CountIDEnum key, and the count defaults to zero when that key is missing. Selecting an item
 * builds a SQL filter and a parameter list for the current site. It passes them to the base
 * class's listing or transaction view and then titles that view after the item.
 */
using System;
using System.Collections.Generic;
using Main.Model;
using eBayAPIManager.ebaySvc;
using System.ComponentModel;
using Main.DatabaseManager;
using System.Windows;

namespace Main.ViewModel
{
    public class ActionCenterDashboardWidgetViewModel : DashboardWidgetViewModel
    {
        /// <summary>
        /// The item IDs 1 to 3 added here are the values that SetCount and
        /// DisplayDetailsForSelectedDashboardItem switch on, so a new item needs a branch in both.
        /// </summary>
        public ActionCenterDashboardWidgetViewModel(DashboardViewModel owner)
            : base(owner, 1, "Action Center")
        {
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 1, "Respond to Pending Best Offers", 0, 0));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 2, "Transactions yet to Leave feedback", 0, 0));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 3, "Transactions yet to receive feedback", 0, 0));
        }

        #region Process interface methods
        #region Set counts
        /// <summary>
        /// The base class's Initialize calls this for each item. An ID outside 1 to 3 leaves the
        /// count at zero.
        /// </summary>
        protected override void SetCount(DashboardWidgetDO dashboardDO)
        {
            long count = 0;

            if (dashboardDO.DashboardDOID == 1)    //  Pending best offers to respond to
                count = GetCountOfBestOffersToRespondTo();
            else if (dashboardDO.DashboardDOID == 2)   //  Transactions where feedback needs to be left
                count = GetCountOfTransactionsForWhichToLeaveFeedback();
            else if (dashboardDO.DashboardDOID == 3)   //  Transactions where feedback needs to be received
                count = GetCountOfTransactionsForWhichToReceiveFeedback();

            dashboardDO.ObjCount = count;
        }
        #endregion

        #region Display details
        /// <summary>
        /// Called from the base class's DoWork. The Get methods first replace the owner's selected
        /// view, so the title line below lands on the new view. For an ID outside 1 to 3 no view is
        /// replaced, and the title goes onto whichever view was already selected.
        /// </summary>
        protected override void DisplayDetailsForSelectedDashboardItem()
        {
            if (SelectedDashboardItem.DashboardDOID == 1)    //  Pending best offers to respond to
                GetBestOffersToRespondTo();
            else if (SelectedDashboardItem.DashboardDOID == 2)   //  Transactions where feedback needs to be left
                GetTransactionsForWhichToLeaveFeedback();
            else if (SelectedDashboardItem.DashboardDOID == 3)   //  Transactions where feedback needs to be received
                GetTransactionsForWhichToReceiveFeedback();

            (Owner as DashboardViewModel).SelectedDashboardWidgetViewModelObj.ViewTitle = SelectedDashboardItem.ObjTitle;
        }
        #endregion
        #endregion

        #region Utility methods
        /// <summary>
        /// A missing map entry reads as zero. The other two count helpers follow the same pattern,
        /// each with its own CountIDEnum key.
        /// </summary>
        private long GetCountOfBestOffersToRespondTo()
        {
            DataObject.DashboardDO dashboardDO = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(CountIDEnum.BestOffersToRespondTo, out dashboardDO);

            if (dashboardDO == null)
                return 0;

            return dashboardDO.Count;
        }

        private long GetCountOfTransactionsForWhichToLeaveFeedback()
        {
            DataObject.DashboardDO dashboardDO = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(CountIDEnum.TransactionsForWhichToLeaveFeedback, out dashboardDO);

            if (dashboardDO == null)
                return 0;

            return dashboardDO.Count;
        }

        private long GetCountOfTransactionsForWhichToReceiveFeedback()
        {
            DataObject.DashboardDO dashboardDO = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(CountIDEnum.TransactionsForWhichToReceiveFeedback, out dashboardDO);

            if (dashboardDO == null)
                return 0;

            return dashboardDO.Count;
        }
        #endregion

        #region Display details utility methods
        private void GetBestOffersToRespondTo()
        {
            // The Listing table prefix from the database manager qualifies the eBayItemID column
            // in the filter.
            string listingAlias = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Listing);

            string sqlWhere = listingAlias + ".eBayItemID IN (" + DbManager.SQLGetBestOffersToRespondTo(SiteCode) + ")";

            List<object> parameterValues = new List<object>();
            // The values go in a fixed order: the pending status, then the seller counter-offer
            // type, then the site only when one is set. The subquery is built from the same
            // SiteCode, so the list and the SQL change together.
            parameterValues.Add(BestOfferStatusCodeType.Pending.ToString());
            parameterValues.Add(eBayAPIManager.ebaySvc.BestOfferTypeCodeType.SellerCounterOffer.ToString());

            if (SiteCode != null)
            {
                parameterValues.Add(SiteCode.ToString());
            }

            ShowListings(sqlWhere, parameterValues);
        }

        private void GetTransactionsForWhichToLeaveFeedback()
        {
            // The where clause is built for the current SiteCode, and the site is its only
            // parameter. With no site the list stays empty.
            string sqlWhere = DbManager.GetCountOfTransactionsForWhichToLeaveFeedbackWhereClause(SiteCode);
            List<object> parameterValues = new List<object>();

            if (SiteCode != null)
            {
                parameterValues.Add(SiteCode.ToString());
            }

            ShowTransactions(sqlWhere, parameterValues);
        }

        private void GetTransactionsForWhichToReceiveFeedback()
        {
            // Same shape as the leave-feedback case, but using the receive-feedback clause.
            string sqlWhere = DbManager.GetCountOfTransactionsForWhichToReceiveFeedbackWhereClause(SiteCode);
            List<object> parameterValues = new List<object>();

            if (SiteCode != null)
            {
                parameterValues.Add(SiteCode.ToString());
            }

            ShowTransactions(sqlWhere, parameterValues);
        }
        #endregion
    }
}
