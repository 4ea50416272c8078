/*
 * Wraps one List984 payment-detail record as a grid row and resolves its week-order status and
 * receipt-type codes against the shared dictionaries. The constructor has to store the record
 * before the lookups, because both lookups read the codes through ShowData.
 */
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Contract;
using QuavoTor.Model.Bindable;
using QuavoTor.Logic.Manager;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 说明：付款详情信息
    /// </summary>
    public class ShowPayDetailModel : BaseDataGridModel
    {

        public List984 _showData;
        /// <summary>
        /// 付款详情显示数据
        /// </summary>
        public List984 ShowData
        {
            get { return _showData; }
            set { Set(() => ShowData, ref _showData, value); }
        }
        
        /// <summary>
        /// Declared nullable, but the constructor always gives it a value: an unmatched
        /// receipt-type code yields a pair with a null Key and Value, not null.
        /// </summary>
        private KeyValuePair<string, string>? _receiptType;
        /// <summary>
        /// 款项类型
        /// </summary>
        public KeyValuePair<string, string>? ReceiptType
        {
            get { return _receiptType; }
            set { Set(() => ReceiptType, ref _receiptType, value); }
        }

         private KeyValuePair<string, string> _weekStatus;
        /// <summary>
        /// 周单状态
        /// </summary>
        public KeyValuePair<string, string> WeekStatus
        {
            get { return _weekStatus; }
            set { Set(() => WeekStatus, ref _weekStatus, value); }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public ShowPayDetailModel(List984 model, int sortIndex)
        {
            SortIndex = sortIndex;
            ShowData = model;

            var weekOrderStatus = BaseManager.GetCommonDict("weekOrderStatus");
            // A null record fails here as soon as the dictionary has an entry to compare, because
            // the lambda reads ShowData.weekOrderStatus.
            Set(() => WeekStatus, ref _weekStatus, weekOrderStatus.FirstOrDefault(p => p.Key == ShowData.weekOrderStatus));

            var receiptType = BaseManager.GetCommonDict("receiptType");
            Set(() => ReceiptType, ref _receiptType, receiptType.FirstOrDefault(p => p.Key == ShowData.receiptType));
            
        }
    }
}
