/*
 * Request body for confirming an order collection; it carries only the order id.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class S1534orderCollectionConfirm : S_Base
    {
        public string orderId { get; set; }
    }
}
