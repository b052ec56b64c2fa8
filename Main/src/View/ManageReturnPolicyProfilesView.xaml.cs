/*
 * Lets the user delete return policy profiles: the click handler gathers the rows selected in
 * lbAvailableReturnPolicyProfiles and passes them to ManageReturnPolicyProfilesViewModel to
 * delete.
 */
using System.Windows;
using System.Windows.Controls;
using System.Data;
using Common;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ManageReturnPolicyProfilesView.xaml
    /// </summary>
    public partial class ManageReturnPolicyProfilesView : UserControl
    {

        // CONSTRUCTORS /////////////////////////////////////////////////////////////////////
        #region Constructors

        // Constructor
        public ManageReturnPolicyProfilesView()
        {
            // Builds the XAML controls, including the list box read below.
            InitializeComponent();
        }
        #endregion


        // EVENTS ///////////////////////////////////////////////////////////////////////////
        #region Events

        // Called when Delete Selected Profiles Button is clicked
        private void DeleteSelectedProfilesClicked(object sender, RoutedEventArgs e)
        {
            // A new collection, so the view model receives its own copy rather than the list box's
            // live SelectedItems.
            MyObservableCollection<DataRowView> list = new MyObservableCollection<DataRowView>();
            foreach (DataRowView d in lbAvailableReturnPolicyProfiles.SelectedItems)
            {
                list.Add(d);
            }

            // An empty selection skips the call entirely.
            if (list.Count > 0)
            {
                (this.DataContext as ManageReturnPolicyProfilesViewModel).DeleteSelectedProfiles(list);
            }
        }
        #endregion
    }
}
