/*
 * Mirrors the seller-account list box selection to and from
 * ImportOrdersViewModel.ListOfSellerAccountsSelected. It seeds the list box from the view model
 * when the control loads, and writes the selection back after each change.
 */
namespace Main.View
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using ViewModel;
	using Common;
	
    /// <summary>
    /// Interaction logic for ImportOrdersView.xaml
    /// </summary>
    public partial class ImportOrdersView : UserControl
    {
        public ImportOrdersView()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// A running record of the selected accounts, kept up to date from the added and removed
        /// items of each selection change. This instance itself, not a copy, is what gets assigned
        /// to the view model.
        /// </summary>
        private readonly MyObservableCollection<string> _accountsSelected = new MyObservableCollection<string>();
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if ((this.DataContext as ImportOrdersViewModel) != null)
            {
                foreach (string s in (this.DataContext as ImportOrdersViewModel).ListOfSellerAccountsSelected)
                    this.lbSellerAccounts.SelectedItems.Add(s);
            }
        }
        private void eBayAccountSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (string s in e.AddedItems)
            {
                this._accountsSelected.Add(s);
            }
            foreach (string s in e.RemovedItems)
            {
                this._accountsSelected.Remove(s);
            }
            // When the DataContext is not an ImportOrdersViewModel, this step is skipped, but the
            // field still tracks the selection.
            if ((this.DataContext as ImportOrdersViewModel) != null)
            {
                (this.DataContext as ImportOrdersViewModel).ListOfSellerAccountsSelected = this._accountsSelected;
            }
        }
    }
}
