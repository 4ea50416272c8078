using System;
using WelneTia.Logic.ApiClient;
using QuavoTor.Model.Bindable;
using System.Collections.Generic;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// Data-grid row for one transfer order in a list, storing the record, its sort position and
    /// flags that decide which actions apply to it.
    /// </summary>
    public class ShowTransferOrderModel : BaseDataGridModel
    {
        public R1541findPcTransferOrders Info { get; set; }

        /// <summary>
        /// CheckStatus and TransType are not filled by the constructor and remain default pairs
        /// until set.
        /// </summary>
        public KeyValuePair<string, string> CheckStatus { get; set; }

        public KeyValuePair<string, string> TransType { get; set; }

        private bool _canOperate;

        private bool _isShowCheckMsg;

        public ShowTransferOrderModel(int index, R1541findPcTransferOrders info)
        {
            SortIndex = index;
            Info = info;
            // A null record or null checkStatus leaves CanOperate false.
            if (info?.checkStatus != null)
            {
                // String equality is exact, so only the text "0" enables operations; for example,
                // "1" or " 0" leaves it false.
                CanOperate = info.checkStatus.Equals("0");
            }
        }

        public bool CanOperate
        {
            get { return _canOperate; }
            set { Set(() => CanOperate, ref _canOperate, value); }

        }

        public bool IsShowCheckMsg
        {
            get { return _isShowCheckMsg; }
            set { Set(() => IsShowCheckMsg, ref _isShowCheckMsg, value); }

        }

        /// <summary>
        /// Unlike CanOperate, this plain auto-property does not go through Set.
        /// </summary>
        public bool CanEdit { get; set; }
    }
}
