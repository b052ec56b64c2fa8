using Common;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Main.View
{
	public partial class ListingCompatibilitiesDECarsAndTrucksView : UserControl
	{
		public ListingCompatibilitiesDECarsAndTrucksView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Removals are applied before additions, so a year present in both lists of one event ends
		/// up selected.
		/// </summary>
		private void YearsListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// remove the deselected years from the view model
			foreach (string year in e.RemovedItems)
			{
				(this.DataContext as ViewModel.ListingCompatibilitiesDECarsAndTrucksViewModel).SelectedYears.Remove(year);
			}

			// add the selected years to the view model
			foreach (string year in e.AddedItems)
			{
				(this.DataContext as ViewModel.ListingCompatibilitiesDECarsAndTrucksViewModel).SelectedYears.Add(year);
			}

			// trigger the update of the DataSet
			MyObservableCollection<string> selectedYears = (this.DataContext as ViewModel.ListingCompatibilitiesDECarsAndTrucksViewModel).SelectedYears;
			(this.DataContext as ViewModel.ListingCompatibilitiesDECarsAndTrucksViewModel).SelectedYears = selectedYears;
		}

		/// <summary>
		/// Copies the selection into a separate collection first, so the view model never works on
		/// the grid's live SelectedItems.
		/// </summary>
		private void RemoveSelectedCompatibilitiesButton_Click(object sender, RoutedEventArgs e)
		{
			// compose the list of compatibilities to move
			MyObservableCollection<DataRowView> rows = new MyObservableCollection<DataRowView>();
			// Each item is cast to DataRowView, so the grid must be bound to DataView rows or this
			// loop throws.
			foreach (DataRowView row in CompatibilitiesInUseTable.SelectedItems)
			{
				rows.Add(row);
			}

			// move the compatibilities
			(this.DataContext as ViewModel.ListingCompatibilitiesDECarsAndTrucksViewModel).RemoveSelectedCompatibilities(rows);
		}

		/// <summary>
		/// Mirrors the removal handler but reads the removed-compatibilities grid.
		/// </summary>
		private void MoveBackToCompatibilitiesInUseButton_Click(object sender, RoutedEventArgs e)
		{
			// compose the list of compatibilities to move
			MyObservableCollection<DataRowView> rows = new MyObservableCollection<DataRowView>();
			foreach (DataRowView row in CompatibilitiesRemovedTable.SelectedItems)
			{
				rows.Add(row);
			}

			// move the compatibilities
			(this.DataContext as ViewModel.ListingCompatibilitiesDECarsAndTrucksViewModel).MoveBackToCompatibilitiesInUse(rows);
		}

	}// end of class
}// end of namespace
