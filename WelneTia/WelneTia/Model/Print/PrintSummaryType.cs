/*
 * Print summary kinds, where None is 0 and Driver is 1.
 */
namespace WelneTia.Model.Print
{
    public enum PrintSummaryType
    {
        None = 0,
        Driver = 1,
    }
}
