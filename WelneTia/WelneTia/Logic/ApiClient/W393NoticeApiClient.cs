/*
 * Sends request 393 asking for one fixed page; no input is taken, so every call sends the same
 * four values.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W393NoticeApiClient : BaseApiClient<S393Notice, R393Notice>
    {
        protected override short ApiTag
        {
            get { return 393; }
        }

        public override R_InfoResult<R393Notice> Execute()
        {
            var sender = GetSender();
            // Page and size go as strings: page 1 of size 20.
            sender.respage = "1";
            sender.pagesize = "20";
            sender.treecode = "zytz";
            sender.tver = "1";
            return GetInfo(sender);
        }

    }
}
