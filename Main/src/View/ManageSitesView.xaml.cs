using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ManageSitesView.xaml
    /// </summary>
    public partial class ManageSitesView : UserControl
    {
        public ManageSitesView()
        {
            InitializeComponent();
        }
    }
}
