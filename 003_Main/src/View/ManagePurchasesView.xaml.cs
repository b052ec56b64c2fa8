using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ManagePurchasesView.xaml
    /// </summary>
    public partial class ManagePurchasesView : UserControl
    {
        public ManagePurchasesView()
        {
            InitializeComponent();
        }
    }
}
