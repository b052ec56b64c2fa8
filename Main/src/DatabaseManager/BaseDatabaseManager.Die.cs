using System.Data.SqlClient;
using System.Data.Common;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
    }
}
