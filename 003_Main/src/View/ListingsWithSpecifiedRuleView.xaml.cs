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

        /// <summary>
        /// The grid's selection cannot be bound, so it is copied to the view model.
        /// </summary>
        private void Listings_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Collection<DataRowView> selectedListings = new Collection<DataRowView>();
            foreach (DataRowView listing in ((DataGrid)sender).SelectedItems)
                selectedListings.Add(listing);
            (this.DataContext as ListingsWithSpecifiedRuleViewModel).SelectedListings = selectedListings;
        }
    }
}
