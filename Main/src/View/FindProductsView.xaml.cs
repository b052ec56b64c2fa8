/*
 * On a double-click in the list, takes the DataContext as a FindProductsUsingShoppingViewModel and
 * runs its UseSelectedProductCommand with no parameter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Main.View {
    /// <summary>
    /// Interaction logic for FindProductsView.xaml
    /// </summary>
    public partial class FindProductsView : UserControl {
        public FindProductsView() {
            InitializeComponent();
        }

        /// <summary>
        /// Follows the same command path as the shopping search view, passing null as the
        /// parameter.
        /// </summary>
        private void ListView_MouseDoubleClick_1(object sender, MouseButtonEventArgs e) {
            ViewModel.FindProductsUsingShoppingViewModel viewModel = this.DataContext as ViewModel.FindProductsUsingShoppingViewModel;
            viewModel.UseSelectedProductCommand.Execute(null);
        }
    }
}
