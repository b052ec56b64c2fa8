namespace Main.View
{
    /// <summary>
    /// Interaction logic for TransactionView.xaml
    /// </summary>
    public partial class TransactionView
    {
        /// <summary>
        /// The base type comes from the XAML root, since none is given here.
        /// </summary>
        public TransactionView()
        {
            InitializeComponent();
        }
    }
}
