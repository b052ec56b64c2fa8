using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ManageSalesView.xaml
    /// </summary>
    public partial class ManageSalesView : UserControl
    {
        public ManageSalesView()
        {
            InitializeComponent();
        }
    }
}
