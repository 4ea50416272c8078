/*
 * Builds and sends the update-package query. It takes the base sender, sets the data source to
 * WR_APP_UPDATE and op to "1", and returns the R399Config<UpdateInfo> result from GetInfo.
 */
using WelneTia.Model.Contract;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 取本客户端（平台见请求的 platform）的升级包版本：399 配置查询，数据源 WR_APP_UPDATE
    /// </summary>
    public class W399UpdateInfoApiClient : BaseApiClient<S399Config, R399Config<UpdateInfo>>
    {
        public const string SRC_WR_APP_UPDATE = "WR_APP_UPDATE";

        protected override short ApiTag
        {
            get { return 399; }
        }

        public override R_InfoResult<R399Config<UpdateInfo>> Execute()
        {
            var sender = this.GetSender();
            sender.datasrc = SRC_WR_APP_UPDATE;
            sender.op = "1";
            return this.GetInfo(sender);
        }
    }
}
