/*
 * Declares the folder operations a view model provides: creating rule-based, user-managed or sub
 * folders, editing, renaming, deleting, and computing a folder's count.
 */
using Main.DataObject;
using Main.DatabaseManager;
using Main.Helper;
using Main.ViewModel;

namespace Main.ViewModel
{
    interface IImplementsFolderManagement
    {
        void CreateRuleBasedFolder();
        void CreateUserManagedFolder();
        void CreateSubFolder(FolderDO currentFolder);
        void EditFolder(FolderDO currentFolder);
        void RenameFolder(FolderDO currentFolder);
        void DeleteFolder(FolderDO currentFolder);
        void ComputeCountForFolder(FolderDO folder);
    }


}
