/*
 * Two export query kinds; Q911 is 0 and therefore the default.
 */
namespace WelneTia.Service.Export
{
    public enum QueryType
    {
        Q911,
        Q913
    }
}
