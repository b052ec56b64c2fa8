/*
 * Fills a dashboard widget with six order figures and, when one is chosen, lists the matching
 * order transactions. The constructor registers items with IDs 1 to 6. SetCount and
 * DisplayDetailsForSelectedDashboardItem switch on those same IDs, so each ID must stay paired
 * with its count getter and list query. Counts come from the inherited map of CountIDEnum to
 * DashboardDO. List queries pass only a where-clause fragment and ordered parameters to
 * ShowTransactions; the two month items put a UTC start-of-month value ahead of the site code, and
 * the two dispute items wrap their clause in a subquery over disputes.
 */
#region Using Directives

using Common;
using Main.DataObject;
using Main.DatabaseManager;
using Main.Model;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion Using Directives

namespace Main.ViewModel
{
    public class OrdersDashboardWidgetViewModel : DashboardWidgetViewModel
    {
        #region Constructor

        /// <summary>
        /// Passes 2 and the title to the base; each item starts with both numeric arguments at 0
        /// until SetCount runs.
        /// </summary>
        public OrdersDashboardWidgetViewModel(DashboardViewModel owner)
            : base(owner, 2, "Orders")
        {
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 1, "Orders Paid Not Shipped", 0, 0));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 2, "Orders Not Paid & Not Shipped", 0, 0));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 3, "Total Orders this month", 0, 0));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 4, "Amount Received against Orders this month", 0, 0));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 5, "Orders with disputes", 0, 0));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 6, "Orders with open disputes", 0, 0));
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// IDs outside 1 to 6 leave cnt at 0, so an unknown item shows zero.
        /// </summary>
        protected override void SetCount(DashboardWidgetDO dashboardDO)
        {
            long cnt = 0;

            switch (dashboardDO.DashboardDOID)
            {
                case 1:
                    cnt = GetCountOfAllPaidUnshippedOrders();
                    break;
                case 2:
                    cnt = GetCountOfAllUnPaidUnshippedOrders();
                    break;
                case 3:
                    cnt = GetCountOfOrdersThisMonth();
                    break;
                case 4:
                    cnt = GetCountOfOrdersForWhichPaymentReceivedThisMonth();
                    break;
                case 5:
                    cnt = GetCountOfOrdersWithDisputes();
                    break;
                case 6:
                    cnt = GetCountOfOrdersWithOpenDisputes();
                    break;
            }

            dashboardDO.ObjCount = cnt;
        }

        /// <summary>
        /// With no matching ID, no list is shown, but the view title is still taken from the
        /// selected item.
        /// </summary>
        protected override void DisplayDetailsForSelectedDashboardItem()
        {
            if (SelectedDashboardItem.DashboardDOID == 1)
            {
                GetAllPaidUnshippedOrders();
            }
            else if (SelectedDashboardItem.DashboardDOID == 2)
            {
                GetAllUnPaidUnshippedOrders();
            }
            else if (SelectedDashboardItem.DashboardDOID == 3)
            {
                GetOrdersThisMonth();
            }
            else if (SelectedDashboardItem.DashboardDOID == 4)
            {
                GetOrdersForWhichPaymentReceivedThisMonth();
            }
            else if (SelectedDashboardItem.DashboardDOID == 5)
            {
                GetOrdersWithDisputes();
            }
            else if (SelectedDashboardItem.DashboardDOID == 6)
            {
                GetOrdersWithOpenDisputes();
            }

            ((DashboardViewModel)Owner).SelectedDashboardWidgetViewModelObj.ViewTitle = SelectedDashboardItem.ObjTitle;
        }

        /// <summary>
        /// A missing key or a null stored value returns 0; the five getters below repeat this
        /// lookup with their own CountIDEnum keys.
        /// </summary>
        private long GetCountOfAllPaidUnshippedOrders()
        {
            DashboardDO dashboardDoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(CountIDEnum.AllPaidUnshippedOrders, out dashboardDoObj);

            if (dashboardDoObj == null)
            {
                return 0;
            }

            return dashboardDoObj.Count;
        }

        private long GetCountOfAllUnPaidUnshippedOrders()
        {
            DashboardDO dashboardDoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(CountIDEnum.AllUnPaidUnshippedOrders, out dashboardDoObj);

            if (dashboardDoObj == null)
            {
                return 0;
            }

            return dashboardDoObj.Count;
        }

        private long GetCountOfOrdersThisMonth()
        {
            DashboardDO dashboardDoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(CountIDEnum.OrdersThisMonth, out dashboardDoObj);

            if (dashboardDoObj == null)
            {
                return 0;
            }

            return dashboardDoObj.Count;
        }

        private long GetCountOfOrdersForWhichPaymentReceivedThisMonth()
        {
            DashboardDO dashboardDoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(CountIDEnum.OrdersForWhichPaymentReceivedThisMonth, out dashboardDoObj);

            if (dashboardDoObj == null)
            {
                return 0;
            }

            return dashboardDoObj.Count;
        }

        private long GetCountOfOrdersWithDisputes()
        {
            DashboardDO dashboardDoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(CountIDEnum.OrdersWithDisputes, out dashboardDoObj);

            if (dashboardDoObj == null)
            {
                return 0;
            }

            return dashboardDoObj.Count;
        }

        private long GetCountOfOrdersWithOpenDisputes()
        {
            DashboardDO dashboardDoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(CountIDEnum.OrdersWithOpenDisputes, out dashboardDoObj);

            if (dashboardDoObj == null)
            {
                return 0;
            }

            return dashboardDoObj.Count;
        }

        /// <summary>
        /// Unlike the message widget, this method builds only the where-clause fragment; it adds no
        /// SELECT or ORDER BY before handing it to ShowTransactions.
        /// </summary>
        private void GetAllPaidUnshippedOrders()
        {
            // The four trailing arguments are given fixed values for this list; only SiteCode
            // varies.
            string sql = DbManager.GetCountOfAllPaidUnshippedOrdersWhereClause(SiteCode, false, false, null, null);

            List<object> aoParameters = new List<object>();

            // The site name is the only parameter here, and it is added only when a site is
            // selected.
            if (SiteCode.HasValue == true)
            {
                aoParameters.Add(SiteCode.ToString());
            }

            ShowTransactions(sql, aoParameters);
        }

        private void GetAllUnPaidUnshippedOrders()
        {
            // Same fixed trailing arguments as the paid-unshipped list, with the unpaid clause.
            string sql = DbManager.GetCountOfAllUnPaidUnshippedOrdersWhereClause(SiteCode, false, false, null, null);

            List<object> aoParameters = new List<object>();

            if (SiteCode.HasValue == true)
            {
                aoParameters.Add(SiteCode.ToString());
            }

            ShowTransactions(sql, aoParameters);
        }

        private void GetOrdersThisMonth()
        {
            string sql = DbManager.GetCountOfOrdersThisMonthWhereClause(SiteCode);

            List<object> aoParameters = new List<object>();

            // Midnight on the first of the current month in local time, converted to UTC; at
            // UTC+2, for example, it becomes 22:00 UTC on the last day of the previous month.
            DateTime startOfMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0).ToUniversalTime();

            // The date is added before the site code, so the where clause's date placeholder must
            // come first when both are present.
            aoParameters.Add(startOfMonth);

            if (SiteCode.HasValue == true)
            {
                aoParameters.Add(SiteCode.ToString());
            }

            ShowTransactions(sql, aoParameters);
        }

        private void GetOrdersForWhichPaymentReceivedThisMonth()
        {
            string sql = DbManager.GetCountOfOrdersForWhichPaymentReceivedThisMonthWhereClause(SiteCode);

            List<object> aoParameters = new List<object>();

            // Same month start as in GetOrdersThisMonth, again passed ahead of the optional site
            // code.
            DateTime startOfMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0).ToUniversalTime();

            aoParameters.Add(startOfMonth);

            if (SiteCode.HasValue == true)
            {
                aoParameters.Add(SiteCode.ToString());
            }

            ShowTransactions(sql, aoParameters);
        }

        private void GetOrdersWithDisputes()
        {
            //Fetch the Line Item IDs from disputes
            string aliasA = Main.DatabaseManager.BaseDatabaseManagerType.GetTablePrefix(Main.DatabaseManager.TableNamesEnum.Disputes);
            // Each alias comes from GetTablePrefix; aliasA labels Disputes inside the subquery,
            // and aliasB qualifies the outer Transactions column.
            string aliasB = Main.DatabaseManager.BaseDatabaseManagerType.GetTablePrefix(Main.DatabaseManager.TableNamesEnum.Transactions);

            // Produces aliasB.OrderLineItemID IN (SELECT OrderLineItemID FROM Disputes aliasA
            // WHERE clause), so an order row is listed when its line item appears in a matching
            // dispute. The enum value contributes its member name as the table name.
            string sql = aliasB + ".OrderLineItemID IN (SELECT OrderLineItemID FROM " + TableNamesEnum.Disputes + " " + aliasA + SharedNonUIConstantsType.WHERE + DbManager.GetCountOfOrdersWithDisputesWhereClause(SiteCode) + ")";

            List<object> aoParameters = new List<object>();

            // When present, the site code serves the where clause nested inside the subquery.
            if (SiteCode.HasValue == true)
            {
                aoParameters.Add(SiteCode.ToString());
            }

            ShowTransactions(sql, aoParameters);
        }

        private void GetOrdersWithOpenDisputes()
        {
            //Fetch the Line Item IDs from disputes
            string aliasA = Main.DatabaseManager.BaseDatabaseManagerType.GetTablePrefix(Main.DatabaseManager.TableNamesEnum.Disputes);
            string aliasB = Main.DatabaseManager.BaseDatabaseManagerType.GetTablePrefix(Main.DatabaseManager.TableNamesEnum.Transactions);

            // Same subquery shape as GetOrdersWithDisputes, filtered by the open-disputes clause.
            string sql = aliasB + ".OrderLineItemID IN (SELECT OrderLineItemID FROM " + TableNamesEnum.Disputes + " " + aliasA + SharedNonUIConstantsType.WHERE + DbManager.GetCountOfOrdersWithOpenDisputesWhereClause(SiteCode) + ")";

            List<object> aoParameters = new List<object>();

            if (SiteCode.HasValue == true)
            {
                aoParameters.Add(SiteCode.ToString());
            }

            ShowTransactions(sql, aoParameters);
        }

        #endregion Methods
    }
}
