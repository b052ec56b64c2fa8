using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Common;
using Main.DataObject;using Main.ViewModel;

namespace Main.View
{
	public partial class ImportBestOffersView : UserControl
	{
		public ImportBestOffersView()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Mirrors the list box selection. This same collection instance is assigned to the view
		/// model on every selection change.
		/// </summary>
		private MyObservableCollection<string> _accountsSelected = new MyObservableCollection<string>();
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// if the DataContext is not the view model, there's nothing to do
			if (this.DataContext as ImportBestOffersViewModel == null) return;

			// select the eBay accounts that the user was using the last time
			foreach (string s in (this.DataContext as ImportBestOffersViewModel).ListOfSellerAccountsSelected)
			{
				// Adding to SelectedItems raises SelectionChanged, which is how each restored
				// account also reaches _accountsSelected and the view model.
				lbSellerAccounts.SelectedItems.Add(s);
			}
		}

		private void eBayAccountSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			foreach (System.String account in e.AddedItems)
			{
				_accountsSelected.Add(account);
			}

			foreach (System.String account in e.RemovedItems)
			{
				_accountsSelected.Remove(account);
			}

			if (this.DataContext as ImportBestOffersViewModel != null)
			{
				(this.DataContext as ImportBestOffersViewModel).ListOfSellerAccountsSelected = _accountsSelected;
			}
		}

	}// end of class
}// end of namespace
