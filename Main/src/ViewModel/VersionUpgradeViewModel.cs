using System;
using Common;

namespace Main.ViewModel
{
    /// <summary>
    /// Brings a database made by an older version of the application up to the present one. The
    /// tables added since are created (a table that exists is left as it is); the caller then
    /// stores the new version.
    /// </summary>
    public class VersionUpgradeViewModel : BaseViewModel
    {
        public VersionUpgradeViewModel(BaseViewModel owner)
            : base(owner)
        {
            UseCaseResponse = new UseCaseResponseType();
        }

        public UseCaseResponseType UseCaseResponse { get; private set; }

        /// <summary>
        /// Upgrades the database from the version given.
        /// </summary>
        public void HandleVersionUpgrade(int dbMajor, int dbMinor, int dbBuild)
        {
            LogManagerType.LogInfo(LogManager, "Upgrading database from version " + dbMajor + "." + dbMinor + "." + dbBuild);
            try
            {
                DbManager.CreateAllTables();
            }
            catch (Exception ex)
            {
                LogManagerType.LogException(LogManager, ex);
                UseCaseResponse.AddErrorMessage("The database could not be upgraded: " + ex.Message);
            }
        }
    }
}
