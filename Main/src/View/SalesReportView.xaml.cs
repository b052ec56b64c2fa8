using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SalesReportView.xaml
    /// </summary>
    public partial class SalesReportView : UserControl
    {
        public SalesReportView()
        {
            InitializeComponent();
        }
    }
}
