/*
 * Holds the photo count read from a photo task's parameters.
 */
namespace WelneTia.Model.Bindable
{
    public class TaskInfo
    {
        public string picNum { get; set; }
    }
}
