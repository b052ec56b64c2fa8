using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ManageConsignorPoliciesView.xaml
    /// </summary>
    public partial class ManageConsignorPoliciesView : UserControl
    {
        public ManageConsignorPoliciesView()
        {
            InitializeComponent();
        }
    }
}
