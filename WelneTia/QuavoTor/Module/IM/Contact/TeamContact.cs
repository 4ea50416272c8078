/*
 * A group chat contact whose member list is refreshed on demand: RefreshAllTeamMemberInfo asks the
 * IM SDK for the members and rebuilds MemberList on the UI thread, linking each member to a
 * contact from HIMClient.
 */
using System.Collections.ObjectModel;
using NIM;
using NIM.Team;
using QuavoTor.Common.Utility;

namespace QuavoTor.Module.IM.Contact
{
    /// <summary>
    /// 群
    /// </summary>
    public class TeamContact : BaseContact
    {
        public TeamContact(string teamId, string name) : base(teamId, name)
        {
        }

        /// <summary>
        /// 群成员
        /// </summary>
        public ObservableCollection<TeamMemberInfo> MemberList { get; } = new ObservableCollection<TeamMemberInfo>();

        /// <summary>
        /// 重新读取群成员
        /// </summary>
        public void RefreshAllTeamMemberInfo()
        {
            TeamAPI.QueryTeamMembersInfo(Id, (code, members) =>
            {
                // On failure the existing member list is left as it was.
                if (code != ResponseCode.RES_SUCCESS) return;
                CommonHelper.InvokeOnUI(() =>
                {
                    // Clearing and refilling happen together on the UI thread, which owns the
                    // bound collection.
                    MemberList.Clear();
                    foreach (var member in members)
                    {
                        // Because isCreate is true, members who aren't friends still get a
                        // contact, and the current user's id maps to UserContact.
                        MemberList.Add(new TeamMemberInfo(member) { ContactInfo = HIMClient.Instance.GetFriendContact(member.AccountId, true) });
                    }
                });
            });
        }
    }
}
