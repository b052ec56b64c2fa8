using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SelectStorageLocationsView.xaml
    /// </summary>
    public partial class SelectStorageLocationsView : UserControl
    {
        public SelectStorageLocationsView()
        {
            InitializeComponent();
        }
    }
}
