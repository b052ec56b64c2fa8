/*
 * Code-behind for a dialog window; its constructor loads the XAML-defined layout, and the class
 * adds nothing else.
 */
using System.Windows;
using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ProductDescriptionDesignerDlg.xaml
    /// </summary>
    public partial class ProductDescriptionDesignerDlg : Window
    {
        public ProductDescriptionDesignerDlg()
        {
            InitializeComponent();
        }
    }
}
