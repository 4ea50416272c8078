/*
 * Conversation type derived from P2PConversation with no behaviour of its own; its constructor
 * passes the one-to-one contact to the base and leaves session info at its null default.
 */
using NIM.Session;
using System.Collections.Concurrent;
using System.Drawing.Imaging;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Model.Bindable;
using QuavoTor.Module.IM.Contact;
using QuavoTor.Module.IM.Msg;
using QuavoTor.Service.Diaglog;

namespace QuavoTor.Module.IM.Conversation
{
    public class CSConversation : P2PConversation
    {
        private const string CUSTOMER_SERVICE_UID = "servicedesk01";
        public CSConversation(P2pContact contact) : base(contact)
        {
        }
    }

}
