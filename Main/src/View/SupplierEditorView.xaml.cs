namespace Main.View
{
    /// <summary>
    /// Interaction logic for SupplierEditorView.xaml
    /// </summary>
    public partial class SupplierEditorView
    {
        /// <summary>
        /// The base type comes from the XAML root, since none is given here.
        /// </summary>
        public SupplierEditorView()
        {
            InitializeComponent();
        }
    }
}
