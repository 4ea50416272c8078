/*
 * Describes the login response. R102Login carries a customer array plus token, timeout, timestamp
 * and tag. Each Customer holds an addresses array of Address entries. Address.default_ is bound by
 * JsonProperty to the JSON key "default", because default is a reserved C# word.
 */
using Newtonsoft.Json;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 登录后客户数据对象
    /// </summary>
    public class Address
    {
        //主地址
        public string address1 { get; set; }

        //次地址
        public string address2 { get; set; }

        //区名称
        public string area { get; set; }

        //区id
        public string areaId { get; set; }

        //生日
        public string birthday { get; set; }

        //市
        public string city { get; set; }

        //地址市id
        public string cityId { get; set; }

        //是否为默认地址
        [JsonProperty("default")]
        public bool default_ { get; set; }

        //email
        public string email { get; set; }

        //名
        public string firstName { get; set; }

        //性别
        public string gender { get; set; }

        //地址列表id
        public string id { get; set; }

        //姓
        public string lastName { get; set; }

        //手机号码
        public string mobile { get; set; }

        //电话号码
        public string phone { get; set; }

        //电话号码
        public string phoneExt { get; set; }

        //省
        public string province { get; set; }

        //地址省id
        public string provinceId { get; set; }

        //邮政编码
        public string zip { get; set; }
    }

    /// <summary>
    /// 登录后客户数据对象
    /// </summary>
    public class Customer
    {
        /// <summary>
        /// Flat auto-properties with no defaults; each string field stays null when unset.
        /// </summary>
        public string actStatus { get; set; }
        public string address { get; set; }
        public string addressdetail { get; set; }
        /// <summary>
        /// Full address records; address, addressdetail and the region ids on the customer itself
        /// are separate flat strings.
        /// </summary>
        public Address[] addresses { get; set; }
        public string areaId { get; set; }
        public string brandcode { get; set; }
        public string businessType { get; set; }
        public string channel { get; set; }
        public string city { get; set; }
        public string cityId { get; set; }
        public string crmredpacketinfolist { get; set; }
        public string custCollege { get; set; }
        public string custLoginNum { get; set; }
        public string customerId { get; set; }
        public string custStatus { get; set; }
        public string custTitle { get; set; }
        public string dealerstatus { get; set; }
        public string dealerSourceType { get; set; }
        public string firstlogintime { get; set; }
        public string flag { get; set; }
        /// <summary>
        /// hasordered, hasreceivepoint, iska and regtype are the only ints here. An int left unset
        /// reads 0, which cannot be told apart from an explicit 0.
        /// </summary>
        public int hasordered { get; set; }
        public int hasreceivepoint { get; set; }
        public string impwd { get; set; }
        public string imuser { get; set; }
        public string inviter { get; set; }
        public string isFirst { get; set; }
        public int iska { get; set; }
        public string isProfileComplete { get; set; }
        public string isSource { get; set; }
        public string lastName { get; set; }
        public string memo { get; set; }
        public string mobile { get; set; }
        public string msg { get; set; }
        public string nextPwdUpdated { get; set; }
        public string nickName { get; set; }
        public string orderSoundSwitch { get; set; }
        public string orgId { get; set; }
        public string password { get; set; }
        public string province { get; set; }
        public string provinceId { get; set; }
        /// <summary>
        /// regionCode is a string, as in R1003BillingInfo.
        /// </summary>
        public string regionCode { get; set; }
        public string regname { get; set; }
        public int regtype { get; set; }
        public string secret { get; set; }
        public string secretaryEmail { get; set; }
        public string secretaryMobile { get; set; }
        public string storeid { get; set; }
        public string storename { get; set; }
        public string tag { get; set; }
        public string telephone { get; set; }
        public string userType { get; set; }
        public string weight { get; set; }
    }

    /// <summary>
    /// 登录后返回
    /// </summary>
    public class R102Login
    {
        //登录后客户数据对象
        public Customer[] customer { get; set; }

        /// <summary>
        /// tag appears both here and on each Customer; nothing here ties the two values together.
        /// </summary>
        public string tag { get; set; }
        /// <summary>
        /// timeout is a string and must be parsed before it is used as a number.
        /// </summary>
        public string timeout { get; set; }
        /// <summary>
        /// timestamp is the only long and reads 0 when unset.
        /// </summary>
        public long timestamp { get; set; }
        public string token { get; set; }

        //结果类型
        public string type { get; set; }
    }
}
