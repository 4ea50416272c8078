/*
 * Order-meeting request whose opType selects the operation, with optional activity, store and sku
 * filters.
 */
using QuavoTor.Model;
using QuavoTor.Model.Contract;
 

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 订货会列表发送数据对象
    /// </summary>
    public class S990OrderMeeting : S_Base
    {
        //列表：list
        public string opType { get; set; }
    
        /// <summary>
        /// activityId, storeId and sku are strings; Store990 returns activityId and storeId as int.
        /// </summary>
        public string activityId { get; set; }

        public string storeId { get; set; }

        public string sku { get; set; }

        //当前页码
        public string pageNo { get; set; }

        //每页数量
        public string pageSize { get; set; }
    }
}
