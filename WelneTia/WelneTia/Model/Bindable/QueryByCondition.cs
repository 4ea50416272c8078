/*
 * Parameterless void delegate, so callers pass no condition through it.
 */
namespace WelneTia.Model.Bindable
{
    public delegate void QueryByCondition();
}
