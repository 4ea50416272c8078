/*
 * Two visibility modes numbered from 1; the default of 0 is unnamed.
 */
namespace QuavoTor.Service.Pagination
{
    public enum VisbleMode
    {
        Part = 1,
        All = 2
    }
}
