/*
 * Code-behind for a user control; its constructor calls InitializeComponent to build the XAML
 * layout, and no other logic is defined.
 */
namespace Main.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for BackgroundTasksSettingsEditorView.xaml
    /// </summary>
    public partial class BackgroundTasksSettingsEditorView : UserControl
    {
        #region Constructor
        public BackgroundTasksSettingsEditorView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
