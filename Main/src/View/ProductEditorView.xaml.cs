/*
 * Opens a Windows Forms HTML editor dialog to edit the product view model's Description. The
 * edited HTML is written back only when the dialog returns OK.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.ComponentModel;

using Main.ViewModel;
using HtmlEditor;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ProductEditorView.xaml
    /// </summary>
    public partial class ProductEditorView : System.Windows.Controls.UserControl
    {
        public ProductEditorView()
        {
            InitializeComponent();
        }

        private void InvokeDesignerCommand(object sender, RoutedEventArgs e)
        {
            ProductEditorViewModel viewDataContext = this.DataContext as ProductEditorViewModel;
            // Without the expected view model there is no description to edit, so no dialog opens.
            if (viewDataContext == null)
            {
                return;
            }
            HtmlEditorForm htmlEditor = new HtmlEditorForm();
            htmlEditor.SetInitialHTML(viewDataContext.Description);

            System.Windows.Window parentWindow = System.Windows.Application.Current.MainWindow;
            // The WPF main window is passed as the dialog's owner so the dialog stays modal to it.
            IWin32Window win32Window = WindowExtensions.GetWin32Window(parentWindow);

            System.Windows.Forms.DialogResult dialogResult = htmlEditor.ShowDialog(win32Window);
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                viewDataContext.Description = htmlEditor.GetFinalHTML();
            }
        }
    }
}
