/*
 * Data-grid row for one offline order detail record, which also looks up the record's pay type
 * code in the local OfflineOrderPayType dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using WelneTia.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    public class ShowOfflineOrderDetailModel : BaseDataGridModel
    {
        public R1533getOfflineOrderDetail Info { get; set; }

        public KeyValuePair<string, string> PayType { get; set; }

        public ShowOfflineOrderDetailModel(R1533getOfflineOrderDetail info)
        {
            Info = info;
            // When no dictionary key equals payType, FirstOrDefault yields a default pair whose
            // key and value are null.
            PayType = BaseManager.GetLocalCommonDict("OfflineOrderPayType").FirstOrDefault(kv => kv.Key == info.payType);
        }
    }
}
