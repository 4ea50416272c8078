/*
 * Sends request 901 with the sender exactly as GetSender builds it; the class adds no fields or
 * conditions of its own.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W901DictApiClient : BaseApiClient<S901Dict, R901Dict>
    {
        protected override short ApiTag
        {
            get { return 901; }
        }

        public override R_InfoResult<R901Dict> Execute()
        {
            var sender = GetSender();

            return GetInfo(sender);
        }
    }
}
