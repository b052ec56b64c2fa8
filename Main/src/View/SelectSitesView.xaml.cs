using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SelectSitesView.xaml
    /// </summary>
    public partial class SelectSitesView : UserControl
    {
        public SelectSitesView()
        {
            InitializeComponent();
        }
    }
}
