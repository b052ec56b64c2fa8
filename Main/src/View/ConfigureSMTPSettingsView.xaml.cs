/*
 * Code-behind for the SMTP settings form. Its OK handler copies the password box's text into the
 * view model, then has the view model save the email configuration.
 */
using System.Windows;
using System.Windows.Controls;

using Main.ViewModel;

namespace Main.View {
    /// <summary>
    /// Interaction logic for ConfigureSMTPSettingsView.xaml
    /// </summary>
    public partial class ConfigureSMTPSettingsView : UserControl {
        public ConfigureSMTPSettingsView() {
            InitializeComponent();
        }

        /// <summary>
        /// The copy comes first, so SaveEmailConfig sees the password the user just typed.
        /// </summary>
        private void BtnOk_Click(object sender, RoutedEventArgs e) {
            ConfigureSMTPSettingsViewModel configureSMTPSettingsViewModel = DataContext as ConfigureSMTPSettingsViewModel;
            configureSMTPSettingsViewModel.Password = txtPassword.Password;
            configureSMTPSettingsViewModel.SaveEmailConfig();
        }
    }
}
