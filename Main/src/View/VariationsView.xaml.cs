/*
 * Code-behind for a VariationsViewModel-bound control whose list boxes restore their selection
 * from the Tag's ItemSpecificsDOType when loaded. When the view model reports
 * InProcessingRecommendations, a selection change reapplies CurrentValues instead of reporting
 * back. Otherwise the selected rows are sent to the view model. Combo boxes commit their text on
 * losing keyboard focus, text boxes on each change, and tagged buttons clear an item specific by
 * name.
 */
using Main.DataObject;
using Main.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Main.View
{
  /// <summary>
  /// Interaction logic for VariationsView.xaml
  /// </summary>
  public partial class VariationsView : UserControl
  {
    /// <summary>
    /// Set while SetSelectedItems adds rows, so the resulting SelectionChanged events are not
    /// reported to the view model.
    /// </summary>
    private bool updatingListboxSelectedItems = false;

    public VariationsView()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Matches CurrentValues against the "Value" column of ValuesAvailable and adds the first
    /// matching row for each value. Existing selections are not cleared first.
    /// </summary>
    private void SetSelectedItems(ListBox listBox)
    {
      updatingListboxSelectedItems = true;

      ItemSpecificsDOType io = (ItemSpecificsDOType)listBox.Tag;
      DataView dv = io.ValuesAvailable.AsDataView();

      foreach (string iit in io.CurrentValues)
        foreach (DataRowView drv in dv)
        {
          string drt = drv["Value"] as string;
          if (drt.Equals(iit))
          {
            // Each Add raises SelectionChanged, which returns early because the flag is set.
            listBox.SelectedItems.Add(drv);
            break;
          }
        }

      updatingListboxSelectedItems = false;
    }

    private void ListBox_Loaded(object sender, RoutedEventArgs e)
    {
      this.SetSelectedItems((ListBox)sender);

      e.Handled = true;
    }

    private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Handled is set before the early return, so suppressed events also stop bubbling.
      e.Handled = true;
      if (this.updatingListboxSelectedItems)
        return;

      if ((this.DataContext as VariationsViewModel).InProcessingRecommendations)
      {// this is a reflection of an item selected which was initiated by the viewmodel side
        this.SetSelectedItems((ListBox)sender);
      }
      else
      {
        ListBox LB = (ListBox)sender;
        ItemSpecificsDOType IS = (ItemSpecificsDOType)LB.Tag;
        // Copies the selected rows into a new collection, so the view model receives a separate
        // list rather than SelectedItems itself.
        Collection<DataRowView> dvs = new Collection<DataRowView>();
        foreach (DataRowView dv in LB.SelectedItems)
          dvs.Add(dv);

        (this.DataContext as VariationsViewModel).OnListBoxSelectionChanged(IS, dvs);
      }
    }

    private void ComboBox_LostKeyboardFocus(object sender, RoutedEventArgs e)
    {
      // The combo box value is committed only when keyboard focus leaves it, with SelectedItem
      // null for typed text that matches no row.
      e.Handled = true;

      ComboBox CB = (ComboBox)sender;
      ItemSpecificsDOType IS = (ItemSpecificsDOType)CB.Tag;

      (this.DataContext as VariationsViewModel).OnComboBoxSelectionChanged(IS, CB.Text, CB.SelectedItem as DataRowView);
    }

    private void TextBox_TextChanged(object sender, RoutedEventArgs e)
    {
      e.Handled = true;

      TextBox TB = (TextBox)sender;
      ItemSpecificsDOType IS = (ItemSpecificsDOType)TB.Tag;

      (this.DataContext as VariationsViewModel).OnTextBoxTextChanged(IS, TB.Text);
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      e.Handled = true;

      // Only a button whose Tag is a non-blank string triggers ClearItemSpecificByName, but every
      // click event is marked handled.
      if (e.OriginalSource as Button == null)
        return;

      Button B = e.OriginalSource as Button;
      if (string.IsNullOrWhiteSpace(B.Tag as string))
        return;

      (this.DataContext as VariationsViewModel).ClearItemSpecificByName((string)B.Tag);
    }
  }
}
