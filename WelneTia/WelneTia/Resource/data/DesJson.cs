/*
 * Supplies sample JSON for the designer; each property returns an object whose list is empty.
 */
namespace WelneTia.Resource.data
{
    /// <summary>
    /// 设计器用的示例数据（JSON）：空列表
    /// </summary>
    public static class DesJson
    {
        public static string R931Prod
        {
            get { return "{\"list\":[]}"; }
        }

        public static string R990rderMeeting
        {
            get { return "{\"list\":[]}"; }
        }
    }
}
