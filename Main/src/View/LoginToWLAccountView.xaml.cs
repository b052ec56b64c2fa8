using System.Windows;
using System.Windows.Controls;
using Main.ViewModel;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for LoginToWLAccountView.xaml
    /// </summary>
    public partial class LoginToWLAccountView : UserControl
    {
        public LoginToWLAccountView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// PasswordBox.Password cannot be data-bound, so it is copied to the view model.
        /// </summary>
        private void pbPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            (this.DataContext as LoginToWLAccountViewModel).Password = ((PasswordBox)sender).Password;
        }
    }
}
