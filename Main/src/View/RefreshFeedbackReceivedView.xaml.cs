/*
 * Mirrors the seller accounts chosen in lbSellerAccounts into
 * RefreshFeedbackReceivedViewModel.ListOfSellerAccountsSelected and back. When the control loads,
 * the accounts already held by the view model are selected. From then on, each selection change
 * adds newly selected names the list lacks and removes deselected ones.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for RefreshFeedbackReceivedView.xaml
    /// </summary>
    public partial class RefreshFeedbackReceivedView : UserControl
    {
        public RefreshFeedbackReceivedView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the accounts the view model has already selected.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            RefreshFeedbackReceivedViewModel viewModel = this.DataContext as RefreshFeedbackReceivedViewModel;
            if (viewModel == null || viewModel.ListOfSellerAccountsSelected == null)
                return;

            // Enumerates a copy: adding to SelectedItems raises SelectionChanged, whose handler
            // works on the same list, so the original could change during the loop.
            foreach (string s in new List<string>(viewModel.ListOfSellerAccountsSelected))
                this.lbSellerAccounts.SelectedItems.Add(s);
        }

        private void eBayAccountSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshFeedbackReceivedViewModel viewModel = this.DataContext as RefreshFeedbackReceivedViewModel;
            if (viewModel == null)
                return;

            // The Contains check keeps each account once, e.g. when the load loop selects a name
            // the list already has.
            foreach (string s in e.AddedItems)
                if (!viewModel.ListOfSellerAccountsSelected.Contains(s))
                    viewModel.ListOfSellerAccountsSelected.Add(s);
            foreach (string s in e.RemovedItems)
                viewModel.ListOfSellerAccountsSelected.Remove(s);
        }
    }
}
