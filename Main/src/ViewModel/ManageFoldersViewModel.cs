/*
 * Declares a view model that only forwards its owner to BaseViewModel and adds no header, commands
 * or data of its own, so everything it offers comes from that base class.
 */
using Common;
using Main.Helper;

namespace Main.ViewModel
{
    public class ManageFoldersViewModel : BaseViewModel
    {
        #region Constructor

        public ManageFoldersViewModel(BaseViewModel owner) : base(owner)
        {
        }

        #endregion Constructor

        #region Properties

        #endregion Properties

        #region Delegates

        /* None */

        #endregion Delegates

        #region Methods

        #region Public

        #endregion Public

        #region Internal

        /* None */

        #endregion Internal

        #region Private

        #endregion Private

        #endregion Methods
    }
}
