/*
 * Code-behind for the pick ticket report view; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for PickTicketReportView.xaml
    /// </summary>
    public partial class PickTicketReportView : UserControl
    {
        public PickTicketReportView()
        {
            InitializeComponent();
        }
    }
}
