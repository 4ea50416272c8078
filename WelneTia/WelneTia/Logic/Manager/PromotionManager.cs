/*
 * Wraps the promotion query and modify API clients. Each method fills the client's condition
 * object, starts the request, and reports back through one callback with three values: whether
 * GotData() succeeded, the JData payload and the Msg text. The callback may be null.
 */
using System;
using System.Collections.Generic;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Common.Logging;

namespace WelneTia.Logic.Manager
{
    /// <summary>
    /// 促销管理
    /// </summary>
    public class PromotionManager
    {
        /// <summary>
        /// 获取促销列表
        /// </summary>
        /// <param name="brandName"></param>
        /// <param name="resultAction"></param>
        public static void GetPromotinList(string brandName, Action<bool, R971PromotionList, string> resultAction)
        {
            var apiClient = new W971PromotionQueryApiClient();
            // An empty brandName becomes null, so an empty name and a null one leave the condition
            // in the same state.
            apiClient.proConditions.brandName = string.IsNullOrEmpty(brandName) ? null : brandName;
            apiClient.ExecuteAsync(res => resultAction?.Invoke(res.GotData(), res.JData, res.Msg));
        }

        /// <summary>
        /// 获取修改促销的初始化信息
        /// </summary>
        /// <param name="brandCode"></param>
        /// <param name="resultAction"></param>
        public static void GetModifyPromotionInfo(string brandCode, Action<bool, R972PromotionModify, string> resultAction)
        {
            var apiClient = new W972PromotionModifyApiClient();
            apiClient.conditions.brandCode = brandCode;
            // Only operType separates this call from the save in ModifyPromotionList, which uses
            // the same client type with "2".
            apiClient.conditions.operType = "1";
            apiClient.ExecuteAsync(res => resultAction?.Invoke(res.GotData(), res.JData, res.Msg));
        }

        /// <summary>
        /// 保存修改后的促销信息
        /// </summary>
        /// <param name="brandCode"></param>
        /// <param name="list"></param>
        /// <param name="resultAction"></param>
        public static void ModifyPromotionList(IList<ShowPricetypePromotion> list, string normalStoreProm, string specialStoreProm, string brandCode, int sort, Action<bool, R972PromotionModify, string> resultAction)
        {
            var mList = new List<PromotionModify>();
            // A null list leaves mList empty, so the save still runs with no price-type entries
            // rather than failing.
            if (list != null)
            {
                foreach (var item in list)
                {
                    // Each row contributes only its price type id (item.info.id) and its Promotion
                    // value; other fields on the row are not copied into PromotionModify.
                    mList.Add(new PromotionModify()
                    {
                        pricetypeId = item.info.id,
                        promotions = item.Promotion
                    });
                }
            }
            var apiClient = new W972PromotionModifyApiClient();
            apiClient.conditions.brandCode = brandCode;
            apiClient.conditions.operType = "2";
            // normalStoreProm goes into linkDesc and specialStoreProm into remark. The field names
            // differ from the parameter names, so keep this mapping when editing either side.
            apiClient.conditions.linkDesc = normalStoreProm;
            apiClient.conditions.remark = specialStoreProm;
            apiClient.conditions.sort = sort;
            apiClient.conditions.list = mList;
            apiClient.ExecuteAsync(res =>
            {
                resultAction?.Invoke(res.GotData(), res.JData, res.Msg);
            });
        }

    }
}
