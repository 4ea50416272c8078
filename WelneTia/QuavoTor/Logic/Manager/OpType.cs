/*
 * Four operation kinds whose lower-case names keep that case as strings.
 */
namespace QuavoTor.Logic.Manager
{
    public enum OpType
    {
        add,
        stop,
        get,
        modify
    }
}
