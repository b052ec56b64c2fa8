/*
 * Code-behind for a user control whose constructor builds the XAML-defined layout through
 * InitializeComponent, with no further logic.
 */
namespace Main.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ConsignorPolicyEditorView.xaml
    /// </summary>
    public partial class ConsignorPolicyEditorView : UserControl
    {
        #region Constructor
        public ConsignorPolicyEditorView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
