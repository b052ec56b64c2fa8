using System.Windows;
using System.Windows.Controls;

namespace Main.View {
    /// <summary>
    /// Interaction logic for ControlPanelView.xaml
    /// </summary>
    public partial class ControlPanelView : UserControl {
        /// <summary>
        /// Layout and bindings live in the XAML; this only loads them.
        /// </summary>
        public ControlPanelView() {
            InitializeComponent();
        }
    }
}
