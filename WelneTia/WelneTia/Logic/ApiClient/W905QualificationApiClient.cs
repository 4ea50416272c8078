/*
 * Builds and sends a request for API tag 905: Execute takes the sender from GetSender, sets the
 * query flag, qualifications and authority, and returns GetInfo's result for it.
 */
using System.Collections.Generic;
using WelneTia.Model.Contract;
using WelneTia.Model.Contract.Share;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W905QualificationApiClient : BaseApiClient<S905Quali, R905Quali>
    {
        public const string Add = "0";
        public const string Update = "1";
        public const string Delete = "2";

        public bool IsQuery { get; set; }

        public List<Quali> Qualis = new List<Quali>();

        public string Operation { get; set; }

        public string Authority;

        protected override short ApiTag 
        {
            get { return 905; }
        }

        public override R_InfoResult<R905Quali> Execute()
        {
            S905Quali sender = GetSender();
            // When false, isQuery is left null rather than set to "0".
            sender.isQuery = IsQuery ? "1" : null;
            // The array is taken when Execute runs, so later changes to Qualis do not reach this
            // request.
            sender.qualifications = Qualis.ToArray();
            sender.authority = Authority;

            return GetInfo(sender);
        }
    }
}
