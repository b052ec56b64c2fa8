/*
 * Keeps the seller-account list box in step with
 * ImportListingsViewModel.ListOfSellerAccountsSelected. On load it copies the view model's
 * accounts into the list box selection. On each selection change it updates a collection owned by
 * the view and assigns that collection back to the view model.
 */
namespace Main.View
{
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using ViewModel;
	using Common;
	
	/// <summary>
	/// Interaction logic for ImportListingsView.xaml
	/// </summary>
	public partial class ImportListingsView : UserControl
	{
		public ImportListingsView()
		{
			this.InitializeComponent();
		}
		/// <summary>
		/// Holds the accounts chosen in the list box, built only from selection change events. The
		/// view model is handed this same instance on every change.
		/// </summary>
		private readonly MyObservableCollection<string> _accountsSelected = new MyObservableCollection<string>();
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			if ((this.DataContext as ImportListingsViewModel) != null)
			{
				foreach (string s in (this.DataContext as ImportListingsViewModel).ListOfSellerAccountsSelected)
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
			if ((this.DataContext as ImportListingsViewModel) != null)
			{
				(this.DataContext as ImportListingsViewModel).ListOfSellerAccountsSelected = this._accountsSelected;
			}
		}
	}
}
