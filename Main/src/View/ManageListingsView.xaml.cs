/*
 * Code-behind for a ManageListingsViewModel-bound control that copies the folder chosen in a tree
 * view into the view model's SelectedFolder. It marks Expanded events from its expanders as
 * handled so they stop bubbling.
 */
using Main.DataObject;
using Main.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace Main.View
{
  /// <summary>
  /// Interaction logic for ManageListingsView.xaml
  /// </summary>
  public partial class ManageListingsView : UserControl
  {
    public ManageListingsView()
    {
      InitializeComponent();
    }

    private void AvailableSystemFolders_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
      ManageListingsViewModel MLVM = this.DataContext as ManageListingsViewModel;
      if (MLVM == null)
        return;

      // A selected item that is not a FolderDO sets SelectedFolder to null.
      MLVM.SelectedFolder = e.NewValue as FolderDO;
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

    private void UserFoldersExpander_Expanded(object sender, RoutedEventArgs e)
    {
      if (sender as Expander == null)
        return;

      e.Handled = true;
    }
  }
}
