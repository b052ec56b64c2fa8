/*
 * Lets the user pick and order a view's columns by moving ViewColumnDO items between the
 * AvailableColumns and SelectedColumns list controls. Every handler first takes the
 * ManageViewsViewModel from DataContext and does nothing if there is none. Each one copies the
 * control's current selection into a new MyObservableCollection and passes it to a view-model
 * method, which does the actual moving or reordering. Double-clicking either list reuses the
 * matching move-button handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Main.ViewModel;
using Main.DataObject;
using Common;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ManageViewsView.xaml
    /// </summary>
    public partial class ManageViewsView : UserControl
    {
        public ManageViewsView()
        {
            InitializeComponent();
        }

        private void MoveToSelectedColumnsButtonClick(object sender, RoutedEventArgs e)
        {
            ManageViewsViewModel viewModel = DataContext as ManageViewsViewModel;
            if (viewModel == null)
                return;

            // The selection is copied into a separate list, so the view model gets a fixed set of
            // items even while moving them changes the bound lists.
            MyObservableCollection<ViewColumnDO> selectedToAddList = new MyObservableCollection<ViewColumnDO>();
            foreach(ViewColumnDO viewColumn in AvailableColumns.SelectedItems)
            {
                selectedToAddList.Add(viewColumn);
            }

            viewModel.AddToSelectedColumns(selectedToAddList);
        }

        private void MoveToAvailableColumnsButtonClick(object sender, RoutedEventArgs e)
        {
            ManageViewsViewModel viewModel = DataContext as ManageViewsViewModel;
            if (viewModel == null)
                return;

            MyObservableCollection<ViewColumnDO> selectedToRemoveList = new MyObservableCollection<ViewColumnDO>();
            foreach (ViewColumnDO viewColumn in SelectedColumns.SelectedItems)
            {
                selectedToRemoveList.Add(viewColumn);
            }

            viewModel.AddToAvailableColumns(selectedToRemoveList);
        }

        private void MoveUpSelectedColumnsButtonClick(object sender, RoutedEventArgs e)
        {
            ManageViewsViewModel viewModel = DataContext as ManageViewsViewModel;
            if (viewModel == null)
                return;

            MyObservableCollection<ViewColumnDO> selectedToMoveUpList = new MyObservableCollection<ViewColumnDO>();
            foreach (object selItem in SelectedColumns.SelectedItems)
            {
                ViewColumnDO selectedViewColumn = ((ViewColumnDO)selItem);
                selectedToMoveUpList.Add(selectedViewColumn);
            }

            viewModel.MoveUpSelectedColumns(selectedToMoveUpList);

            // After the reorder the selection is cleared and the same items are selected again, so
            // the user can keep clicking up or down on the same group.
            SelectedColumns.SelectedItems.Clear();
            foreach (ViewColumnDO viewColumn in selectedToMoveUpList)
            {
                SelectedColumns.SelectedItems.Add(viewColumn);
            }
        }

        private void MoveDownSelectedColumnsButtonClick(object sender, RoutedEventArgs e)
        {
            ManageViewsViewModel viewModel = DataContext as ManageViewsViewModel;
            if (viewModel == null)
                return;

            MyObservableCollection<ViewColumnDO> selectedToMoveDownList = new MyObservableCollection<ViewColumnDO>();
            foreach (object selItem in SelectedColumns.SelectedItems)
            {
                ViewColumnDO selectedViewColumn = ((ViewColumnDO)selItem);
                selectedToMoveDownList.Add(selectedViewColumn);
            }

            viewModel.MoveDownSelectedColumns(selectedToMoveDownList);

            SelectedColumns.SelectedItems.Clear();
            foreach (ViewColumnDO viewColumn in selectedToMoveDownList)
            {
                SelectedColumns.SelectedItems.Add(viewColumn);
            }
        }

        private void AvailableColumns_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Passing null for the event args works because the move handler never reads them; a
            // double-click moves every selected item, not just the one clicked.
            MoveToSelectedColumnsButtonClick(sender, null);
        }

        private void SelectedColumns_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Same pattern in reverse: double-clicking the selected list sends its whole selection
            // back to the available list.
            MoveToAvailableColumnsButtonClick(sender, null);
        }
    }
}
