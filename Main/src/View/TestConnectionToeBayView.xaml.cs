namespace Main.View
{
    /// <summary>
    /// Interaction logic for TestConnectionToeBayView.xaml
    /// </summary>
    public partial class TestConnectionToeBayView
    {
        /// <summary>
        /// The base type comes from the XAML root, since none is given here.
        /// </summary>
        public TestConnectionToeBayView()
        {
            InitializeComponent();
        }
    }
}
