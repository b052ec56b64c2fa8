using System.Windows;
using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for PickTicketReportDoc.xaml
    /// </summary>
    public partial class PickTicketReportDoc : UserControl
    {
        public PickTicketReportDoc()
        {
            // Builds the controls declared in PickTicketReportDoc.xaml; no other code-behind.
            InitializeComponent();
        }
    }
}
