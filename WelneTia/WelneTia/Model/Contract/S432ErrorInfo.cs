using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// Error report batch; items holds any number of ErrorInfo entries.
    /// </summary>
    public class S432ErrorInfo : S_Base
    {
        /// <summary>
        /// Application path included with the report.
        /// </summary>
        public string apppath { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public string stm { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public string sts { get; set; }

        /// <summary>
        /// Error entries to send; an empty array sends a report with no errors.
        /// </summary>
        public ErrorInfo[] items { get; set; }
    }

    /// <summary>
    /// One error entry with client environment fields. Every value is a string, so numeric and flag
    /// fields must be formatted before they are set.
    /// </summary>
    public class ErrorInfo
    {
        /// <summary>
        /// 系统版本
        /// </summary>
        public string osver { get; set; }

        /// <summary>
        /// 程序版本
        /// </summary>
        public string appver { get; set; }

        /// <summary>
        /// 客户端经度，对外提供经度数值，单位度 
        /// </summary>
        public string clon { get; set; }

        /// <summary>
        /// 客户端纬度，对外纬度数值，单位度 
        /// </summary>
        public string clat { get; set; }

        /// <summary>
        /// GPS经纬度信息，精确到小数点后6位
        /// </summary>
        public string gpse { get; set; }

        /// <summary>
        /// 客户端基站信息，例如： 
        /// 460:00:224:62309 
        /// 460为国家码（中国）；00为供应商编码：Android 其中:中国移动：00，02；中国联通：01；中国电信：03 
        /// 224为：位置区域码； 
        /// 62309为小区取余一块儿，保证小区编号在：1-65536范围内，如超出此范围，进行取余操作
        /// </summary>
        public string cellid { get; set; }

        /// <summary>
        /// 发送请求带UA以免被运营商劫持
        /// </summary>
        public string ua { get; set; }

        /// <summary>
        /// 支持直接使用密码方式登录
        /// </summary>
        public string pwd { get; set; }

        /// <summary>
        ///  连接网络的类型（cmnet、cmwap等）
        /// </summary>
        public string cnt { get; set; }

        /// <summary>
        /// 手机是否插入sim卡(0没插入，1插入)
        /// </summary>
        public string ic { get; set; }

        /// <summary>
        /// wifi信息，可多个，格式：ssid,bssid,rssi,rssi，ssid与bssid用”，”分隔，为空代表没wifi信息 
        /// </summary>
        public string wifi { get; set; }

        /// <summary>
        /// 字符数组，总共占用的memory大小“仅包含系统中当前占用的内存，不包括启动phone服务时占用的内存”，单位byte，例：141476,107480
        /// </summary>
        public string sfm { get; set; }

        /// <summary>
        /// 字符数组，总共占用的storage大小“仅包含系统中当前占用的存储，不包括启动phone服务时占用的存储”，单位byte，例：141476,107480
        /// </summary>
        public string sfs { get; set; }

        /// <summary>
        /// 手机型号简介；Android=android.os.Build.MODEL返回，不超过20个汉字，超过则截取；phoneType=HTC Nexus One（前后去空格）
        /// </summary>
        public string ess { get; set; }

        /// <summary>
        /// /data/data 存储量总大小(B)
        /// </summary>
        public string sdts { get; set; }

        /// <summary>
        /// /data/data 空闲量总大小(B)
        /// </summary>
        public string sdfs { get; set; }

        /// <summary>
        /// 错误类型（系统错误；报文解析错误）
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 发生错误的时间 yyyyMMddHHmmss
        /// </summary>
        public string time { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string detail { get; set; }
    }
}
