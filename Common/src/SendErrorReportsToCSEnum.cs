/*
 * Error-report sending choices; Automatically is an alias that shares its value with Automatic.
 */
namespace Common
{
    public enum SendErrorReportsToCSEnum
    {
        Automatic,
        Prompt,
        Never,
        NotSet,
        Automatically = Automatic
    }

}
