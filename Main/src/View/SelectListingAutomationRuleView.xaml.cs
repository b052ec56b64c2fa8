using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SelectListingAutomationRuleView.xaml
    /// </summary>
    public partial class SelectListingAutomationRuleView : UserControl
    {
        public SelectListingAutomationRuleView()
        {
            // Loads and wires up the controls declared in the XAML markup.
            InitializeComponent();
        }
    }
}
