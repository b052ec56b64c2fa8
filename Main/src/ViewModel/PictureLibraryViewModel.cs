/*
 * Builds a SQL condition from the query panel's selected field, operator and values and passes it
 * to the picture display view model, which runs the search. The constructor creates both child
 * view models with this instance as their owner. Search, bound through SearchCommand, reads from
 * the query child and writes to the display child, reporting progress and errors through Message.
 * When the chosen field belongs to the ProductPictures table, the condition is wrapped in a
 * PictureID IN subquery so that it still filters rows of Pictures.
 */
#region using

using Main.DataObject;
using Main.DatabaseManager;
using Main.Helper;
using Common;
using System;
using System.Linq;
using System.Windows;

#endregion

namespace Main.ViewModel
{
    public class PictureLibraryViewModel : BaseViewModel
    {
        #region Data properties

        /// <summary>
        /// The command is created on the first get and reused afterwards; the command parameter is
        /// ignored.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                if (_searchCommand == null)
                    _searchCommand = new RelayCommand(p => Search());
                return _searchCommand;
            }
        }

        public PicturesQueryViewModel PicturesQueryViewModelObj
        {
            get;
            private set;
        }

        public ShowPicturesViewModel ShowPicturesViewModelObj
        {
            get;
            private set;
        }

        #endregion

        #region Private Fields

        private RelayCommand _searchCommand = null;

        #endregion

        #region Constructor

        public PictureLibraryViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Picture Library";
            PicturesQueryViewModelObj = new PicturesQueryViewModel(this);
            ShowPicturesViewModelObj = new ShowPicturesViewModel(this);
            // The embedded display panel is shown without its own close button in this view.
            ShowPicturesViewModelObj.IsDisplayCloseButtonVisible = false;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Message goes through three states: a stand-by notice first, then either an error or null
        /// once the display has loaded.
        /// </summary>
        private void Search()
        {
            Message = new InfoMessageType("Searching. Please stand by...");
            QueryFieldDO queryField = PicturesQueryViewModelObj.SelectedQueryField;
            QueryOperator selectedOperator = PicturesQueryViewModelObj.SelectedOperator;
            object value1ToSearch = PicturesQueryViewModelObj.Value1ToSearch;
            object value2ToSearch = PicturesQueryViewModelObj.Value2ToSearch;

            // These prefixes act as table aliases, so the generated condition and the subquery
            // must use the same ones.
            string tablePrefixForPictures = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Pictures);
            string tablePrefixForProductPictures = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.ProductPictures);

            string whereClauseToFind2030Index = string.Empty;
            // For a ProductPictures field this builds the subquery head "<Pictures
            // prefix>.PictureID IN (SELECT PictureID FROM ProductPictures <prefix>" plus the WHERE
            // constant. The field condition and the closing parenthesis are appended only after
            // the condition has been generated without error.
            if (queryField.TableName == TableNamesEnum.ProductPictures)
            {
                whereClauseToFind2030Index = tablePrefixForPictures + ".PictureID IN (";
                whereClauseToFind2030Index += string.Concat("SELECT PictureID FROM ", TableNamesEnum.ProductPictures, " ", tablePrefixForProductPictures, SharedNonUIConstantsType.WHERE);
            }

            string whereClauseToFind1015Index;
            string errorMessage = QueryViewModel.GenerateSearchSqlCondition(queryField, selectedOperator,
                value1ToSearch, value2ToSearch, out whereClauseToFind1015Index);
            // A non-blank error stops the search before the display is touched, so the pictures
            // from the previous search stay on screen.
            if (!String.IsNullOrWhiteSpace(errorMessage))
            {
                Message = new ErrorMessageType(errorMessage);
                return;
            }

            if (queryField.TableName == TableNamesEnum.ProductPictures)
            {
                // Closes the subquery, giving "… IN (SELECT PictureID FROM … WHERE <condition>)".
                whereClauseToFind2030Index = whereClauseToFind2030Index + whereClauseToFind1015Index + ")";
            }
            else
            {
                whereClauseToFind2030Index = whereClauseToFind1015Index;
            }

            // The title shows the raw condition text that was passed to the display.
            ShowPicturesViewModelObj.ViewTitle = whereClauseToFind2030Index;

            //Trigger search
            try
            {
                // Any exception thrown while the display loads is reported as an invalid value,
                // whatever its cause, and Message is cleared only on success.
                ShowPicturesViewModelObj.Initialize(whereClauseToFind2030Index);
                Message = null;
            }
            catch (Exception)
            {
                Message = new ErrorMessageType("The value entered is not valid.");
            }
        }
        #endregion
    }
}
