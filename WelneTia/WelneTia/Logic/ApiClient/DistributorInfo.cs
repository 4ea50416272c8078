using QuavoTor.Logic.Manager;
using Newtonsoft.Json;

namespace WelneTia.Logic.ApiClient
{
  /// <summary>
  /// One distributor row; flag and status come as strings.
  /// </summary>
  public  class DistributorInfo
    {
        /// <summary>
        /// 区名称
        /// </summary>
        public string areaName { get; set; }

        /// <summary>
        /// 市名称
        /// </summary>
        public string cityName { get; set; }

        /// <summary>
        /// 添加时间
        /// </summary>
        public string created { get; set; }

        /// <summary>
        /// 门店ID
        /// </summary>
        public string storeId { get; set; }

        /// <summary>
        /// 联系人姓名
        /// </summary>
        public string dealerName { get; set; }

        /// <summary>
        /// 分销商类型,1使用策略分销商;2平台分销商
        /// </summary>
        public string flag { get; set; }

        /// <summary>
        /// 分销商ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 客户服务电话
        /// </summary>
        public string mobile { get; set; }

        /// <summary>
        /// 分销商名称
        /// </summary>
        public string nickName { get; set; }

        /// <summary>
        /// 订货通价格体系Id
        /// </summary>
        public string pricetypeId { get; set; }

        /// <summary>
        /// 订货通价格体系名称
        /// </summary>
        public string pricetypeName { get; set; }

        /// <summary>
        /// 省份名称
        /// </summary>
        public string provinceName { get; set; }

        /// <summary>
        /// 状态,1有效;2冻结
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public string updated { get; set; }
        //详细地址
        public string address { get; set; }
    }
}
