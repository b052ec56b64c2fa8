namespace Main.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CustomFieldValuesEditorView.xaml
    /// </summary>
    public partial class CustomFieldValuesEditorView : UserControl
    {
        #region Constructor
        /// <summary>
        /// InitializeComponent builds the controls declared in this view's XAML.
        /// </summary>
        public CustomFieldValuesEditorView()
        {
            InitializeComponent();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Both handler bodies are empty; if the XAML names them, removing the methods breaks the
        /// build.
        /// </summary>
        private void DataGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
        }

        /// <summary>
        /// The event is called when a row is selected in the data grid.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">The event information.</param>
        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        #endregion
    }
}
