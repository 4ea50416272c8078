/*
 * Holds the filter inputs for the transfer-order list: creation and check date ranges, the in and
 * out warehouses, checker and creator names, a check status, a transfer type and an order number.
 * Each property stores its value through the base Set call. Warehouses are held as whole
 * R1500findWarehouseList records rather than as IDs.
 */
using System;
using System.Collections.Generic;
using WelneTia.Logic.ApiClient;
using QuavoTor.Model;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 调拨单列表筛选条件
    /// </summary>
    public class ShowTransferOrderFilterModel : BaseModel
    {
        private DateTime? _createStartDate;
        /// <summary>
        /// Null means no creation date bound was picked; the check dates below follow the same
        /// rule.
        /// </summary>
        public DateTime? CreateStartDate { get { return _createStartDate; } set { Set(() => CreateStartDate, ref _createStartDate, value); } }

        private DateTime? _createEndDate;
        public DateTime? CreateEndDate { get { return _createEndDate; } set { Set(() => CreateEndDate, ref _createEndDate, value); } }

        private DateTime? _checkStartDate;
        public DateTime? CheckStartDate { get { return _checkStartDate; } set { Set(() => CheckStartDate, ref _checkStartDate, value); } }

        private DateTime? _checkEndDate;
        public DateTime? CheckEndDate { get { return _checkEndDate; } set { Set(() => CheckEndDate, ref _checkEndDate, value); } }

        private R1500findWarehouseList _selectedInWarehouse;
        /// <summary>
        /// 调入仓库
        /// </summary>
        public R1500findWarehouseList SelectedInWarehouse { get { return _selectedInWarehouse; } set { Set(() => SelectedInWarehouse, ref _selectedInWarehouse, value); } }

        private R1500findWarehouseList _selectedOutWarehouse;
        /// <summary>
        /// 调出仓库
        /// </summary>
        public R1500findWarehouseList SelectedOutWarehouse { get { return _selectedOutWarehouse; } set { Set(() => SelectedOutWarehouse, ref _selectedOutWarehouse, value); } }

        private string _checkName;
        /// <summary>
        /// 审核人
        /// </summary>
        public string CheckName { get { return _checkName; } set { Set(() => CheckName, ref _checkName, value); } }

        private string _createBy;
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateBy { get { return _createBy; } set { Set(() => CreateBy, ref _createBy, value); } }

        private KeyValuePair<string, string> _checkStatus;
        /// <summary>
        /// KeyValuePair is a struct, so an unpicked status is the default pair with a null Key, not
        /// null itself. TransType behaves the same way.
        /// </summary>
        public KeyValuePair<string, string> CheckStatus { get { return _checkStatus; } set { Set(() => CheckStatus, ref _checkStatus, value); } }

        private KeyValuePair<string, string> _transType;
        public KeyValuePair<string, string> TransType { get { return _transType; } set { Set(() => TransType, ref _transType, value); } }

        private string _transferOrderNo;
        public string TransferOrderNo { get { return _transferOrderNo; } set { Set(() => TransferOrderNo, ref _transferOrderNo, value); } }
    }
}
