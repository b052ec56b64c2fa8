/*
 * Code-behind for the SQL Server connection step. Next passes the password box's text straight to
 * the view model's NextCommand, a link opens a fixed web page, and the computer-name box gets
 * focus on load.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using Main.ViewModel;

namespace Main.View {
    /// <summary>
    /// Interaction logic for GetSQLServerConnectionParamsView.xaml
    /// </summary>
    public partial class GetSQLServerConnectionParamsView : UserControl {
        public GetSQLServerConnectionParamsView() {
            InitializeComponent();
        }

        private void BtnNext_Click(object sender, RoutedEventArgs e) {
            // Marks the click as handled, so it stops routing to parent elements.
            e.Handled = true;
            (this.DataContext as GetSQLServerConnectionParamsViewModel).NextCommand(this.txtPassword.Password);
        }

        private void Hyperlink_Click_1(object sender, RoutedEventArgs e) {
            Process.Start("http://www.microsoft.com/en-us/sqlserver/editions/2012-editions/express.aspx");
        }

        private void UserControl_Loaded_1(object sender, RoutedEventArgs e) {
            this.txtComputerName.Focus();
        }
    }
}
