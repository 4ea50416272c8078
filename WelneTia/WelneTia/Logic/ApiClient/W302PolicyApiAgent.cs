/*
 * Requests tag-302 promotion data: Execute takes the request from GetSender, sets bg to "1" and
 * passes it to GetInfo, returning that result unchanged.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 获取促销政策
    /// </summary>
    public class W302PolicyApiAgent : BaseApiClient<S302Policy, R302Policy>
    {
        protected override short ApiTag
        {
            get { return 302; }
        }

        public override QuavoTor.Model.Contract.R_InfoResult<R302Policy> Execute()
        {
            var sender = this.GetSender();
            sender.bg = "1";//收藏才返回非关联的款项明细

            return this.GetInfo(sender);
        }
    }
}
