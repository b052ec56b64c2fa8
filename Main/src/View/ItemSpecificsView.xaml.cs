/*
 * Code-behind for a control bound to an ItemSpecificsViewModel that forwards edits from list
 * boxes, combo boxes, text boxes and clear buttons to the view model. Each control names its item
 * specific through its Tag. On load it walks the view model's CISGrid and finds the ListBox for
 * each list-box entry by searching the visual tree for a matching Tag name. It then preselects the
 * rows whose "Value" column matches that entry's CurrentValues, while the inLoad flag keeps
 * ListBox_SelectionChanged from echoing those selections back.
 */
using Main.DataObject;
using Main.ViewModel;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Main.View
{
  /// <summary>
  /// Interaction logic for ItemSpecificsView.xaml
  /// </summary>
  public partial class ItemSpecificsView : UserControl
  {
    /// <summary>
    /// True only while UserControl_Loaded restores selections; the finally block resets it even if
    /// the restore throws.
    /// </summary>
    private bool inLoad;

    public ItemSpecificsView()
    {
      InitializeComponent();
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      inLoad = true;
      try
      {
        ItemSpecificsViewModel ISVM = this.DataContext as ItemSpecificsViewModel;
        // Without an ItemSpecificsViewModel as DataContext, no selection is restored.
        if (ISVM == null)
          return;

        foreach (CISObject cisObj in ISVM.CISGrid)
        {
          if (cisObj.EditControlObj is CISListBox == false)
            continue;

          CISListBox ls = cisObj.EditControlObj as CISListBox;
          ItemSpecificsDOType IS = ls.Tag;
          // Entries whose list box is not found in the visual tree are skipped.
          ListBox LB = this.FindContentControlHavingName(IS.Name);

          if (LB == null)
            continue;

          // Clearing first stops selections from piling up when the control is loaded again.
          LB.SelectedItems.Clear();
          DataView dv = LB.ItemsSource as DataView;
          // With CurrentValues {"Red","Blue"}, the rows whose Value is "Red" and "Blue" get
          // selected. The inner break means only the first row matching each value is added.
          foreach (string iit in IS.CurrentValues)
            foreach (DataRowView drv in dv)
              if ((drv["Value"] as string).Equals(iit))
              {
                LB.SelectedItems.Add(drv);
                break;
              }
        }
      }
      finally
      {
        inLoad = false;
      }
    }

    /// <summary>
    /// Checks this control's direct children first, then searches each child's subtree in order
    /// through ProcessChildren. Returns the first ListBox whose Tag's Name equals name, or null.
    /// </summary>
    private ListBox FindContentControlHavingName(string name)
    {// split it in two parts: find top children, check name then find children children ....
      // it's premature to traverse children children ... without iterating top children        
      ListBox LB = null;

      int childCount = VisualTreeHelper.GetChildrenCount(this);
      for (int loop = 0 ; loop < childCount ; loop++)
      {
        DependencyObject child = VisualTreeHelper.GetChild(this, loop);
        if (child is ListBox)
        {
          ListBox cc = child as ListBox;
          // The match uses the Name of the ItemSpecificsDOType held in the list box's Tag.
          if ((cc.Tag as ItemSpecificsDOType).Name.Equals(name))
          {
            LB = cc;
            break;
          }
        }
      }

      if (LB != null)
        return LB;

      for (int loop = 0 ; loop < childCount ; loop++)
      {
        DependencyObject child = VisualTreeHelper.GetChild(this, loop);

        LB = ProcessChildren(child, name);
        if (LB != null)
          break;
      }

      return LB;
    }

    /// <summary>
    /// Uses the same two-pass scheme recursively: direct children of parentDependencyObj first,
    /// then a depth-first descent into each child. Returns null when the subtree holds no match.
    /// </summary>
    private ListBox ProcessChildren(DependencyObject parentDependencyObj, string name)
    {
      ListBox LB = null;

      int childCount = VisualTreeHelper.GetChildrenCount(parentDependencyObj);
      for (int loop = 0 ; loop < childCount ; loop++)
      {
        DependencyObject child = VisualTreeHelper.GetChild(parentDependencyObj, loop);
        if (child is ListBox)
        {
          ListBox cc = child as ListBox;
          if ((cc.Tag as ItemSpecificsDOType).Name.Equals(name))
          {
            LB = cc;
            break;
          }
        }
      }

      if (LB != null)
        return LB;

      for (int loop = 0 ; loop < childCount ; loop++)
      {
        DependencyObject child = VisualTreeHelper.GetChild(parentDependencyObj, loop);

        LB = this.ProcessChildren(child, name);
        if (LB != null)
          break;
      }

      return LB;
    }

    private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Ignores the selections made by UserControl_Loaded so the view model only sees user
      // changes.
      if (inLoad)
        return;

      ListBox LB = (ListBox)sender;
      ItemSpecificsDOType IS = (ItemSpecificsDOType)LB.Tag;

      (this.DataContext as ItemSpecificsViewModel).OnListBoxSelectionChanged(IS, LB.SelectedItems);
      // Marking the event handled keeps it from bubbling to enclosing controls.
      e.Handled = true;
    }

    private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      ComboBox CB = (ComboBox)sender;
      ItemSpecificsDOType IS = (ItemSpecificsDOType)CB.Tag;

      (this.DataContext as ItemSpecificsViewModel).OnComboBoxSelectionChanged(IS, CB.Text, CB.SelectedItem as DataRowView);
      e.Handled = true;
    }

    /// <summary>
    /// Sends the current text on every key release, so typed text reaches the view model even when
    /// SelectedItem is null.
    /// </summary>
    private void ComboBox_PreviewKeyUp(object sender, KeyEventArgs e)
    {
      ComboBox CB = (ComboBox)sender;

      ItemSpecificsDOType IS = (ItemSpecificsDOType)CB.Tag;

      (this.DataContext as ItemSpecificsViewModel).OnComboBoxSelectionChanged(IS, CB.Text, CB.SelectedItem as DataRowView);
      e.Handled = true;
    }

    private void TextBox_TextChanged(object sender, RoutedEventArgs e)
    {
      TextBox TB = (TextBox)sender;
      ItemSpecificsDOType IS = (ItemSpecificsDOType)TB.Tag;

      (this.DataContext as ItemSpecificsViewModel).OnTextBoxTextChanged(IS, TB.Text);
      e.Handled = true;
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      // OriginalSource is the button actually clicked. Only a button whose Tag is a non-blank
      // string clears the item specific named by that Tag.
      Button B = e.OriginalSource as Button;
      if (B == null)
        return;

      B = e.OriginalSource as Button;
      if (string.IsNullOrWhiteSpace(B.Tag as string))
        return;

      (this.DataContext as ItemSpecificsViewModel).ClearItemSpecificByName((string)B.Tag);
      e.Handled = true;
    }
  }
}
