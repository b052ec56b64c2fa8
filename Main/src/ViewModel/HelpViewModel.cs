namespace Main.ViewModel
{
    /// <summary>
    /// Shows the local help pages, installed in the Help folder beside the program.
    /// </summary>
    public class HelpViewModel : BaseViewModel
    {
        public HelpViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Help";
            HelpPath = "Help/index.html";
        }

        public string HelpPath { get; private set; }
    }
}
