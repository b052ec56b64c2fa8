using System.Windows.Controls;
using System.Windows;

namespace Main.View
{
    /// <summary>
    /// Interaction logic for ManageBestOffersView.xaml
    /// </summary>
    public partial class ManageBestOffersView : UserControl
    {
        /// <summary>
        /// Constructor for Manage Best Offers View
        /// </summary>
        public ManageBestOffersView()
        {
            // Only loads the XAML. This view has no logic of its own in code-behind.
            InitializeComponent();
        }
    }
}
