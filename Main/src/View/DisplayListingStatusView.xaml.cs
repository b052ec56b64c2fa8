/*
 * Code-behind with no logic beyond loading the control's XAML layout in its constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Main.View {
    /// <summary>
    /// Interaction logic for DisplayListingStatusView.xaml
    /// </summary>
    public partial class DisplayListingStatusView : UserControl {
        public DisplayListingStatusView() {
            InitializeComponent();
        }
    }
}
