/*
 * Response wrappers for two kinds of service: R_InfoResult for the query interface and
 * R_Rest_InfoResult for the microservice interface, each with GotData as its single success test.
 */
namespace QuavoTor.Model.Contract
{
    /// <summary>
    /// 查询接口的应答：报文头（类型、错误码）与解码后的数据
    /// </summary>
    public class R_InfoResult<R>
    {
        public short Type { get; set; }
        public int Error { get; set; }
        public string Info { get; set; }
        public bool Ok { get; set; }
        public string Msg { get; set; }
        public R JData { get; set; }
        public int? HttpCode { get; set; }

        public bool GotData()
        {
            // All three conditions must hold: transport Ok, server error 0 and a decoded payload,
            // so a successful reply with no data still counts as no data.
            return Ok && Error == 0 && JData != null;
        }
    }

    /// <summary>
    /// 微服务接口的应答：{code, message, subCode, subMessage, data}
    /// </summary>
    public class R_Rest_InfoResult<R>
    {
        public const string SuccessCode = "0";

        public string code { get; set; }
        public string message { get; set; }
        public string subCode { get; set; }
        public string subMessage { get; set; }
        public R data { get; set; }
        public string Info { get; set; }
        public int? HttpCode { get; set; }

        /// <summary>
        /// 服务应答了且成功（同 GotData）
        /// </summary>
        public bool Ok
        {
            get { return GotData(); }
        }

        public bool GotData()
        {
            // Success needs HTTP 200 and code "0"; a null HttpCode fails, and data is not checked,
            // so a successful reply with null data still passes.
            return HttpCode == 200 && code == SuccessCode;
        }
    }
}
