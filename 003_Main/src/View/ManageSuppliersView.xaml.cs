using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ManageSuppliersView.xaml
    /// </summary>
    public partial class ManageSuppliersView : UserControl
    {
        public ManageSuppliersView()
        {
            InitializeComponent();
        }
    }
}
