/*
 * Parts of a table to render; All is 0 and therefore the default.
 */
namespace QuavoTor.Service.Printer.Render
{
    public enum TableFormat
    {
        All = 0,
        Content = 1,
        Footer = 2,
        AllHeader = 3,
        NoColumnHeader = 4,
        ContentAndFooter = 5
    }
}
