/*
 * Passes this screen's grid and list box selections to the US boats compatibility view model. Year
 * choices are mirrored by applying each event's removed and added items to SelectedYears. The two
 * buttons hand the view model a fresh collection of the DataRowViews selected in the in-use or
 * removed table.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Common;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ListingCompatibilitiesUSBoatsView.xaml
    /// </summary>
    public partial class ListingCompatibilitiesUSBoatsView : UserControl
    {
        public ListingCompatibilitiesUSBoatsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Mirrors the list box's multi-selection into the view model's SelectedYears, then assigns
        /// it again so the view model reacts to the new years.
        /// </summary>
        private void YearsListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListingCompatibilitiesUSBoatsViewModel viewModel = this.DataContext as ListingCompatibilitiesUSBoatsViewModel;
            if (viewModel == null)
                return;

            // Removals run before additions, so a year that appears in both lists of one event
            // ends up present.
            foreach (string year in e.RemovedItems)
                viewModel.SelectedYears.Remove(year);
            foreach (string year in e.AddedItems)
                viewModel.SelectedYears.Add(year);
            viewModel.SelectedYears = viewModel.SelectedYears;
        }

        /// <summary>
        /// An empty selection passes an empty collection, not null.
        /// </summary>
        private void RemoveSelectedCompatibilitiesButton_Click(object sender, RoutedEventArgs e)
        {
            (this.DataContext as ListingCompatibilitiesUSBoatsViewModel).RemoveSelectedCompatibilities(SelectedRows(CompatibilitiesInUseTable));
        }

        private void MoveBackToCompatibilitiesInUseButton_Click(object sender, RoutedEventArgs e)
        {
            (this.DataContext as ListingCompatibilitiesUSBoatsViewModel).MoveBackToCompatibilitiesInUse(SelectedRows(CompatibilitiesRemovedTable));
        }

        /// <summary>
        /// Copies into a new collection, so later changes to the grid's selection, for instance as
        /// rows move between tables, do not alter what was passed.
        /// </summary>
        private static MyObservableCollection<DataRowView> SelectedRows(DataGrid grid)
        {
            MyObservableCollection<DataRowView> rows = new MyObservableCollection<DataRowView>();
            foreach (DataRowView row in grid.SelectedItems)
                rows.Add(row);
            return rows;
        }
    }
}
