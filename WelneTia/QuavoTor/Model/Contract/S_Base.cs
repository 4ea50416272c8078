/*
 * Builds outgoing requests. S_Base holds the fields common to every request, Create<T> fills them
 * from Config, DeviceHelper and the current BaseManager.Token, and ToJson serializes the whole
 * object, subclass fields included. Subclasses add query conditions, raw file bytes that JSON
 * skips, or the customer and dealer ids captured when the request is constructed.
 */
using Newtonsoft.Json;
using QuavoTor.Common.Serializer;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;

namespace QuavoTor.Model.Contract
{
    /// <summary>
    /// 请求基类：每个请求共有的字段
    /// </summary>
    public class S_Base
    {
        public string grp { get; set; }
        public string lang { get; set; }
        public string platform { get; set; }
        public string ver { get; set; }
        public string src { get; set; }
        public string token { get; set; }
        public string did { get; set; }
        public string mac { get; set; }
        public string imei { get; set; }

        /// <summary>
        /// 新请求，填好每个请求共有的字段；token 取调用时的 BaseManager.Token
        /// </summary>
        public static T Create<T>() where T : S_Base, new()
        {
            // The new() constraint lets any request subclass be created and filled here; its own
            // fields start at their initializers, which for S_Base_With_CustomerInfo means the
            // current ids.
            var sender = new T();
            sender.grp = Config.AppGrp;
            sender.lang = DeviceHelper.OSLanguage;
            sender.platform = Config.AppPlatform;
            sender.ver = Config.AppVersion;
            sender.src = "default";
            // The token is read once here, so a later change to BaseManager.Token does not update
            // this request.
            sender.token = BaseManager.Token;
            sender.did = DeviceHelper.DeviceId;
            sender.mac = DeviceHelper.MacAddr;
            sender.imei = DeviceHelper.MacAddr;
            return sender;
        }

        public string ToJson()
        {
            return JsonNetSerializer.Serialize(this);
        }
    }

    /// <summary>
    /// 带查询条件的请求
    /// </summary>
    public class S_Base_With_Conditions<T> : S_Base where T : new()
    {
        /// <summary>
        /// Starts as a fresh T, so callers can set condition fields directly without a null check.
        /// </summary>
        public T conditions { get; set; } = new T();
    }

    /// <summary>
    /// 带文件内容的请求：文件单独加密后附在报文之后
    /// </summary>
    public class S_Base_With_FileBytes : S_Base
    {
        /// <summary>
        /// JsonIgnore keeps the bytes out of ToJson's output.
        /// </summary>
        [JsonIgnore]
        public byte[] fileData { get; set; }
    }

    /// <summary>
    /// 带客户信息的请求：创建时取当前登录的服务商与经销商
    /// </summary>
    public class S_Base_With_CustomerInfo : S_Base
    {
        public string customerId { get; set; } = BaseManager.CustomerId;
        public string dealerId { get; set; } = BaseManager.DealerId;
    }
}
