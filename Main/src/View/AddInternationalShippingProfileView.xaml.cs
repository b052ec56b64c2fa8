using System.Windows;
using System.Windows.Controls;
using System.Data;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for AddInternationalShippingProfileView.xaml
    /// </summary>
    public partial class AddInternationalShippingProfileView : UserControl
    {

        /// <summary>
        /// Selection is not copied here; it is pushed from the view model on Loaded and whenever a
        /// list's data context changes.
        /// </summary>
        public AddInternationalShippingProfileView()
        {
            InitializeComponent();
        }


        // EVENTS ///////////////////////////////////////////////////////////////////////////


        // Called when the user control is loaded
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Each call copies one view model collection into the matching list box, so the order
            // does not matter. The data context must already be an
            // AddInternationalShippingProfileViewModel, or the cast yields null and the call
            // throws.
            SetSelectedShipToLocations1();
            SetSelectedShipToLocations2();
            SetSelectedShipToLocations3();
            SetSelectedShipToLocations4();
            SetSelectedShipToLocations5();
        }


        // Called when 'Ship To Locations 1' loses focus
        private void lbShipToLocations1_LostFocus(object sender, RoutedEventArgs e)
        {
            (this.DataContext as AddInternationalShippingProfileViewModel).ShipToLocations1.Clear();
            // Clearing first rebuilds the view model list from the current selection, so rows
            // deselected since the last visit are dropped. An empty selection leaves the list
            // empty.
            foreach (DataRowView d in lbShipToLocations1.SelectedItems)
            {
                (this.DataContext as AddInternationalShippingProfileViewModel).ShipToLocations1.Add(d);
            }
        }


        // Called when 'Ship To Locations 2' loses focus
        private void lbShipToLocations2_LostFocus(object sender, RoutedEventArgs e)
        {
            (this.DataContext as AddInternationalShippingProfileViewModel).ShipToLocations2.Clear();
            // Same rule as list 1: the view model list holds only what is selected when focus
            // leaves.
            foreach (DataRowView d in lbShipToLocations2.SelectedItems)
            {
                (this.DataContext as AddInternationalShippingProfileViewModel).ShipToLocations2.Add(d);
            }
        }


        // Called when 'Ship To Locations 3' loses focus
        private void lbShipToLocations3_LostFocus(object sender, RoutedEventArgs e)
        {
            (this.DataContext as AddInternationalShippingProfileViewModel).ShipToLocations3.Clear();
            // Same rule as list 1: the view model list holds only what is selected when focus
            // leaves.
            foreach (DataRowView d in lbShipToLocations3.SelectedItems)
            {
                (this.DataContext as AddInternationalShippingProfileViewModel).ShipToLocations3.Add(d);
            }
        }


        // Called when 'Ship To Locations 4' loses focus
        private void lbShipToLocations4_LostFocus(object sender, RoutedEventArgs e)
        {
            (this.DataContext as AddInternationalShippingProfileViewModel).ShipToLocations4.Clear();
            // Same rule as list 1: the view model list holds only what is selected when focus
            // leaves.
            foreach (DataRowView d in lbShipToLocations4.SelectedItems)
            {
                (this.DataContext as AddInternationalShippingProfileViewModel).ShipToLocations4.Add(d);
            }
        }


        // Called when 'Ship To Locations 5' loses focus
        private void lbShipToLocations5_LostFocus(object sender, RoutedEventArgs e)
        {
            (this.DataContext as AddInternationalShippingProfileViewModel).ShipToLocations5.Clear();
            // Same rule as list 1: the view model list holds only what is selected when focus
            // leaves.
            foreach (DataRowView d in lbShipToLocations5.SelectedItems)
            {
                (this.DataContext as AddInternationalShippingProfileViewModel).ShipToLocations5.Add(d);
            }
        }


        // Sets the selection of 'ShipToLocations1' based on the view model's ShipToLocations1
        private void SetSelectedShipToLocations1()
        {
            // Clearing first makes the list box mirror the view model exactly, dropping any
            // selection left from an earlier data context. Adding to SelectedItems needs a
            // multiple or extended SelectionMode on the list box.
            lbShipToLocations1.SelectedItems.Clear();
            foreach (DataRowView d in (this.DataContext as AddInternationalShippingProfileViewModel).ShipToLocations1)
            {
                lbShipToLocations1.SelectedItems.Add(d);;
            }
        }


        // Sets the selection of 'ShipToLocations2' based on the view model's ShipToLocations2
        private void SetSelectedShipToLocations2()
        {
            // Same mirroring as list 1, for list 2.
            lbShipToLocations2.SelectedItems.Clear();
            foreach (DataRowView d in (this.DataContext as AddInternationalShippingProfileViewModel).ShipToLocations2)
            {
                lbShipToLocations2.SelectedItems.Add(d); ;
            }
        }


        // Sets the selection of 'ShipToLocations3' based on the view model's ShipToLocations3
        private void SetSelectedShipToLocations3()
        {
            // Same mirroring as list 1, for list 3.
            lbShipToLocations3.SelectedItems.Clear();
            foreach (DataRowView d in (this.DataContext as AddInternationalShippingProfileViewModel).ShipToLocations3)
            {
                lbShipToLocations3.SelectedItems.Add(d); ;
            }
        }


        // Sets the selection of 'ShipToLocations4' based on the view model's ShipToLocations4
        private void SetSelectedShipToLocations4()
        {
            // Same mirroring as list 1, for list 4.
            lbShipToLocations4.SelectedItems.Clear();
            foreach (DataRowView d in (this.DataContext as AddInternationalShippingProfileViewModel).ShipToLocations4)
            {
                lbShipToLocations4.SelectedItems.Add(d); ;
            }
        }


        // Sets the selection of 'ShipToLocations5' based on the view model's ShipToLocations5
        private void SetSelectedShipToLocations5()
        {
            // Same mirroring as list 1, for list 5.
            lbShipToLocations5.SelectedItems.Clear();
            foreach (DataRowView d in (this.DataContext as AddInternationalShippingProfileViewModel).ShipToLocations5)
            {
                lbShipToLocations5.SelectedItems.Add(d); ;
            }
        }


        // Called when the data context changes for lists
        private void OnShipToLocations1Changed(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only a ContentControl sender refreshes the selection; any other sender leaves it
            // untouched.
            if ((sender as ContentControl) == null)
            {
                return;
            }

            SetSelectedShipToLocations1();
        }


        // Called when the data context changes for lists
        private void OnShipToLocations2Changed(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Same guard as list 1.
            if ((sender as ContentControl) == null)
            {
                return;
            }

            SetSelectedShipToLocations2();
        }


        // Called when the data context changes for lists
        private void OnShipToLocations3Changed(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Same guard as list 1.
            if ((sender as ContentControl) == null)
            {
                return;
            }

            SetSelectedShipToLocations3();
        }


        // Called when the data context changes for lists
        private void OnShipToLocations4Changed(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Same guard as list 1.
            if ((sender as ContentControl) == null)
            {
                return;
            }

            SetSelectedShipToLocations4();
        }


        // Called when the data context changes for lists
        private void OnShipToLocations5Changed(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Same guard as list 1.
            if ((sender as ContentControl) == null)
            {
                return;
            }

            SetSelectedShipToLocations5();
        }
    }
}
