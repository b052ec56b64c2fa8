using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ManageStorageLocationsView.xaml
    /// </summary>
    public partial class ManageStorageLocationsView : UserControl
    {
        public ManageStorageLocationsView()
        {
            InitializeComponent();
        }
    }
}
