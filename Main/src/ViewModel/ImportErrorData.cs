/*
 * Pairs a line number with an error message for one import problem; only code in the same assembly
 * can create or change it.
 */
namespace Main.ViewModel
{
    public class ImportErrorData
    {
        public int Linenum { get; internal set; }
        public string ErrorMessage { get; internal set; }

        internal ImportErrorData(int linenum, string errorMessage) {
            Linenum = linenum;
            ErrorMessage = errorMessage;
        }
    }
}
