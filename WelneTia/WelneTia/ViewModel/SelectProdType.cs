/*
 * Product selection kinds 0 to 7, with None as 0 and so the default.
 */
namespace WelneTia.ViewModel
{
    public enum SelectProdType
    {
        None = 0,
        Gift = 1,
        RequiredProd = 2,
        AlternativeProd = 3,
        GroupProd = 4,
        SeckillProd = 5,
        SeckillProd_New = 6,
        OfflineOrder = 7,
    }
}
