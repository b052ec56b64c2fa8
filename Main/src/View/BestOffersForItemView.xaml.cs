using System.Windows;
using System.Windows.Controls;

namespace Main.View {
    /// <summary>
    /// Interaction logic for BestOffersForItemView.xaml
    /// </summary>
    public partial class BestOffersForItemView : UserControl {
        /// <summary>
        /// Layout and bindings live in the XAML; this only loads them.
        /// </summary>
        public BestOffersForItemView() {
            InitializeComponent();
        }
    }
}
