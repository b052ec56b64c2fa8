/*
 * Copies the password box's text into AddUserViewModel.Password when keyboard focus leaves the
 * box, since PasswordBox.Password is not a dependency property and cannot be data-bound.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for AddUserView.xaml
    /// </summary>
    public partial class AddUserView : System.Windows.Controls.UserControl
    {
        public AddUserView()
        {
            InitializeComponent();
        }

        private void pbPassword_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            e.Handled = true;
            // Skipped when the data context is null or another type, so the typed password is then
            // dropped.
            if (DataContext as Main.ViewModel.AddUserViewModel != null)
            {
                (DataContext as Main.ViewModel.AddUserViewModel).Password = (sender as System.Windows.Controls.PasswordBox).Password;
            }
        }
    }
}
