/*
 * Lists products under tag 931: the caller fills filter values on prod, and Execute copies
 * selected fields onto a fresh request from GetSender, always asking for page 1 at the largest
 * list page size.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W931ProdListApiClient : BaseApiClient<S931Prod, R931Prod> 
    {
        protected override short ApiTag
        {
            get { return 931; }
        }

        public S931Prod prod { get; set; } = new S931Prod();

        public override R_InfoResult<R931Prod> Execute()
        {
            S931Prod sender = this.GetSender();

            // Any paging values on prod are ignored; only these two are sent.
            sender.pageSize = QuavoTor.Consts.MaxPageSize_ListQuery;
            sender.pricetypeId = prod.pricetypeId;
            sender.brandCode = prod.brandCode;
            sender.pageNo = 1;
            sender.issale = prod.issale;
            sender.prodBarCode = prod.prodBarCode;
            sender.prodNameZh = prod.prodNameZh;
            sender.storeType = prod.storeType;

            return this.GetInfo(sender);
        }
    }
}
