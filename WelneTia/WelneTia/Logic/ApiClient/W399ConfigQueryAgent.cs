/*
 * Three clients query API tag 399 with the same S399Config request and differ only in the datasrc
 * they ask for and the element type they expect back. Each fills its request from GetSender, sets
 * op to "1" and the current BaseManager.CustomerId, then hands it to GetInfo. Brand tree data
 * takes its source from the caller, while price types and error codes use fixed sources.
 */
using QuavoTor.Logic.Manager;
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;

namespace WelneTia.Logic.ApiClient
{
    public class W399BrandTreeApiClient : BaseApiClient<QuavoTor.Model.Contract.S399Config, QuavoTor.Model.Contract.R399Config<BrandTree399>>
    {
        /// <summary>
        /// A ready-made value the caller can assign to DataSrc.
        /// </summary>
        public const string SRC_WR_HOME_RETAIL = "WR_HOME_RETAIL";

        protected override short ApiTag
        {
            get { return 399; }
        }

        /// <summary>
        /// Copied straight onto the request as datasrc, even when it was never set and is still
        /// null.
        /// </summary>
        public string DataSrc { get; set; }

        public override QuavoTor.Model.Contract.R_InfoResult<QuavoTor.Model.Contract.R399Config<BrandTree399>> Execute()
        {
            var sender = this.GetSender();
            sender.datasrc = DataSrc;
            sender.op = "1";
            sender.customer_id = BaseManager.CustomerId;
            return this.GetInfo(sender);
        }
    }

    public class W399PriceTypeApiClient : BaseApiClient<QuavoTor.Model.Contract.S399Config, QuavoTor.Model.Contract.R399Config<PriceType399>>
    {
        protected override short ApiTag
        {
            get { return 399; }
        }

        public override QuavoTor.Model.Contract.R_InfoResult<QuavoTor.Model.Contract.R399Config<PriceType399>> Execute()
        {
            var sender = this.GetSender();
            sender.datasrc = "DEALER_PRICETYPE";
            sender.op = "1";
            sender.customer_id = BaseManager.CustomerId;
            return this.GetInfo(sender);
        }
    }

    public class W399ErrorApiClient : BaseApiClient<QuavoTor.Model.Contract.S399Config, QuavoTor.Model.Contract.R399Config<Error399>>
    {
        protected override short ApiTag
        {
            get { return 399; }
        }

        public string Updated { get; set; }

        public override QuavoTor.Model.Contract.R_InfoResult<QuavoTor.Model.Contract.R399Config<Error399>> Execute()
        {
            var sender = this.GetSender();
            sender.datasrc = "CRM_ERROR_CODE";
            sender.page = "1";
            // The error code list asks for page 1 at the largest list page size in a single call,
            // with the size sent as a string.
            sender.pagesize = QuavoTor.Consts.MaxPageSize_ListQuery.ToString();
            sender.did = "00000000-38ac-abf7ff??3akmon7omv.h6";
            sender.op = "1";

            sender.updated = this.Updated;
            sender.customer_id = BaseManager.CustomerId;
           return this.GetInfo(sender);
        }
    }
}
