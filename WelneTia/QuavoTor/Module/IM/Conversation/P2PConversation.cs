/*
 * One-to-one conversation: it reports its session type as P2P and passes the contact and optional
 * session info, null by default, to BaseConversation.
 */
using NIM.Session;
using QuavoTor.Module.IM.Contact;

namespace QuavoTor.Module.IM.Conversation
{
    public class P2PConversation : BaseConversation
    {
        public override NIMSessionType SessionType
        {
            get
            {
                return NIMSessionType.P2P;
            }
        }

        public P2PConversation(P2pContact contact, SessionInfo sessionInfo = null)
            : base(contact, sessionInfo)
        {
        }
    }
}
