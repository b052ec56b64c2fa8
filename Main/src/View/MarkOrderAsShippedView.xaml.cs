/*
 * Code-behind for a user control whose constructor just loads the XAML layout, with no further
 * logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for MarkOrderAsShippedView.xaml
    /// </summary>
    public partial class MarkOrderAsShippedView : UserControl
    {
        public MarkOrderAsShippedView()
        {
            InitializeComponent();
        }
    }
}
