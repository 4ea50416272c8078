/*
 * Fetches home-page data asynchronously through two API clients and passes the outcome to caller
 * callbacks. When GotData() is true, the response's JData goes to onSuccess; otherwise its Msg
 * goes to onFailed. Either callback may be null, in which case it is skipped.
 */
using System;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Contract;
using QuavoTor.Common.Utility;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.Manager
{
    /// <summary>
    /// 首页相关操作管理
    /// </summary>
    public class HomeManager
    {
        /// <summary>
        /// 获取当季主推信息
        /// </summary>
        public static void GetCurrentSales(Action<R399Config<BrandTree399>> onSuccess, Action<string> onFailed)
        {
            var apiClient = new W399BrandTreeApiClient
            {
                DataSrc = "WR_HOME_RETAIL"
            };
            // Returns without waiting. The lambda runs only when the request finishes, so callers
            // get the result solely through the callbacks.
            apiClient.ExecuteAsync(result =>
            {
                if (result.GotData())
                {
                    onSuccess?.Invoke(result.JData);
                }
                else
                {
                    onFailed?.Invoke(result.Msg);
                }
            });
        }

        /// <summary>
        /// 获取重要公告
        /// </summary>
        public static void GetImportantNotice(Action<R393Notice> onSuccess, Action<string> onFailed)
        {
            var api = new W393NoticeApiClient();
            // Same flow as GetCurrentSales, with a notice client that needs no extra settings
            // before ExecuteAsync.
            api.ExecuteAsync(result =>
            {
                if (result.GotData())
                {
                    onSuccess?.Invoke(result.JData);
                }
                else
                {
                    onFailed?.Invoke(result.Msg);
                }
            });
        }
    }
}
