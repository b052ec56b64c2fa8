/*
 * Code-behind with no logic beyond loading the control's XAML layout in its constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Main.View {
    /// <summary>
    /// Interaction logic for CreateListingSubmissionResultsView.xaml
    /// </summary>
    public partial class CreateListingSubmissionResultsView : UserControl {
        public CreateListingSubmissionResultsView() {
            InitializeComponent();
        }
    }
}
