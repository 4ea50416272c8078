/*
 * Exposes SelectedSr to the page: the host sets the property and the script reads it through
 * getSr, which may return null.
 */
namespace WelneTia.Service.CefNotify
{
    public class SrGoalJsEvent : BaseJsEvent
    {
        public string? SelectedSr { get; set; }

        /// <summary>
        /// Js返回内容给前端
        /// </summary>
        /// <returns></returns>
        public string getSr()
        {
            return SelectedSr;
        }
    }
}
