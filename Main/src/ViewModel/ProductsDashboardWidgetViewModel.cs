/*
 * Supplies the Products section of a dashboard: five items, identified 1 to 5, each pairing a
 * count with a product listing. SetCount maps an item's ID to a count read from the inherited
 * mapOfCountIDEnumToDashboardDOObj. DisplayDetailsForSelectedDashboardItem maps the selected
 * item's ID to a where clause from DbManager and hands that clause to ShowProducts. The
 * constructor, the switch and the if chain must use the same IDs, because the ID alone links an
 * item to its count and to its listing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Main.Model;
using Main.DatabaseManager;
using Main.DataObject;

namespace Main.ViewModel
{
    public class ProductsDashboardWidgetViewModel : DashboardWidgetViewModel
    {
        /// <summary>
        /// Passes 4 and the "Products" title to the base, then registers the five items; their IDs
        /// are the values that SetCount and DisplayDetailsForSelectedDashboardItem branch on.
        /// </summary>
        public ProductsDashboardWidgetViewModel(DashboardViewModel owner)
            : base(owner, 4, "Products")
        {
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 1, "All products", 0, 0));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 2, "Products with Qty available to list = 0", 0, 0));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 3, "Products with Qty available to list < 0", 0, 0));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 4, "Products with Qty available to list > 0", 0, 0));
            AvailableDashboardItems.Add(new DashboardWidgetDO(this, 5, "Products not yet listed", 0, 0));
        }

        /// <summary>
        /// Sets ObjCount on the given item from the count stored behind its ID. An ID outside 1 to
        /// 5 matches no case and leaves count at 0, so the item gets 0 instead of failing.
        /// </summary>
        protected override void SetCount(DashboardWidgetDO dashboardDO)
        {
            long count = 0;

            // Example: an item created with ID 3 takes the less-than-zero branch, so its ObjCount
            // becomes the Count stored under ProductsWithQtyAvailableToListLessThanZero, or 0 if
            // that key is absent.
            switch (dashboardDO.DashboardDOID)
            {
                case 1:
                    count = GetCountOfProducts();
                    break;
                case 2:
                    count = GetCountOfProductsWithQtyAvailableToListEqualsToZero();
                    break;
                case 3:
                    count = GetCountOfProductsWithQtyAvailableToListLessThanZero();
                    break;
                case 4:
                    count = GetCountOfProductsWithQtyAvailableToListMoreThanZero();
                    break;
                case 5:
                    count = GetCountOfProductsNoyYetListed();
                    break;
            }

            dashboardDO.ObjCount = count;
        }

        /// <summary>
        /// Chooses the listing by the selected item's ID. For an ID outside 1 to 5 no listing is
        /// loaded, but the title is still copied to the owner's selected widget view.
        /// SelectedDashboardItem is read without a null check, so an item must be selected before
        /// this runs.
        /// </summary>
        protected override void DisplayDetailsForSelectedDashboardItem()
        {
            if (SelectedDashboardItem.DashboardDOID == 1)
            {
                GetProducts();
            }
            else if (SelectedDashboardItem.DashboardDOID == 2)
            {
                GetProductsWithQtyAvailableToListEqualsToZero();
            }
            else if (SelectedDashboardItem.DashboardDOID == 3)
            {
                GetProductsWithQtyAvailableToListLessThanZero();
            }
            else if (SelectedDashboardItem.DashboardDOID == 4)
            {
                GetProductsWithQtyAvailableToListMoreThanZero();
            }
            else if (SelectedDashboardItem.DashboardDOID == 5)
            {
                GetProductsNoyYetListed();
            }

            (Owner as DashboardViewModel).SelectedDashboardWidgetViewModelObj.ViewTitle = SelectedDashboardItem.ObjTitle;
        }

        /// <summary>
        /// Looks up the Products entry in the count map. When the key is missing, TryGetValue
        /// leaves dashboardDO null and 0 is returned, so a count that was never loaded reads as 0.
        /// The four methods below follow the same pattern, each with its own CountIDEnum key.
        /// </summary>
        private long GetCountOfProducts()
        {
            DashboardDO dashboardDO = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(CountIDEnum.Products, out dashboardDO);
            if (dashboardDO == null)
                return 0;

            return dashboardDO.Count;
        }

        private long GetCountOfProductsWithQtyAvailableToListEqualsToZero()
        {
            DashboardDO dashboardDO = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(CountIDEnum.ProductsWithQtyAvailableToListEqualsToZero, out dashboardDO);
            if (dashboardDO == null)
                return 0;

            return dashboardDO.Count;
        }

        private long GetCountOfProductsWithQtyAvailableToListLessThanZero()
        {
            DashboardDO dashboardDO = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(CountIDEnum.ProductsWithQtyAvailableToListLessThanZero, out dashboardDO);
            if (dashboardDO == null)
                return 0;

            return dashboardDO.Count;
        }

        private long GetCountOfProductsWithQtyAvailableToListMoreThanZero()
        {
            DashboardDO dashboardDO = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(CountIDEnum.ProductsWithQtyAvailableToListMoreThanZero, out dashboardDO);
            if (dashboardDO == null)
                return 0;

            return dashboardDO.Count;
        }

        private long GetCountOfProductsNoyYetListed()
        {
            DashboardDO dashboardDO = null;
            mapOfCountIDEnumToDashboardDOObj.TryGetValue(CountIDEnum.ProductsNoyYetListed, out dashboardDO);
            if (dashboardDO == null)
                return 0;

            return dashboardDO.Count;
        }
        /// <summary>
        /// Fetches the where clause for all products from DbManager and shows the matching
        /// products. The parameter list is empty, so the clause is passed with no bound values. The
        /// four methods below differ only in which DbManager clause they request.
        /// </summary>
        private void GetProducts()
        {
            string whereClause = BaseViewModel.DbManager.GetCountOfProductsWhereClause();
            List<Object> paramList = new List<object>();
            ShowProducts(whereClause, paramList);
        }

        private void GetProductsWithQtyAvailableToListEqualsToZero()
        {
            string whereClause = BaseViewModel.DbManager.GetCountOfProductsWithQtyAvailableToListEqualsToZeroWhereClause();
            List<Object> paramList = new List<object>();
            ShowProducts(whereClause, paramList);
        }

        private void GetProductsWithQtyAvailableToListLessThanZero()
        {
            string whereClause = BaseViewModel.DbManager.GetCountOfProductsWithQtyAvailableToListLessThanZeroWhereClause();
            List<Object> paramList = new List<object>();
            ShowProducts(whereClause, paramList);
        }

        private void GetProductsWithQtyAvailableToListMoreThanZero()
        {
            string whereClause = BaseViewModel.DbManager.GetCountOfProductsWithQtyAvailableToListMoreThanZeroWhereClause();
            List<Object> paramList = new List<object>();
            ShowProducts(whereClause, paramList);
        }

        private void GetProductsNoyYetListed()
        {
            string whereClause = BaseViewModel.DbManager.GetCountOfProductsNoyYetListedWhereClause();
            List<Object> paramList = new List<object>();
            ShowProducts(whereClause, paramList);
        }
    } // End of class ProductsDashboardWidgetViewModel
} // End of namespace
