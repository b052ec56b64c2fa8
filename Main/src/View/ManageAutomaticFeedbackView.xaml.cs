/*
 * Code-behind for a user control whose constructor only loads the XAML-defined layout and adds no
 * behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ManageAutomaticFeedbackView.xaml
    /// </summary>
    public partial class ManageAutomaticFeedbackView : UserControl
    {
        public ManageAutomaticFeedbackView()
        {
            InitializeComponent();
        }
    }
}
