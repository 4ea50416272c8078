/*
 * Paging load states numbered from 1, so a default of 0 matches no member.
 */
using QuavoTor.Model.Bindable;

namespace QuavoTor.Service.Pagination
{
    public enum LoadingStatusType
    {
        Loading = 1,
        Loaded = 2,
        LoadedAndNoOne = 3,
        Error = 4
    }
}
