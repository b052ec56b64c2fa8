/*
 * Mirrors the listings grid's multi-selection into the view model's SelectedListings, replacing
 * the whole collection on every selection change; nothing is set unless the data context is a
 * ListingsWithSpecifiedRuleViewModel.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Controls;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ListingsWithSpecifiedRuleView.xaml
    /// </summary>
    public partial class ListingsWithSpecifiedRuleView : UserControl
    {
        public ListingsWithSpecifiedRuleView()
        {
            InitializeComponent();
        }

        private void dgListings_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListingsWithSpecifiedRuleViewModel vm = DataContext as ListingsWithSpecifiedRuleViewModel;
            if (vm == null)
                return;

            Collection<DataRowView> selectedListings = new Collection<DataRowView>();
            foreach (object row in dgListings.SelectedItems)
            {
                // A selected item that is not a DataRowView is added as null rather than skipped.
                selectedListings.Add(row as DataRowView);
            }
            vm.SelectedListings = selectedListings;
        }
    }
}
