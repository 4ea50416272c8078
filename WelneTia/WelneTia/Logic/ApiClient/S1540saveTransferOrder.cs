/*
 * Request to save a transfer order. It carries the product lines in prodDetailList plus transType
 * and transferId, and W1540saveTransferOrderApiClient posts it.
 */
using WelneTia.Logic;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using Newtonsoft.Json;

namespace WelneTia.Logic.ApiClient
{
    public class S1540saveTransferOrder : QuavoTor.Model.Contract.S_Base
    {
        public TransferOrderProdInfo[] prodDetailList { get; set; }
        public string transType { get; set; }
        public string transferId { get; set; }
    }
}
