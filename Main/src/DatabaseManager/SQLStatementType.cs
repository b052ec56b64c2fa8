/*
 * Holds one SQL statement plus its session ID, completion percentage and owning view model.
 */
using Main.ViewModel;

namespace Main.DatabaseManager
{
    public class SQLStatementType
    {
        public string Sql;
        public long SessionId;
        public double PercentCompleted;
        public BaseViewModel Owner;

        public SQLStatementType(string sql)
        {
            this.Sql = sql;
        }
    }
}
