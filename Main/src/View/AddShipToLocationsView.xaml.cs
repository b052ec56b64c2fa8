/*
 * Keeps the list box's multi-selection and the view model's SelectedShipToLocations in step,
 * copying one way per event. On load or data context change, the view model's collection is pushed
 * into the list box. When the list box loses focus, its selected rows are copied back as a fresh
 * collection.
 */
using System.Windows;
using System.Windows.Controls;
using Main.ViewModel;
using System.Data;
using Common;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for AddShipToLocationsView.xaml
    /// </summary>
    public partial class AddShipToLocationsView : UserControl
    {
        public AddShipToLocationsView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            SetSelectedShipToLocations();
        }

        private void lbAvailableShipToLocations_LostFocus(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ListBox lbAvailableShipToLocations = sender as ListBox;
            if (!(DataContext is AddShipToLocationsViewModel))
            {
                return;
            }
            // A new collection is built and assigned each time, so the view model's setter runs
            // even if the selection is unchanged; no selection yields an empty collection, not
            // null.
            MyObservableCollection<DataRowView> selectedShipToLocations = new MyObservableCollection<DataRowView>();
            foreach (DataRowView drvShipToLocation in lbAvailableShipToLocations.SelectedItems)
            {
                selectedShipToLocations.Add(drvShipToLocation);
            }
            (DataContext as AddShipToLocationsViewModel).SelectedShipToLocations = selectedShipToLocations;
        }

        private void SetSelectedShipToLocations()
        {
            // Clearing first makes the list box mirror the view model exactly; with a different
            // data context or a null collection, the selection is left empty.
            this.lbAvailableShipToLocations.SelectedItems.Clear();
            if (!(DataContext is AddShipToLocationsViewModel) || (DataContext as AddShipToLocationsViewModel).SelectedShipToLocations == null)
            {
                return;
            }
            foreach (DataRowView drvShipToLocation in (DataContext as AddShipToLocationsViewModel).SelectedShipToLocations)
            {
                this.lbAvailableShipToLocations.SelectedItems.Add(drvShipToLocation);
            }
        }

        private void ContentControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SetSelectedShipToLocations();
        }


    }
}
