using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for EndPointEditorView.xaml
    /// </summary>
    public partial class EndPointEditorView : UserControl
    {
        public EndPointEditorView()
        {
            // Loads the declared XAML layout; without this call the control stays empty.
            InitializeComponent();
        }
    }
}
