/*
 * Copies the data grid's selected rows into the view model's SelectedConditions each time the
 * selection changes.
 */
namespace Main.View
{
    using System.Collections.Generic;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using Main.ViewModel;

    /// <summary>
    /// Interaction logic for FolderEditorView.xaml
    /// </summary>
    public partial class FolderEditorView : UserControl
    {
        #region Constructor
        public FolderEditorView()
        {
            InitializeComponent();
        }
        #endregion

        #region Private methods
        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var folderEditorViewModel = this.DataContext as FolderEditorViewModel;

            if (folderEditorViewModel == null)
            {
                return;
            }

            DataGrid dataGrid = sender as DataGrid;
            // A fresh list is filled and assigned on every change, so SelectedConditions holds a
            // snapshot of the selection at that moment rather than a live view of SelectedItems;
            // an empty selection gives an empty list, not null.
            var selectedCustomFields = new List<DataRowView>();
            foreach (DataRowView dataRowView in dataGrid.SelectedItems)
            {
                selectedCustomFields.Add(dataRowView);
            }

            folderEditorViewModel.SelectedConditions = selectedCustomFields;
        }
        #endregion
    }
}
