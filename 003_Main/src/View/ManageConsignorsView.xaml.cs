using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ManageConsignorsView.xaml
    /// </summary>
    public partial class ManageConsignorsView : UserControl
    {
        public ManageConsignorsView()
        {
            InitializeComponent();
        }
    }
}
