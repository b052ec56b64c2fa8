/*
 * Code-behind for choosing a database. Two radio buttons decide which input is enabled, the
 * existing-name combo box or the new-name text box, and the new-name box gets focus on load.
 */
using System.Windows;
using System.Windows.Controls;

namespace Main.View {
    /// <summary>
    /// Interaction logic for GetDatabaseNameView.xaml
    /// </summary>
    public partial class GetDatabaseNameView : UserControl {
        public GetDatabaseNameView() {
            InitializeComponent();
        }

        /// <summary>
        /// Returns early while either named control is still null, which can happen if the handler
        /// runs while the XAML is still loading.
        /// </summary>
        private void rbUseExistingDatabase_Clicked(object sender, RoutedEventArgs e) {
            if (this.cmbDatabaseNames == null || this.txtNewDatabaseName == null)
                return;

            this.cmbDatabaseNames.IsEnabled = true;
            this.txtNewDatabaseName.IsEnabled = false;
        }

        private void rbCreateNewDatabase_Clicked(object sender, RoutedEventArgs e) {
            if (this.cmbDatabaseNames == null || this.txtNewDatabaseName == null)
                return;

            this.cmbDatabaseNames.IsEnabled = false;
            this.txtNewDatabaseName.IsEnabled = true;
        }

        private void UserControl_Loaded_1(object sender, RoutedEventArgs e) {
            this.txtNewDatabaseName.Focus();
        }
    }
}
