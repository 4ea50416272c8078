/*
 * Downloads the service address list from Config.NaviServerUrl, decodes the reply with a
 * fixed-salt key and parses it into R_Navi, reporting failures through Msg only.
 */
using System;
using System.Net;
using System.Windows;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.Model;
using QuavoTor.Model.Contract;
using WelneTia.Logic.Manager;
using WelneTia.Model;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// Fetches the service address list. It overrides Execute because it sends no request body and
    /// does not use BaseManager.NaviSalt.
    /// </summary>
    public class W_NaviApiClient : BaseApiClient<S_Base, R_Navi>
    {
        protected override short ApiTag => 0;

        public override R_InfoResult<R_Navi> Execute()
        {
            var result = new R_InfoResult<R_Navi>();
            try
            {
                // Going offline raises the same WebException as GetInfo, so it reaches the catch
                // below.
                if (!CommonHelper.GetNetworkStatus())
                {
                    throw new WebException("本地连接没有网络服务");
                }
                var url = Config.NaviServerUrl;
                var wc = new WebClient();
                var dataBytes = wc.DownloadData(new Uri(url));
                var key = ParserManager.GetAesKey("AES_KEY_SEED_PLACEHOLDER", "http://www.vendor.example");
                // The whole reply is decoded; unlike ParseResult, no 10-byte header is read.
                result.Info = ParserManager.DecodeDataByKey(dataBytes, key);
                result.JData = BaseModel.Create<R_Navi>(result.Info);
                result.Ok = true;
            }
            catch (Exception ex)
            {
                // Any failure leaves Ok false with the exception text as Msg; Error and HttpCode
                // are not set here.
                result.Msg = ex.Message;
            }
            return result;
        }
    }
}
