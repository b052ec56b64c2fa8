/*
 * Code-behind for the contact form. It keeps a semicolon-separated list of attachment paths in a
 * text box and copies that same text to the view model each time the list changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

using Main.ViewModel;

namespace Main.View {
    /// <summary>
    /// Interaction logic for ContactUsView.xaml
    /// </summary>
    public partial class ContactUsView : System.Windows.Controls.UserControl {
        public ContactUsView() {
            InitializeComponent();
        }
        /// <summary>
        /// If the dialog is cancelled, the list stays as it was. Otherwise each chosen path is
        /// appended, with a semicolon added only when the box already holds text: "a.txt" plus
        /// b.txt gives "a.txt;b.txt".
        /// </summary>
        private void BtnSelectAttachments_Click(object sender, RoutedEventArgs e) {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.CheckFileExists = true;
            
            if(openFileDialog.ShowDialog()!= DialogResult.OK)
                return;

            foreach (string fileName in openFileDialog.FileNames) {
                if (txtAttachments.Text.Length>0)
                    txtAttachments.Text += ";";

                txtAttachments.Text += fileName;
            }
            ContactUsViewModel contactUsViewModel = DataContext as ContactUsViewModel;
            contactUsViewModel.Attachments = txtAttachments.Text;
        }

        /// <summary>
        /// Clears both the box and the view model, so the two stay in step.
        /// </summary>
        private void LinkClearAttachments_Click(object sender, RoutedEventArgs e) {
            txtAttachments.Text = string.Empty;
            ContactUsViewModel contactUsViewModel = DataContext as ContactUsViewModel;
            contactUsViewModel.Attachments = string.Empty;
        }
    }
}
