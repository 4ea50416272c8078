/*
 * Data-grid row wrapping one store recharge log record; its constructor sets no sort index.
 */
using WelneTia.Logic.ApiClient;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    public class ShowStoreRechargeModel:BaseDataGridModel
    {
        public R11806StoreRechargeLog RechargeLog { get; set; }

        public ShowStoreRechargeModel(R11806StoreRechargeLog item)
        {
            RechargeLog = item;
        }
    }
}
