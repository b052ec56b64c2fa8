/*
 * Copies the selection of each of the five ship-to-location list boxes into the matching
 * ShipToLocations1 to ShipToLocations5 property of the view model whenever it changes, because a
 * list box's selection cannot be bound.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Controls;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SelectIntlShippingServicesView.xaml
    /// </summary>
    public partial class SelectIntlShippingServicesView : UserControl
    {
        public SelectIntlShippingServicesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A list box's selection cannot be bound, so each service's ship-to locations are copied
        /// to the view model.
        /// </summary>
        private void ShipToLocations_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectIntlShippingServicesViewModel viewModel = this.DataContext as SelectIntlShippingServicesViewModel;
            ListBox listBox = (ListBox)sender;
            // A new collection is built on each change, so the view model's property is replaced
            // with the full current selection rather than edited.
            Collection<DataRowView> locations = new Collection<DataRowView>();
            foreach (DataRowView location in listBox.SelectedItems)
                locations.Add(location);

            // Any list box other than the first four counts as the fifth; e.g. a change in
            // lbShipToLocations5 falls through to ShipToLocations5.
            if (listBox == lbShipToLocations1) viewModel.ShipToLocations1 = locations;
            else if (listBox == lbShipToLocations2) viewModel.ShipToLocations2 = locations;
            else if (listBox == lbShipToLocations3) viewModel.ShipToLocations3 = locations;
            else if (listBox == lbShipToLocations4) viewModel.ShipToLocations4 = locations;
            else viewModel.ShipToLocations5 = locations;
        }
    }
}
