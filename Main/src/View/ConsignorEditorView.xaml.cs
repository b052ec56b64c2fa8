/*
 * Code-behind for a user control; its constructor only builds the XAML-defined layout through
 * InitializeComponent.
 */
namespace Main.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ConsignorEditorView.xaml
    /// </summary>
    public partial class ConsignorEditorView : UserControl
    {
        #region Constructor
        public ConsignorEditorView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
