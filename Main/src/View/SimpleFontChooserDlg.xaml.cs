using System.Windows;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SimpleFontChooserDlg.xaml
    /// </summary>
    public partial class SimpleFontChooserDlg : Window
    {
        /// <summary>
        /// Only loads the XAML. The dialog's content is declared there.
        /// </summary>
        public SimpleFontChooserDlg()
        {
            InitializeComponent();
        }
    }
}
