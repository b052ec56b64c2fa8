using System.Windows;
using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for LeaveFeedbackView.xaml
    /// </summary>
    public partial class LeaveFeedbackView : UserControl
    {
        /// <summary>
        /// Builds the controls declared in LeaveFeedbackView.xaml; no other code-behind.
        /// </summary>
        public LeaveFeedbackView()
        {
            InitializeComponent();
        }
    }
}
