using Common;
using Main.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ListingCompatibilitiesUSMotorcyclesView.xaml
    /// </summary>
    public partial class ListingCompatibilitiesUSMotorcyclesView : UserControl
    {
        /// <summary>
        /// Constructor for Listing Compatibilities US Motorcycles View
        /// </summary>
        public ListingCompatibilitiesUSMotorcyclesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Mirrors the list box's multi-selection into the view model's SelectedYears. Deselected
        /// years are removed before selected ones are added, so a year present in both lists ends
        /// up kept.
        /// </summary>
        private void YearsListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(this.DataContext==null) // Data Context can be null if "None" is selected in item srcs combo box i.e. user is not getting data from any item source
                return;

            string strRemovedItem;
            foreach (Object item in e.RemovedItems)
            {
                // Assumes the list box holds strings; any other item type makes this cast throw
                // InvalidCastException.
                strRemovedItem = (string)item;
                (this.DataContext as ListingCompatibilitiesUSMotorcyclesViewModel).SelectedYears.Remove(strRemovedItem);
            }

            string strAddedItem;
            foreach (Object item in e.AddedItems)
            {
                strAddedItem = (string)item;
                (this.DataContext as ListingCompatibilitiesUSMotorcyclesViewModel).SelectedYears.Add(strAddedItem);
            }

            // Reading and writing back the same instance calls the setter without replacing the
            // collection.
            MyObservableCollection<string> temp = (this.DataContext as ListingCompatibilitiesUSMotorcyclesViewModel).SelectedYears;
            (this.DataContext as ListingCompatibilitiesUSMotorcyclesViewModel).SelectedYears = temp;  /// Refresh the years label
        }

        /// <summary>
        /// Remove selected compatibilities from the CompatibilitiesInUse table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RemoveSelectedCompatibilitiesButton_Click(object sender, RoutedEventArgs e)
        {
            // The grid's SelectedItems is copied into a new collection first, so the view model
            // gets its own list of the selected rows and not the grid's live selection.
            MyObservableCollection<DataRowView> objMyObservableCollectionofDataRowView = new MyObservableCollection<DataRowView>();
            foreach (DataRowView itemDataRowView in CompatibilitiesInUseTable.SelectedItems)
            {
                objMyObservableCollectionofDataRowView.Add(itemDataRowView);
            }
            (this.DataContext as ListingCompatibilitiesUSMotorcyclesViewModel).RemoveSelectedCompatibilities(objMyObservableCollectionofDataRowView);
        }

        /// <summary>
        /// Move back selected compatibilities to the CompatibilitiesInUse table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveBackToCompatibilitiesInUseButton_Click(object sender, RoutedEventArgs e)
        {
            // The selected rows are copied here as well, so the view model gets its own list
            // rather than the grid's live selection.
            MyObservableCollection<DataRowView> objMyObservableCollectionofDataRowView = new MyObservableCollection<DataRowView>();
            foreach (DataRowView itemDataRowView in CompatibilitiesRemovedTable.SelectedItems)
            {
                objMyObservableCollectionofDataRowView.Add(itemDataRowView);
            }
            (this.DataContext as ListingCompatibilitiesUSMotorcyclesViewModel).MoveBackToCompatibilitiesInUse(objMyObservableCollectionofDataRowView);
        }
    }
}
