/*
 * Holds a status-update reply as two strings: result and type.
 */
namespace WelneTia.Model.Contract
{
    public class R914UpdataOrderStatus
    {
        public string result { get; set; }
        public string type { get; set; }
    }
}
