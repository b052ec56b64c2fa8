/*
 * Code-behind for a product search list. A hyperlink opens its target address through the
 * operating system, and a double-click on the list runs the view model's command for using the
 * selected product.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Diagnostics;

namespace Main.View {
    /// <summary>
    /// Interaction logic for FindProductsUsingShoppingView.xaml
    /// </summary>
    public partial class FindProductsUsingShoppingView : UserControl {
        public FindProductsUsingShoppingView() {
            InitializeComponent();
        }

        /// <summary>
        /// Process.Start passes the link's address to the shell, which opens it with the default
        /// handler.
        /// </summary>
        private void Hyperlink_Click_SeeDetails(object sender, RoutedEventArgs e) {
            Hyperlink hyperlink = sender as Hyperlink;
            Process.Start(hyperlink.NavigateUri.ToString());
        }

        private void ListView_MouseDoubleClick_1(object sender, MouseButtonEventArgs e) {
            ViewModel.FindProductsUsingShoppingViewModel viewModel = this.DataContext as ViewModel.FindProductsUsingShoppingViewModel;
            viewModel.UseSelectedProductCommand.Execute(null);
        }
    }
}
