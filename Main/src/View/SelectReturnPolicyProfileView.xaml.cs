/*
 * Code-behind for a user control whose content comes only from its XAML markup.
 */
using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for SelectReturnPolicyProfileView.xaml
    /// </summary>
    public partial class SelectReturnPolicyProfileView : UserControl
    {
        public SelectReturnPolicyProfileView()
        {
            // Builds the controls declared in the markup, so named elements exist only after this
            // call.
            InitializeComponent();
        }
    }
}
