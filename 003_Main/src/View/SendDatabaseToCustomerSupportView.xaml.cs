using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SendDatabaseToCustomerSupportView.xaml
    /// </summary>
    public partial class SendDatabaseToCustomerSupportView : UserControl
    {
        public SendDatabaseToCustomerSupportView()
        {
            InitializeComponent();
        }
    }
}
