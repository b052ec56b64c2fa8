using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ManageUsersView.xaml
    /// </summary>
    public partial class ManageUsersView : UserControl
    {
        public ManageUsersView()
        {
            InitializeComponent();
        }
    }
}
