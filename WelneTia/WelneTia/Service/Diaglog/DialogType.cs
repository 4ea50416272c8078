/*
 * Enumerates the dialog kinds; OK and OkCancle each have a separate _NoClose value.
 */
namespace WelneTia.Service.Diaglog
{
    public enum DialogType
    {
        None,
        OK,
        OK_NoClose,
        OkCancle,
        OKCancle_NoClose
    }
}
