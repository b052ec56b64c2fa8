/*
 * Five view kinds, numbered from Products (0) through Suppliers (4).
 */
namespace Main
{
    public enum ViewType
    {
        Products,
        Listings,
        Sales,
        Consignors,
        Suppliers
    }
}
