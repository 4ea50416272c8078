/*
 * Defines loading states and visibility modes for paging. Both enums start at 1, so the default
 * value 0 names no member.
 */
using WelneTia.Model.Bindable;
using System.Windows.Controls;

namespace WelneTia.Service.Pagination
{
    public enum   LoadingStatusType
    {
        Loading=1,
        Loaded=2,
        LoadedAndNoOne=3,
        Error=4
         
    }

    public enum VisbleMode
    {
        Part = 1,
        All = 2
    }
}
