/*
 * Fills a dashboard widget with five message counts and, when one is chosen, lists the matching
 * messages. The constructor registers the items with IDs 1 to 5. SetCount and
 * DisplayDetailsForSelectedDashboardItem both switch on those IDs, so each ID, its count getter
 * and its list query must stay paired. Counts are read from the inherited map of CountIDEnum to
 * DashboardDO rather than queried here. Each list query joins the messages view SQL, a WHERE
 * keyword, a site-filtered where clause from DbManager and a newest-first ordering, then hands it
 * with its parameters to ShowMyMessages.
 */
#region Using Directives

using Common;
using Main.DataObject;
using Main.DatabaseManager;
using Main.Model;
using System.Collections.Generic;

#endregion Using Directives

namespace Main.ViewModel
{
    public class MyMessagesDashboardWidgetViewModel : DashboardWidgetViewModel
    {
        #region Constructor

        /// <summary>
        /// Passes 5 and the title to the base; every item added below starts with both trailing
        /// numeric arguments at 0 until SetCount fills its count.
        /// </summary>
        public MyMessagesDashboardWidgetViewModel(DashboardViewModel owner)
            : base(owner, 5, "My Messages")
        {
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 1, "Messages received", 0, 0));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 2, "From eBay", 0, 0));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 3, "From members", 0, 0));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 4, "Unread", 0, 0));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 5, "Need to reply", 0, 0));
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// An ID outside 1 to 5 leaves cnt at 0, so such an item shows zero instead of failing.
        /// </summary>
        protected override void SetCount(DashboardWidgetDO dashboardDO)
        {
            long cnt = 0;

            switch (dashboardDO.DashboardDOID)
            {
                case 1:
                    cnt = GetCountOfAllMessages();
                    break;
                case 2:
                    cnt = GetCountOfAllMessagesFromeBay();
                    break;
                case 3:
                    cnt = GetCountOfAllMessagesFromMembers();
                    break;
                case 4:
                    cnt = GetCountOfAllUnreadMessages();
                    break;
                case 5:
                    cnt = GetCountOfAllUnrepliedMessages();
                    break;
            }

            dashboardDO.ObjCount = cnt;
        }

        /// <summary>
        /// An unmatched ID runs no query, but the owner's view title is still set from the selected
        /// item afterwards.
        /// </summary>
        protected override void DisplayDetailsForSelectedDashboardItem()
        {
            if (SelectedDashboardItem.DashboardDOID == 1)
            {
                GetAllMessages();
            }
            else if (SelectedDashboardItem.DashboardDOID == 2)
            {
                GetAllMessagesFromeBay();
            }
            else if (SelectedDashboardItem.DashboardDOID == 3)
            {
                GetAllMessagesFromMembers();
            }
            else if (SelectedDashboardItem.DashboardDOID == 4)
            {
                GetAllUnreadMessages();
            }
            else if (SelectedDashboardItem.DashboardDOID == 5)
            {
                GetAllUnrepliedMessages();
            }

            ((DashboardViewModel)Owner).SelectedDashboardWidgetViewModelObj.ViewTitle = SelectedDashboardItem.ObjTitle;
        }

        /// <summary>
        /// A missing key, or a null value stored under it, returns 0 rather than throwing; the four
        /// getters below differ only in the key they look up.
        /// </summary>
        private long GetCountOfAllMessages()
        {
            DashboardDO dashboardDoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(CountIDEnum.AllMessages, out dashboardDoObj);

            if (dashboardDoObj == null)
            {
                return 0;
            }

            return dashboardDoObj.Count;
        }

        private long GetCountOfAllMessagesFromeBay()
        {
            DashboardDO dashboardDoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(CountIDEnum.AllMessagesFromeBay, out dashboardDoObj);

            if (dashboardDoObj == null)
            {
                return 0;
            }

            return dashboardDoObj.Count;
        }

        private long GetCountOfAllMessagesFromMembers()
        {
            DashboardDO dashboardDoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(CountIDEnum.AllMessagesFromMembers, out dashboardDoObj);

            if (dashboardDoObj == null)
            {
                return 0;
            }

            return dashboardDoObj.Count;
        }

        private long GetCountOfAllUnreadMessages()
        {
            DashboardDO dashboardDoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(CountIDEnum.AllUnreadMessages, out dashboardDoObj);

            if (dashboardDoObj == null)
            {
                return 0;
            }

            return dashboardDoObj.Count;
        }

        private long GetCountOfAllUnrepliedMessages()
        {
            DashboardDO dashboardDoObj = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(CountIDEnum.AllUnrepliedMessages, out dashboardDoObj);

            if (dashboardDoObj == null)
            {
                return 0;
            }

            return dashboardDoObj.Count;
        }

        private void GetAllMessages()
        {
            // The result has the form view SQL + WHERE + clause + ORDER BY ReceiveDate DESC, which
            // puts the newest messages first.
            string sql = DbManager.GetMyMessagesViewSQL()
                        + SharedNonUIConstantsType.WHERE
                        + DbManager.GetCountOfAllMessagesWhereClause(SiteCode)
                        + " ORDER BY ReceiveDate DESC";

            // The parameter list must line up with the placeholders in the where clause built for
            // the same SiteCode; with no site selected the list stays empty.
            List<object> aoParameters = new List<object>();

            if (SiteCode.HasValue == true)
            {
                // ToString on a nullable that has a value gives the enum member name, which is
                // what gets passed.
                aoParameters.Add(SiteCode.ToString());
            }

            ShowMyMessages(sql, aoParameters);
        }

        /// <summary>
        /// Same shape as GetAllMessages, using the from-eBay where clause.
        /// </summary>
        private void GetAllMessagesFromeBay()
        {
            string sql = DbManager.GetMyMessagesViewSQL()
                        + SharedNonUIConstantsType.WHERE
                        + DbManager.GetCountOfAllMessagesFromeBayWhereClause(SiteCode)
                        + " ORDER BY ReceiveDate DESC";

            List<object> aoParameters = new List<object>();

            if (SiteCode.HasValue == true)
            {
                aoParameters.Add(SiteCode.ToString());
            }

            ShowMyMessages(sql, aoParameters);
        }

        /// <summary>
        /// Same shape, using the from-members where clause.
        /// </summary>
        private void GetAllMessagesFromMembers()
        {
            string sql = DbManager.GetMyMessagesViewSQL()
                        + SharedNonUIConstantsType.WHERE
                        + DbManager.GetCountOfAllMessagesFromMembersWhereClause(SiteCode)
                        + " ORDER BY ReceiveDate DESC";

            List<object> aoParameters = new List<object>();

            if (SiteCode.HasValue == true)
            {
                aoParameters.Add(SiteCode.ToString());
            }

            ShowMyMessages(sql, aoParameters);
        }

        /// <summary>
        /// Same shape, using the unread where clause.
        /// </summary>
        private void GetAllUnreadMessages()
        {
            string sql = DbManager.GetMyMessagesViewSQL()
                        + SharedNonUIConstantsType.WHERE
                        + DbManager.GetCountOfAllUnreadMessagesWhereClause(SiteCode)
                        + " ORDER BY ReceiveDate DESC";

            List<object> aoParameters = new List<object>();

            if (SiteCode.HasValue == true)
            {
                aoParameters.Add(SiteCode.ToString());
            }

            ShowMyMessages(sql, aoParameters);
        }

        /// <summary>
        /// Same shape, using the unreplied where clause; the site code is again the only parameter.
        /// </summary>
        private void GetAllUnrepliedMessages()
        {
            string sql = DbManager.GetMyMessagesViewSQL()
                        + SharedNonUIConstantsType.WHERE
                        + DbManager.GetCountOfAllUnrepliedMessagesWhereClause(SiteCode)
                        + " ORDER BY ReceiveDate DESC";

            List<object> aoParameters = new List<object>();

            if (SiteCode.HasValue == true)
            {
                aoParameters.Add(SiteCode.ToString());
            }

            ShowMyMessages(sql, aoParameters);
        }

        #endregion Methods
    }
}
