/*
 * Fetches the detail of one product under tag 764, sending the caller's ProdId together with the
 * current BaseManager.CustomerId and returning GetInfo's result unchanged.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;

namespace WelneTia.Logic.ApiClient
{    
    public class W764ProdDetailApiClient:BaseApiClient<S764ProdDetail,R764ProdDetail>
    {
        protected override short ApiTag
        {
            get { return 764; }
        }

        /// <summary>
        /// Copied as is onto the request; set it before calling Execute.
        /// </summary>
        public string ProdId { get; set; }

        public override QuavoTor.Model.Contract.R_InfoResult<R764ProdDetail> Execute()
        {
            S764ProdDetail sender = this.GetSender();
            sender.prodId = this.ProdId;
            sender.userid = QuavoTor.Logic.Manager.BaseManager.CustomerId;
            return this.GetInfo(sender);
        }
    }
}
