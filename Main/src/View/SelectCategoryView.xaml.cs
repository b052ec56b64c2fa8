/*
 * Drives the primary and secondary category pickers of a SelectCategoryViewModel, each made of a
 * combo box, a breadcrumb trail of hyperlinks and a category-ID text box. A user action writes the
 * chosen ID into SelectedCategoryID or SelectedSecondaryCategoryID, and the combo and link paths
 * also clear the view model's message. The view does not redraw on those writes. It waits for
 * CategoryChangedEventObj or SecondaryCategoryChangedEventObj on the EventBus, then rebuilds the
 * trail and combo enabled state on the UI thread. Bus subscriptions are made on Loaded and dropped
 * on Unloaded.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Main.ViewModel;
using eBayAPIManager.ebaySvc;
using Common;

namespace Main.View
{
    public partial class SelectCategoryView : UserControl
    {
        public SelectCategoryView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Pairing these subscriptions with the removals in Unloaded stops repeated load and
            // unload cycles from stacking duplicate handlers.
            EventBus<CategoryChangedEventObj>.Instance.MessageHandler += OnCategoryChangedEvent;
            EventBus<SecondaryCategoryChangedEventObj>.Instance.MessageHandler += OnSecondaryCategoryChangedEvent;

            // Draws both trails once at load, because the view model may already hold a selection
            // for which no change event will arrive.
            HandleCategoryChange();
            HandleSecondaryCategoryChange();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Without this, the singleton bus keeps a reference to the removed view and keeps
            // invoking its handlers.
            EventBus<CategoryChangedEventObj>.Instance.MessageHandler -= OnCategoryChangedEvent;
            EventBus<SecondaryCategoryChangedEventObj>.Instance.MessageHandler -= OnSecondaryCategoryChangedEvent;
        }

        private void OnCategoryChangedEvent(object sender, EventBusEventArgs<CategoryChangedEventObj> arg)
        {
            HandleCategoryChange();
        }

        private void OnSecondaryCategoryChangedEvent(object sender, EventBusEventArgs<SecondaryCategoryChangedEventObj> arg)
        {
            HandleSecondaryCategoryChange();
        }

        private void HandleCategoryChange()
        {
            // Invoke runs the block synchronously on the control's thread, so bus messages raised
            // from another thread can still touch the panels and combos.
            this.Dispatcher.Invoke(() =>
            {
                ShowCategoryBreadCrumbs(true);
                SetCategoryComboEnabledState(true, (this.DataContext as SelectCategoryViewModel).GetSite(), (this.DataContext as SelectCategoryViewModel).SelectedCategoryID);
            });
        }

        private void HandleSecondaryCategoryChange()
        {
            this.Dispatcher.Invoke(() =>
            {
                ShowCategoryBreadCrumbs(false);
                SetCategoryComboEnabledState(false, (this.DataContext as SelectCategoryViewModel).GetSite(), (this.DataContext as SelectCategoryViewModel).SelectedSecondaryCategoryID);
            });
        }

        private void cmbCategories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;

            // A null selection is ignored, so clearing the combo never clears the selected ID.
            if (this.cmbCategories.SelectedItem == null)
                return;

            // Clears any earlier message before setting the new ID; the item must be a DataRowView
            // with a CategoryID column, and a non-string value reads as null.
            SetMessage(null);
            (this.DataContext as SelectCategoryViewModel).SelectedCategoryID = (cmbCategories.SelectedItem as DataRowView)["CategoryID"] as string;
        }

        private void cmbSecondaryCategories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;

            // Same flow as the primary combo, but it writes the secondary ID.
            if (this.cmbSecondaryCategories.SelectedItem == null)
                return;

            SetMessage(null);

            (this.DataContext as SelectCategoryViewModel).SelectedSecondaryCategoryID = (cmbSecondaryCategories.SelectedItem as DataRowView)["CategoryID"] as string;
        }

        /// <summary>
        /// Disables a combo only when its list exists and is empty; a null list leaves the combo
        /// enabled.
        /// </summary>
        private void SetCategoryComboEnabledState(bool isPrimary, SiteCodeType siteCode, string categoryId)
        {
            if (isPrimary)
            {
                if ((this.DataContext as SelectCategoryViewModel).AvailableCategories != null && (this.DataContext as SelectCategoryViewModel).AvailableCategories.Count == 0)
                {
                    this.cmbCategories.IsEnabled = false;
                }
                else
                {
                    this.cmbCategories.IsEnabled = true;
                }
            }
            else
            {
                if ((this.DataContext as SelectCategoryViewModel).AvailableSecondaryCategories != null && (this.DataContext as SelectCategoryViewModel).AvailableSecondaryCategories.Count == 0)
                {
                    this.cmbSecondaryCategories.IsEnabled = false;
                }
                else
                {
                    this.cmbSecondaryCategories.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds one trail from scratch: a Root link with a null Tag, then one link per selected
        /// category in collection order, each tagged with its CategoryID. For rows (ID "A1", name
        /// "Books") and (ID "B2", name "Fiction"), the panel shows Root, Books, Fiction. Clicking
        /// Books sets the ID to "A1", and clicking Root sets it to null.
        /// </summary>
        private void ShowCategoryBreadCrumbs(bool isPrimary)
        {
            DockPanel pnl = null;
            MyObservableCollection<DataRowView> categories;
            if (isPrimary)
            {
                pnl = this.pnlBreadCrumbs;
                categories = (this.DataContext as SelectCategoryViewModel).SelectedCategories;
            }
            else
            {
                pnl = this.pnlSecondaryBreadCrumbs;  
                categories = (this.DataContext as SelectCategoryViewModel).SelectedSecondaryCategories;
            }

            // Old labels are removed first, so repeated redraws do not append a second trail.
            pnl.Children.Clear();
            // One handler is chosen for the whole trail, so every link writes to the matching
            // primary or secondary ID.
            RoutedEventHandler clickHandler = isPrimary ? new RoutedEventHandler(hl_Click) : new RoutedEventHandler(hlSecondary_Click);
            Hyperlink hl = new Hyperlink();
            hl.Click += clickHandler;
            hl.Tag = null;
            hl.Inlines.Add("Root");

            Label lbl = new Label();
            lbl.Content = hl;
            pnl.Children.Add(lbl);

            foreach (DataRowView row in categories)
            {
                hl = new Hyperlink();
                hl.Click += clickHandler;
                hl.Tag = row["CategoryID"] as string;
                hl.Inlines.Add(row["CategoryName"] as string);


                lbl = new Label();
                lbl.Content = hl;
                pnl.Children.Add(lbl);
            }
        }


        private void SetMessage(AbstractMessageType message)
        {
            (this.DataContext as SelectCategoryViewModel).Message = message;
        }

        /// <summary>
        /// The link's Tag carries the ID, so clicking Root, whose Tag is null, sets the selected ID
        /// to null.
        /// </summary>
        private void hl_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            SetMessage(null);
            (this.DataContext as SelectCategoryViewModel).SelectedCategoryID = (sender as Hyperlink).Tag as string;
        }

        private void hlSecondary_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            SetMessage(null);
            (this.DataContext as SelectCategoryViewModel).SelectedSecondaryCategoryID = (sender as Hyperlink).Tag as string;
        }

        private void txtCategoryID_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // LostKeyboardFocus bubbles from descendants, so only a TextBox source is acted on;
            // its text is passed unchanged, and an empty box sets an empty ID.
            if ((e.OriginalSource as TextBox) == null)
            {
                return;
            }

            (this.DataContext as SelectCategoryViewModel).SelectedCategoryID = txtCategoryID.Text;
        }

        /// <summary>
        /// Mirror of the primary handler, writing the secondary ID text box's value.
        /// </summary>
        private void txtSecondaryCategoryID_LostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            e.Handled = true;

            if ((e.OriginalSource as TextBox) == null)
            {
                return;
            }

            (this.DataContext as SelectCategoryViewModel).SelectedSecondaryCategoryID = txtSecondaryCategoryID.Text;
        }
    }
}
