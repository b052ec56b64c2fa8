/*
 * Code-behind for a user control; its constructor loads the XAML-defined layout through
 * InitializeComponent, and the class holds no other logic.
 */
namespace Main.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DisplayUSPSShipmentTrackingInfoView.xaml
    /// </summary>
    public partial class DisplayUSPSShipmentTrackingInfoView : UserControl
    {
        #region Constructor
        public DisplayUSPSShipmentTrackingInfoView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
