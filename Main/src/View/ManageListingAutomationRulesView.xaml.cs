/*
 * Only loads the listing automation rules screen's XAML layout; the constructor does nothing else.
 */
using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ManageListingAutomationRulesView.xaml
    /// </summary>
    public partial class ManageListingAutomationRulesView : UserControl
    {
        public ManageListingAutomationRulesView()
        {
            InitializeComponent();
        }
    }
}
