/*
 * Object exposed to a browser page, whose lower-case methods the script calls. The host hands in
 * the store list with SetBindStores, and the page reads it back as JSON through getStores, or "[]"
 * when no list has been set. addStore and removeStore only raise OnSelectStore or OnRemoveStore
 * with the store code. getStoreInfo looks a store up by code through the API client and reports
 * failures through OnGetErrorInfo. It works in one of two modes: asynchronously, calling back into
 * the page, or synchronously, returning JSON.
 */
using System.Collections.Generic;
using WelneTia.Logic.ApiClient;
using QuavoTor.Common.Serializer;
using QuavoTor.Model.Contract;

namespace WelneTia.Service.CefNotify
{
    public class SFAJsEvent : BaseJsEvent
    {
        /// <summary>
        /// js由于业务完成添加门店操作， 传递门店数据给winform
        /// </summary>
        public delegate void SelectStoreHandler(SFAJsEvent sender, string code);

        public event SelectStoreHandler? OnSelectStore;

        public event SelectStoreHandler? OnRemoveStore;

        public event SelectStoreHandler? OnGetErrorInfo;

        public const string Add_Store = "addStore";

        public const string Remove_Store = "removeStore";

        public const string Refresh_Stores = "refreshStores";

        public List<SFAStore>? Stores { get; set; }

        public void SetBindStores(List<SFAStore> stores)
        {
            Stores = stores;
        }

        public string getStores()
        {
            if (Stores != null)
                return JsonNetSerializer.Serialize(Stores);
            else
                return "[]";
        }

        public void addStore(string code)
        {
            OnSelectStore?.Invoke(this, code);
        }

        public void removeStore(string code)
        {
            OnRemoveStore?.Invoke(this, code);
        }

        /// <summary>
        /// An empty code raises an error event and returns null. With a callback name the request
        /// runs asynchronously and null is returned at once, and the result's Info is later passed
        /// to that script function. Without a callback name the call blocks and returns the
        /// serialized data, or null after raising the error event.
        /// </summary>
        public string getStoreInfo(string code, string callBackFunc)
        {
            string? res = null;

            if (string.IsNullOrEmpty(code))
            {
                OnGetErrorInfo?.Invoke(this, "门店编码为空。");
            }
            else
            {
                W98064findStoresByCodeApiClient client = new();
                client.Sender.storeCode = code;
                if(!string.IsNullOrEmpty(callBackFunc))
                {
                    client.ExecutePostAsync((result) =>
                    {
                        if (result.GotData())
                            CallJsFunc(callBackFunc, result.Info);
                        else
                            OnGetErrorInfo?.Invoke(this, result.subMessage);
                    }, true);
                }
                else
                {
                    R_Rest_InfoResult<R98064StoreInfo> result = client.ExecutePost();
                    if (result.GotData())
                        res = JsonNetSerializer.Serialize(result.data);
                    else
                        OnGetErrorInfo?.Invoke(this, result.subMessage);
                }
            }

            return res;
        }
    }
}
