/*
 * Passes list box and grid selections to ListingCompatibilitiesAUCarsAndTrucksViewModel. Year
 * selections are applied to its SelectedYears collection. Two buttons pass the selected rows of
 * the in-use and removed compatibility grids to the view model, which performs the move. Every
 * handler requires the DataContext to be that view model.
 */
namespace Main.View
{
    using System.Collections.Generic;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
	using ViewModel;
	using Common;
	
	/// <summary>
    /// Interaction logic for ListingCompatibilitiesAUCarsAndTrucksView.xaml
    /// </summary>
    public partial class ListingCompatibilitiesAUCarsAndTrucksView : UserControl
    {
        public ListingCompatibilitiesAUCarsAndTrucksView()
        {
            this.InitializeComponent();
        }
        private void YearsListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Applies the change step by step: removed years come out first, then added ones go
            // in, so SelectedYears ends up matching the list box selection.
            foreach (string s in e.RemovedItems)
            {
                (this.DataContext as ListingCompatibilitiesAUCarsAndTrucksViewModel).SelectedYears.Remove(s);
            }
            foreach (string s in e.AddedItems)
            {
                (this.DataContext as ListingCompatibilitiesAUCarsAndTrucksViewModel).SelectedYears.Add(s);
            }
            MyObservableCollection<string> a = (this.DataContext as ListingCompatibilitiesAUCarsAndTrucksViewModel).SelectedYears;
            (this.DataContext as ListingCompatibilitiesAUCarsAndTrucksViewModel).SelectedYears = a; // //this way we can execute Changed event of an observedObject
        }

        private void RemoveSelectedCompatibilitiesButton_Click(object sender, RoutedEventArgs e)
        {
            // The selected rows are copied into a new collection before the call, so the view
            // model gets a list separate from the grid's live SelectedItems. With nothing
            // selected, it receives an empty collection.
            MyObservableCollection<DataRowView> RemovedCompatibilities = new MyObservableCollection<DataRowView>();
            foreach (DataRowView o in this.CompatibilitiesInUseTable.SelectedItems)
                RemovedCompatibilities.Add(o);
            (this.DataContext as ListingCompatibilitiesAUCarsAndTrucksViewModel).RemoveSelectedCompatibilities(RemovedCompatibilities);
        }
        private void MoveBackToCompatibilitiesInUseButton_Click(object sender, RoutedEventArgs e)
        {
            MyObservableCollection<DataRowView> RemovedCompatibilities = new MyObservableCollection<DataRowView>();
            foreach (DataRowView o in this.CompatibilitiesRemovedTable.SelectedItems)
                RemovedCompatibilities.Add(o);
            (this.DataContext as ListingCompatibilitiesAUCarsAndTrucksViewModel).MoveBackToCompatibilitiesInUse(RemovedCompatibilities);
        }
    }
}
