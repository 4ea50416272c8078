/*
 * Paging is 0, so unset fields of this type mean Paging.
 */
namespace QuavoTor.Service.Printer.Render
{
    public enum PrintPagingMode
    {
        Paging = 0,
        UnPaging = 1
    }
}
