using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SelectPaymentProfileView.xaml
    /// </summary>
    public partial class SelectPaymentProfileView : UserControl
    {
        public SelectPaymentProfileView()
        {
            InitializeComponent();
        }
    }
}
