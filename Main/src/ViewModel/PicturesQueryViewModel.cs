/*
 * Supplies the searchable picture fields for a query screen. BuildQueryFields lists four Pictures
 * columns and one ProductPictures column, then sorts them by display title using this class's own
 * Compare. The constructor makes the first field in sorted order the default selection.
 */
#region Using Directives

using Main.DataObject;
using Main.DatabaseManager;
using System.Collections.Generic;

#endregion Using Directives

namespace Main.ViewModel
{
    public class PicturesQueryViewModel : QueryViewModel, IComparer<QueryFieldDO>
    {
        #region Constructor

        public PicturesQueryViewModel(BaseViewModel owner)
            : base(owner)
        {
            AvailableQueryFields = BuildQueryFields();
            // After sorting, "All pictures for Product ID of product" comes first alphabetically,
            // so the ProductPictures field is the default rather than PictureID.
            SelectedQueryField = AvailableQueryFields[0];
        }

        #endregion Constructor

        #region Methods

        private List<QueryFieldDO> BuildQueryFields()
        {
            List<QueryFieldDO> availableDataFields = new List<QueryFieldDO>();

            availableDataFields.Add(new QueryFieldDO(TableNamesEnum.Pictures, "PictureID", "Picture ID", DataTypeEnum.Number));
            availableDataFields.Add(new QueryFieldDO(TableNamesEnum.Pictures, "Title", "Title", DataTypeEnum.String));
            availableDataFields.Add(new QueryFieldDO(TableNamesEnum.Pictures, "LocalComputerName", "Local Computer Name", DataTypeEnum.String));
            availableDataFields.Add(new QueryFieldDO(TableNamesEnum.Pictures, "LocalPath", "Local Path", DataTypeEnum.String));
            availableDataFields.Add(new QueryFieldDO(TableNamesEnum.ProductPictures, "ProductID", "All pictures for Product ID of product", DataTypeEnum.Number));

            // List.Sort uses this instance as the IComparer, so the order follows Compare below.
            availableDataFields.Sort(this);

            return availableDataFields;
        }

        /// <summary>
        /// Orders fields by Title with string.CompareTo, which compares by the current culture.
        /// </summary>
        public int Compare(QueryFieldDO x, QueryFieldDO y)
        {
            return x.Title.CompareTo(y.Title);
        }
        #endregion Methods
    }
}
