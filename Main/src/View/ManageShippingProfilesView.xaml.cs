/*
 * Lets the user delete shipping profiles: on the delete button's click, the rows selected in
 * lbAvailableShippingProfiles are copied and handed to ManageShippingProfilesViewModel, which does
 * the deletion.
 */
using System.Windows;
using System.Windows.Controls;
using System.Data;
using Common;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ManageShippingProfilesView.xaml
    /// </summary>
    public partial class ManageShippingProfilesView : UserControl
    {

        // CLASS VARIABLE DECLARATIONS //////////////////////////////////////////////////////
        #region Class Variable Declarations

        #endregion


        // CONSTRUCTORS /////////////////////////////////////////////////////////////////////
        #region Constructors

        // Constructor
        public ManageShippingProfilesView()
        {
            // Builds the XAML controls; lbAvailableShippingProfiles is null until this runs.
            InitializeComponent();
        }
        #endregion


        // EVENTS ///////////////////////////////////////////////////////////////////////////
        #region Events

        // Called when Delete Selected Profiles Button is clicked
        private void DeleteSelectedProfilesClicked(object sender, RoutedEventArgs e)
        {
            MyObservableCollection<DataRowView> list = new MyObservableCollection<DataRowView>();
            // Casts every selected item to DataRowView; any other item type throws
            // InvalidCastException.
            foreach (DataRowView d in lbAvailableShippingProfiles.SelectedItems)
            {
                list.Add(d);
            }

            // Zero selected rows means no call; two selected rows are passed as a two-item list.
            if (list.Count > 0)
            {
                (this.DataContext as ManageShippingProfilesViewModel).DeleteSelectedProfiles(list);
            }
        }
        #endregion
    }
}
