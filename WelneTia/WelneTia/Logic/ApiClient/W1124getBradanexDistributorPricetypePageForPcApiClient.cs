/*
 * Posts the paged distributor price-type query and returns DistributorInfo rows in R_List. The
 * constructor copies PageNo, PageSize and flag into Sender once, so later changes to these members
 * do not reach the request; set Sender's fields instead.
 */
using WelneTia.Logic;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using Newtonsoft.Json;

namespace WelneTia.Logic.ApiClient
{
  public class W1124getBradanexDistributorPricetypePageForPcApiClient : BaseCustomerRestApiClient<S1124getBradanexDistributorPricetypePageForPc, R_List<DistributorInfo>>
    {
        /// <summary>
        /// Field initializers run before the constructor body, so Sender.flag always receives 1
        /// from here.
        /// </summary>
        public  int flag = 1;
        public S1124getBradanexDistributorPricetypePageForPc Sender { get; set; }

        protected override string RestApiTag =>  "/api/dealer/1124/v1/getBradanexDistributorPricetypePageForPc";


        public int PageNo { get; set; } = 1;

        public int PageSize { get; set; } = QuavoTor.Consts.MaxPageSize_ListQuery;

        public W1124getBradanexDistributorPricetypePageForPcApiClient()
        {
            Sender = GetSender();
            Sender.pageNo = PageNo;
            Sender.pageSize = PageSize;
            Sender.flag = this.flag;
        }

        public override R_Rest_InfoResult<R_List<DistributorInfo>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
}
