/*
 * Keeps the lbSellerAccounts list box and the view model's ListOfSellerAccountsSelected in step.
 * On load, the view model's list is copied into the list box's selection. After that, each
 * selection change updates a private collection, and that collection is handed back to the view
 * model as a whole.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Main.ViewModel;
using Common;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for RefreshUserPreferencesView.xaml
    /// </summary>
    public partial class RefreshUserPreferencesView : UserControl
    {
        /// <summary>
        /// Running set of selected account strings, built from the added and removed items of each
        /// change; the same instance is assigned to the view model every time.
        /// </summary>
        private MyObservableCollection<string> _accountsSelected = new MyObservableCollection<string>();

        public RefreshUserPreferencesView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            RefreshUserPreferencesViewModel localDesignViewModel = this.DataContext as RefreshUserPreferencesViewModel;

            if (localDesignViewModel.ListOfSellerAccountsSelected != null)
            {
                foreach (string s in localDesignViewModel.ListOfSellerAccountsSelected)
                {
                    // Adding to SelectedItems raises the list box's selection change, so when that
                    // event is wired to eBayAccountSelectionChanged, these preselected accounts
                    // also flow into _accountsSelected.
                    this.lbSellerAccounts.SelectedItems.Add(s);
                }
            }
        }

        private void eBayAccountSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marking the event handled keeps this bubbling selection event from reaching handlers
            // on ancestor controls.
            e.Handled = true;

            string eBayAccountStr;
            foreach (var item in e.AddedItems)
            {
                eBayAccountStr = (string)item;
                this._accountsSelected.Add(eBayAccountStr);
            }

            foreach (var item in e.RemovedItems)
            {
                eBayAccountStr = (string)item;
                this._accountsSelected.Remove(eBayAccountStr);
            }

            // The collection is assigned only when a RefreshUserPreferencesViewModel is the
            // DataContext; otherwise the change stays local.
            if (this.DataContext as RefreshUserPreferencesViewModel != null)
            {
                (this.DataContext as RefreshUserPreferencesViewModel).ListOfSellerAccountsSelected = this._accountsSelected;
            }
        }
    }
}
