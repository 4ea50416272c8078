/*
 * Wraps one order fee record as a sortable grid row, resolving its payment type name from the
 * shared "payType" dictionary and flagging the row as a service fee when its detail type is 6.
 */
using System.Linq;
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;

namespace WelneTia.Model.Bindable
{
    public class ShowBillsOrderFeeModel : QuavoTor.Model.Bindable.BaseDataGridModel
    {
        public List1017 OrderFee { get; set; }

        public string PayTypeName { get; set; }

        public bool IsServiceFee { get; set; }

        public ShowBillsOrderFeeModel(List1017 _orderFee, int sortIndex)
        {
            SortIndex = sortIndex;
            OrderFee = _orderFee;
            var payTypes = BaseManager.GetCommonDict("payType");
            PayTypeName = payTypes.FirstOrDefault(p => p.Key == _orderFee.payType).Value;
            if (_orderFee.detailType == 6)
            {
                IsServiceFee = true;
            }
        }
    }
}
