/*
 * Code-behind that does nothing but load the control's XAML markup in its constructor, adding no
 * logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ManageQueueEntriesView.xaml
    /// </summary>
    public partial class ManageQueueEntriesView : UserControl
    {
        public ManageQueueEntriesView()
        {
            InitializeComponent();
        }
    }
}
