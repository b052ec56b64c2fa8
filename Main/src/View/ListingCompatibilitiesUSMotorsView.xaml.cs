/*
 * Passes the user's choices in this view to the bound ListingCompatibilitiesUSMotorsViewModel.
 * Year list changes are applied to the view model's SelectedYears collection in place. The two
 * button handlers copy the selected grid rows and give them to the view model, which moves them
 * between the in-use and removed tables. Each handler with a body reaches the view model through
 * DataContext without a null check, so it expects DataContext to already be that view model.
 */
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
    /// Interaction logic for ListingCompatibilitiesUSMotorsView.xaml
    /// </summary>
    public partial class ListingCompatibilitiesUSMotorsView : UserControl
    {
        /// <summary>
        /// Constructor for Listing Compatibilities US Motors View
        /// </summary>
        public ListingCompatibilitiesUSMotorsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list box reports only the change, not the whole selection, so SelectedYears stays in
        /// step by removing deselected years before adding newly selected ones; e.g. switching from
        /// 2010 to 2011 removes "2010" and then adds "2011".
        /// </summary>
        private void YearsListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string strRemovedItem;
            foreach (Object item in e.RemovedItems)
            {
                strRemovedItem = (string)item;
                (this.DataContext as ListingCompatibilitiesUSMotorsViewModel).SelectedYears.Remove(strRemovedItem);
            }

            string strAddedItem;
            foreach (Object item in e.AddedItems)
            {
                strAddedItem = (string)item;
                (this.DataContext as ListingCompatibilitiesUSMotorsViewModel).SelectedYears.Add(strAddedItem);
            }

            MyObservableCollection<string> temp = (this.DataContext as ListingCompatibilitiesUSMotorsViewModel).SelectedYears;
            (this.DataContext as ListingCompatibilitiesUSMotorsViewModel).SelectedYears = temp;  /// Refresh the years label
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Remove selected compatibilities from the CompatibilitiesInUse table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RemoveSelectedCompatibilitiesButton_Click(object sender, RoutedEventArgs e)
        {
            // The selected rows are copied into a new collection first, so what the view model
            // receives does not depend on the grid's live SelectedItems; with no rows selected an
            // empty collection is passed.
            MyObservableCollection<DataRowView> objMyObservableCollectionofDataRowView = new MyObservableCollection<DataRowView>();
            foreach (DataRowView itemDataRowView in CompatibilitiesInUseTable.SelectedItems)
            {
                objMyObservableCollectionofDataRowView.Add(itemDataRowView);
            }
            (this.DataContext as ListingCompatibilitiesUSMotorsViewModel).RemoveSelectedCompatibilities(objMyObservableCollectionofDataRowView);
        }

        /// <summary>
        /// Move back selected compatibilities to the CompatibilitiesInUse table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveBackToCompatibilitiesInUseButton_Click(object sender, RoutedEventArgs e)
        {
            // Same copying as the remove handler, but it reads the removed table's selection, so
            // rows go back the other way.
            MyObservableCollection<DataRowView> objMyObservableCollectionofDataRowView = new MyObservableCollection<DataRowView>();
            foreach (DataRowView itemDataRowView in CompatibilitiesRemovedTable.SelectedItems)
            {
                objMyObservableCollectionofDataRowView.Add(itemDataRowView);
            }
            (this.DataContext as ListingCompatibilitiesUSMotorsViewModel).MoveBackToCompatibilitiesInUse(objMyObservableCollectionofDataRowView);
        }

       
    }
}
