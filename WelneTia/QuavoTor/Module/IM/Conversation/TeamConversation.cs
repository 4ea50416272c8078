/*
 * A conversation over a TeamContact whose SessionType is always Team; everything else comes from
 * BaseConversation, with an optional SessionInfo passed through.
 */
using NIM.Session;
using QuavoTor.Module.IM.Contact;

namespace QuavoTor.Module.IM.Conversation
{
    /// <summary>
    /// 群聊会话
    /// </summary>
    public class TeamConversation : BaseConversation
    {
        public override NIMSessionType SessionType
        {
            get
            {
                return NIMSessionType.Team;
            }
        }

        public TeamConversation(TeamContact contact, SessionInfo sessionInfo = null)
            : base(contact, sessionInfo)
        {
        }
    }
}
