using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 营业额详情数据发送对象
    /// </summary>
    public class S1013BillingSummaryDetail : S_Base
    {
        //场次类型：1消费场次、2退款场次
        public string summaryType { get; set; }

        //订单编号
        public string orderNo { get; set; }

        //下单时间--开始
        public string closedStartDate { get; set; }

        //下单时间--结束
        public string closedEndDate { get; set; }

        //消费时间--开始
        public string payedStartDate { get; set; }

        //消费时间--结束
        public string payedEndDate { get; set; }
    
        //支付方式
        public string payType { get; set; }

        //子支付方式
        public string subPayType { get; set; }

        //店铺名称
        public string storeName { get; set; }

        //店铺号码
        public string storeMobile { get; set; }

        //派送员
        public string deliverMan { get; set; }

        //订单类型
        public string orderType { get; set; }

        //核销状态
        public string verifyStatus { get; set; }
       
        //每页数量
        public int pageSize { get; set; }

        //当前页码
        public int pageNo { get; set; }
    }
}
