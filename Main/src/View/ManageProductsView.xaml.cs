/*
 * Code-behind for a ManageProductsViewModel-bound control that copies the folder chosen in a tree
 * view into the view model's SelectedFolder. It stops tree-view LostFocus events and the Expanded
 * events of its four expanders from bubbling further.
 */
using Main.DataObject;
using Main.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace Main.View
{
  /// <summary>
  /// Interaction logic for ManageProductsView.xaml
  /// </summary>
  public partial class ManageProductsView : UserControl
  {
    public ManageProductsView()
    {
      InitializeComponent();
    }

    private void AvailableSystemFolders_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
      ManageProductsViewModel MPVM = this.DataContext as ManageProductsViewModel;
      if (MPVM == null)
        return;

      // A selected item that is not a FolderDO sets SelectedFolder to null.
      MPVM.SelectedFolder = e.NewValue as FolderDO;
      // Handled is set only when the view model is present.
      e.Handled = true;
    }

    private void tvSystemFolders_LostFocus(object sender, RoutedEventArgs e)
    {
      // Every LostFocus from the tree view is swallowed here.
      e.Handled = true;
    }

    private void SearchExpander_Expanded(object sender, RoutedEventArgs e)
    {
      // Only events whose sender is an Expander are marked handled; others keep routing.
      if (sender as Expander == null)
        return;

      e.Handled = true;
    }

    private void SystemFoldersExpander_Expanded(object sender, RoutedEventArgs e)
    {
      if (sender as Expander == null)
        return;

      e.Handled = true;
    }

    private void RuleBasedUserFoldersExpander_Expanded(object sender, RoutedEventArgs e)
    {
      if (sender as Expander == null)
        return;

      e.Handled = true;
    }

    private void UserManagedUserFoldersExpander_Expanded(object sender, RoutedEventArgs e)
    {
      if (sender as Expander == null)
        return;

      e.Handled = true;
    }
  }
}
