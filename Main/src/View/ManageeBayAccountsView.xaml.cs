using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ManageeBayAccountsView.xaml
    /// </summary>
    public partial class ManageeBayAccountsView : UserControl
    {
        public ManageeBayAccountsView()
        {
            InitializeComponent();
        }
    }
}
