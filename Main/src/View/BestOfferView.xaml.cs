using System.Windows;
using System.Windows.Controls;

namespace Main.View {
    /// <summary>
    /// Interaction logic for BestOfferView.xaml
    /// </summary>
    public partial class BestOfferView : UserControl {
        /// <summary>
        /// Layout and bindings live in the XAML; this only loads them.
        /// </summary>
        public BestOfferView() {
            InitializeComponent();
        }
    }
}
