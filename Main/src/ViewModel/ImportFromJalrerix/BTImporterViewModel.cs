/*
 * Provides a shared base for import view models that read from a separate database through the
 * static btDbManager. The constructor records the import-new-only setting, creates the status
 * object that subclasses update, and loads the whole OrgTemplates table once. The lookup helpers
 * turn numeric IDs into site codes, subscribed user IDs and buyer user IDs, and return an empty
 * string when nothing matches.
 */
using System.Data.Common;
using System.Linq;
using System.Data;

namespace Main.ViewModel.ImportFromJalrerix
{
    public class BTImporterViewModel : BaseViewModel
    {
        DataTable _btOrgTemplates; //Cached copy of the Jalrerix OrgTemplates table for quick lookups

        /// <summary>
        /// Static, so one manager is shared by every instance and subclass; it must be assigned
        /// before any instance is built, because the constructor queries through it.
        /// </summary>
        static Main.DatabaseManager.BaseDatabaseManagerType _btDbManager;
        public static Main.DatabaseManager.BaseDatabaseManagerType btDbManager
        {
            get
            {
                return _btDbManager;
            }
            set
            {
                _btDbManager = value;
            }
        }

        ShowStatusOfImportFromJalrerixViewModel _statusObj;
        public ShowStatusOfImportFromJalrerixViewModel StatusObj
        {
            get
            {
                return _statusObj;
            }
            private set
            {
                _statusObj = value;
            }
        }
        bool _importNewOnly;
        public bool ImportNewOnly
        {
            get
            {
                return _importNewOnly;
            }
            set
            {
                _importNewOnly = value;
            }
        }

        /// <summary>
        /// StatusObj is created here, so subclass constructors can set its title once this base
        /// constructor returns.
        /// </summary>
        public BTImporterViewModel(BaseViewModel owner, bool importNewOnly)
            : base(owner) //calls base class constructor
        {
            //Save the settings
            ImportNewOnly = importNewOnly;

            //Start up the status object
            StatusObj = new ShowStatusOfImportFromJalrerixViewModel(this);

            //Cache the OrgTemplates table
            CacheBTOrgTemplatesTable();
        }

        /// <summary>
        /// The constructor passes no connection or transaction, so the cache is loaded with the
        /// defaults.
        /// </summary>
        private void CacheBTOrgTemplatesTable(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlQuery = "SELECT * FROM OrgTemplates";
            _btOrgTemplates = btDbManager.ExecuteSelectSQL(sqlQuery, null, dbConnection, dbTransaction, true);
        }

        #region Data Lookup/Transformation

        /// <summary>
        /// Site ID 14 depends on isMotors: true gives eBayMotors and false gives US. An unmapped ID
        /// such as 5 gives an empty string.
        /// </summary>
        protected string GetSiteFromBTSiteID(int btSiteID, bool isMotors)
        {
            if (btSiteID == 0) return eBayAPIManager.ebaySvc.SiteCodeType.US.ToString();
            else if (btSiteID == 1) return eBayAPIManager.ebaySvc.SiteCodeType.Canada.ToString();
            else if (btSiteID == 2) return eBayAPIManager.ebaySvc.SiteCodeType.UK.ToString();
            else if (btSiteID == 3) return eBayAPIManager.ebaySvc.SiteCodeType.Australia.ToString();
            else if (btSiteID == 14)
            {
                if (isMotors) return eBayAPIManager.ebaySvc.SiteCodeType.eBayMotors.ToString();
                else return eBayAPIManager.ebaySvc.SiteCodeType.US.ToString();
            }
            else return string.Empty;
        }

        protected string DecodeBTOrgTemplateID(int btOrgTemplateID)
        {
            // Filters the cached table in memory and uses the first matching row; a non-string
            // SubscribedUserID yields null through the as cast.
            DataRow[] foundRows = _btOrgTemplates.Select(string.Format("OrgTemplateID = {0}", btOrgTemplateID));
            if ((foundRows == null) || (foundRows.Length == 0)) return string.Empty;
            else return foundRows[0]["SubscribedUserID"] as string;
        }


        protected string DecodeBTBuyerID(int btBuyerID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlQuery = "SELECT * FROM Buyers WHERE BuyerID = @p1";
            DbParameter[] parameters = btDbManager.GetDbParameters(1);
            parameters[0].Value = btBuyerID;
            // A null result or zero rows returns an empty string; otherwise the first row's
            // eBayUserId is returned, or null if it is not a string.
            DataTable btBuyers = btDbManager.ExecuteSelectSQL(sqlQuery, parameters, dbConnection, dbTransaction, true);
            if ((btBuyers == null) || (btBuyers.Rows.Count == 0)) return string.Empty;
            else return btBuyers.Rows[0]["eBayUserId"] as string;
        }

        #endregion 
    }
}
