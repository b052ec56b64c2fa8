using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SelectReasonForEndingListingView.xaml
    /// </summary>
    public partial class SelectReasonForEndingListingView : UserControl
    {
        public SelectReasonForEndingListingView()
        {
            // Loads and wires up the controls declared in the XAML markup.
            InitializeComponent();
        }
    }
}
