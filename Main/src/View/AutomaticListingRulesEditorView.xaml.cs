/*
 * Code-behind for a user control; its constructor loads the XAML-defined layout through
 * InitializeComponent and nothing else happens here.
 */
namespace Main.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AutomaticListingRulesEditorView.xaml
    /// </summary>
    public partial class AutomaticListingRulesEditorView : UserControl
    {
        #region Constructor
        public AutomaticListingRulesEditorView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
