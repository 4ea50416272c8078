/*
 * Data-grid row for one product line of a transfer order. It keeps the TransferOrderProdInfo
 * record and adds name, unit and count strings, each set through the base Set helper, plus a
 * CanEdit flag. The constructor stores only Info, so those properties start null and CanEdit false
 * until a caller fills them.
 */
using WelneTia.Logic.ApiClient;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    public class ShowTransferOrderDetailModel : BaseDataGridModel
    {
        private bool _canEdit;

        private string _prodName;

        private string _prodUnit;

        /// <summary>
        /// The count is held as text, so nothing here checks that it is a number.
        /// </summary>
        private string _prodCount;


        public TransferOrderProdInfo Info { get; set; }

        public ShowTransferOrderDetailModel(TransferOrderProdInfo info)
        {
            Info = info;
        }

        public bool CanEdit
        {
            get { return _canEdit; }
            set { Set(() => CanEdit, ref _canEdit, value); }
        }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProdName
        {
            get { return _prodName; }
            set { Set(() => ProdName, ref _prodName, value); }

        }

        /// <summary>
        /// 商品单位
        /// </summary>
        public string ProdUnit
        {
            get { return _prodUnit; }
            set { Set(() => ProdUnit, ref _prodUnit, value); }

        }

        /// <summary>
        /// 商品数量
        /// </summary>
        public string ProdCount
        {
            get { return _prodCount; }
            set { Set(() => ProdCount, ref _prodCount, value); }

        }
    }

}
