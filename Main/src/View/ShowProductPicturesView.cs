using System.Windows.Controls;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ShowProductPicturesView.xaml
    /// </summary>
    public partial class ShowProductPicturesView : UserControl
    {
        /// <summary>
        /// The code-behind only loads the XAML, which declares no handlers.
        /// </summary>
        public ShowProductPicturesView()
        {
            InitializeComponent();
        }
    }
}
