/*
 * Sends request 989 through PostInfo with OpType and, for the add and remove cases, the ProdIds
 * list.
 */
using System.Collections.Generic;
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W989HotSaleApiClient : BaseApiClient<S989HotSale, R989HotSale>
    {
        public string OpType;

        public IList<string> ProdIds;
        
        protected override short ApiTag
        {
            get { return 989; }
        }

        public override R_InfoResult<R989HotSale> Execute()
        {
            var sender = GetSender();
            sender.opType = OpType;
            // Only "add" and "remove" copy ProdIds; any other OpType, null included, leaves
            // prodIds as GetSender set it, so "add" with two ids sends both.
            switch (OpType)
            {
                case "add":
                case "remove":
                    sender.prodIds = ProdIds;
                    break;
            }
            return PostInfo(sender);
        }

    }
}
