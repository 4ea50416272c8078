/*
 * Confirms an offline order by posting to a fixed REST path through BaseDealerRestApiClient. The
 * constructor builds Sender with GetSender, so the caller sets Sender.orderId and then calls
 * ExecutePost, which posts that same object.
 */
using System;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1535orderConfirmApiClient : BaseDealerRestApiClient<S1535orderConfirm, Object>
    {
        public S1535orderConfirm Sender { get; set; }

        protected override string RestApiTag => "/api/offlineOrder/1535/v1/orderConfirm";

        public W1535orderConfirmApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<Object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    public class S1535orderConfirm : S_Base
    {
        public string orderId { get; set; }
    }
}
