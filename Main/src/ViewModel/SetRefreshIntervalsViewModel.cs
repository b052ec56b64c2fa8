/*
 * View model for the dialog that sets refresh intervals. It only sets the Header text and takes
 * everything else from BaseViewModel through the owner it is given.
 */
using System.Windows;
using Main.Helper;


namespace Main.ViewModel
{
    //=========================================================================================
    // Class SetRefreshIntervalsViewModel
    //=========================================================================================
    public class SetRefreshIntervalsViewModel : BaseViewModel
    {
        // ************************************************************************
        // Constructor
        // ************************************************************************
        #region Constructor

        public SetRefreshIntervalsViewModel(BaseViewModel owner) : base(owner)
        {
            this.Header = "Set Refresh Intervals for data fetched from eBay";
        }
        #endregion
    } // End of Class SetRefreshIntervalsViewModel
}
