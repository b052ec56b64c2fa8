/*
 * Three outcomes for an import: imported successfully, error, or skipped.
 */
namespace Main.ViewModel.ImportFromJalrerix
{
    public enum ImportStatus
    {
        SuccessfullyImported,
        Error,
        Skipped
    }
}
