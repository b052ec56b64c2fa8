/*
 * Mirrors the ListView's current multi-selection into the view model's SelectedCustomFields each
 * time the selection changes.
 */
namespace Main.View
{
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using Common;
    using Main.ViewModel;

    /// <summary>
    /// Interaction logic for CustomFieldsEditorView.xaml
    /// </summary>
    public partial class CustomFieldsEditorView : UserControl
    {
        #region Constructor
        public CustomFieldsEditorView()
        {
            InitializeComponent();
        }
        #endregion

        #region Private methods
        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var customFieldsEditorViewModel = this.DataContext as CustomFieldsEditorViewModel;
            if (customFieldsEditorViewModel == null)
            {
                return;
            }

            var lstControl = sender as ListView;
            // A null SelectedItems clears the view model's selection instead of leaving the
            // previous one in place.
            if (lstControl.SelectedItems == null)
            {
                customFieldsEditorViewModel.SelectedCustomFields = null;
                return;
            }

            // A new collection is built and assigned whole on every change, so the view model gets
            // a replaced property rather than edits to its earlier collection; items that are not
            // DataRowView enter it as null.
            MyObservableCollection<DataRowView> selectedItems = new MyObservableCollection<System.Data.DataRowView>();
            foreach (var item in lstControl.SelectedItems)
            {
                selectedItems.Add(item as DataRowView);
            }

            customFieldsEditorViewModel.SelectedCustomFields = selectedItems;
        }
        #endregion
    }
}
