/*
 * Connects a folder tree to NewFoldersViewModel. Selecting a node stores its FolderDO as
 * SelectedFolder. Right-clicking a node's TextBlock, or opening the context menu on it, stores
 * that folder as CurrentFolder, and the menu is hidden for system folders. Rows dragged in under
 * the "SelectedRows" format can be dropped onto a folder. The folder's FolderType then decides
 * which view-model update method gets the rows along with the target folder ID.
 */
using Common;
using Main.DataObject;
using Main.ViewModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for NewFoldersView.xaml
    /// </summary>
    public partial class NewFoldersView : UserControl
    {
        public NewFoldersView()
        {
            InitializeComponent();
        }

        private void AvailableFolders_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (DataContext == null)
                return;

            // The routed event is marked handled so that elements further up the tree do not react
            // to the same selection change.
            e.Handled = true;

            NewFoldersViewModel folderViewModel = DataContext as NewFoldersViewModel;
            folderViewModel.SelectedFolder = e.NewValue as FolderDO;
        }

   

        private void trv_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem selectedItem = sender as TreeViewItem;
            if (selectedItem != null)
            {
                FolderDO folder = selectedItem.Header as FolderDO;
                // For system folders the right-button-up event is marked handled, so it goes no
                // further up the element tree.
                if (folder.IsSystem)
                    e.Handled = true;
            }
        }

        

        private void tb_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (sender as TreeViewItem != null)
            {
                TextBlock obj = e.OriginalSource as TextBlock;
                if (obj == null)
                    return;

                FolderDO currentFolder = obj.DataContext as FolderDO;
                NewFoldersViewModel folderVM = DataContext as NewFoldersViewModel;

                folderVM.CurrentFolder = currentFolder;

                // Visibility is set on every opening, so the menu is shown again for a normal
                // folder after a system folder has collapsed it.
                if (currentFolder.IsSystem)
                    foldersContextMenu.Visibility = Visibility.Collapsed;
                else
                    foldersContextMenu.Visibility = Visibility.Visible;
            }
        }

        private void tvFolders_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("SelectedRows"))
            {
                TextBlock targetBlock = e.OriginalSource as TextBlock;
                if (targetBlock == null)
                    return;

                FolderDO targetFolder = (targetBlock.DataContext as FolderDO);

                // Drops are ignored on system folders and on rule-based folders that have no
                // positive ID.
                if (targetFolder == null || targetFolder.IsSystem || (targetFolder.IsRuleBased && targetFolder.FolderID <= 0))
                    return;

                // A non-positive ID becomes null: FolderID 42 passes 42, while a non-rule-based
                // folder with FolderID 0 passes null.
                long? targetFolderID = null;
                if (targetFolder.FolderID > 0)
                    targetFolderID = targetFolder.FolderID;

                NewFoldersViewModel folderVM = DataContext as NewFoldersViewModel;
                if (targetFolder.FolderType == FolderTypeEnum.Products)
                {
                    MyObservableCollection<ProductDOType> selectedRows = e.Data.GetData("SelectedRows") as MyObservableCollection<ProductDOType>;
                    folderVM.UpdateFolderIDForProducts(targetFolderID, selectedRows);
                }
                else if (targetFolder.FolderType == FolderTypeEnum.Listings)
                {
                    MyObservableCollection<System.Data.DataRowView> selectedRows = e.Data.GetData("SelectedRows") as MyObservableCollection<System.Data.DataRowView>;
                    folderVM.UpdateFolderIDForListings(targetFolderID, selectedRows);
                }
                else if (targetFolder.FolderType == FolderTypeEnum.Sales)
                {
                    // Sales rows are read as a List of DataRowView rather than a
                    // MyObservableCollection; the as cast yields null if the dragged object has
                    // another type.
                    List<System.Data.DataRowView> selectedRows = e.Data.GetData("SelectedRows") as List<System.Data.DataRowView>;
                    folderVM.UpdateFolderIDForSales(targetFolderID, selectedRows);
                }                
            }
        }

        private void tvFolders_DragEnter(object sender, DragEventArgs e)
        {
            // The drop is refused when the data lacks the SelectedRows format or when the event
            // source is the handling control itself.
            if (!e.Data.GetDataPresent("SelectedRows") || sender == e.Source)
                e.Effects = DragDropEffects.None;
        }

        private void tvFolders_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if ((e.OriginalSource as TextBlock) != null)
            {
                // This runs in the preview phase on button down, before the menu opens, so
                // CurrentFolder already holds the right-clicked folder.
                FolderDO currentFolder = ((e.OriginalSource as TextBlock).DataContext) as FolderDO;
                (DataContext as NewFoldersViewModel).CurrentFolder = currentFolder;
            }
        }
    }
}
