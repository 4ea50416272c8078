/*
 * Unlocks one exchange order by posting its returnsId to the unLockReturns endpoint through the
 * order base class, with the response read as R_Base. Callers set returnsId on Sender, which the
 * constructor creates, before calling ExecutePost.
 */
using QuavoTor.Model.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 换货单解锁接口
    /// /api/returns/7908/v1/unLockReturns
    /// </summary>
    public class W7908ExchangeOrderUnlockApiClient : BaseOrderRestApiClient<S_ExchangeOrderUnlock7908, R_Base>
    {
        public S_ExchangeOrderUnlock7908 Sender;
        /// <summary>
        /// 构造接口
        /// </summary>
        public W7908ExchangeOrderUnlockApiClient()
        {
            Sender = GetSender();
        }

        protected override string RestApiTag
        {
            get { return "/api/returns/7908/v1/unLockReturns"; }
        }

        /// <summary>
        /// 调用接口
        /// </summary>
        /// <returns>接口调用结果</returns>
        public override R_Rest_InfoResult<R_Base> ExecutePost()
        {
            return PostInfo(Sender, "");
        }
    }

    /// <summary>
    /// Each request carries a single ID, so unlocking several orders takes several calls.
    /// </summary>
    public class S_ExchangeOrderUnlock7908 : S_Base
    {
        /// <summary>
        /// 换货单Id
        /// </summary>
        public string returnsId { get; set; }
    }
}
