using Main.DatabaseManager;

namespace Main.DataObject
{
    /// <summary>
    /// One dashboard count, as computed by the database manager and kept in DashboardCounts.
    /// </summary>
    public class DashboardDO
    {
        public CountIDEnum CountID { get; set; }
        public long Count { get; set; }
        public bool CountsAreSiteIndependent { get; set; }

        public DashboardDO(CountIDEnum countID, long count, bool countsAreSiteIndependent = false)
        {
            CountID = countID;
            Count = count;
            CountsAreSiteIndependent = countsAreSiteIndependent;
        }
    }
}
