/*
 * Wraps one team member for data binding, built from either a NIM team member record or a local
 * contact, leaving the other null. Replacing either source raises a change notification, and the
 * role label and deletable flag are recomputed from whichever source is set on every read.
 */
using GalaSoft.MvvmLight;
using System;

namespace QuavoTor.Module.IM.Contact
{
   public class TeamMemberInfo : ObservableObject
    {
        private BaseContact _contactInfo;
        private NIM.Team.NIMTeamMemberInfo _memberInfo;
        private string _teamRoleName = "";
        private bool _canbeDel = true;
        public TeamMemberInfo(NIM.Team.NIMTeamMemberInfo item)
        {
            MemberInfo = item;
        }
        /// <summary>
        /// Built this way, MemberInfo stays null, so the role label comes only from the signed-in
        /// user check.
        /// </summary>
        public TeamMemberInfo(BaseContact item)
        {
            ContactInfo = item;
        }

        public BaseContact ContactInfo
        {
            get { return _contactInfo; }
            set { Set(() => ContactInfo, ref _contactInfo, value); }
        }

        public NIM.Team.NIMTeamMemberInfo MemberInfo
        {
            get { return _memberInfo; }
            set { Set(() => MemberInfo, ref _memberInfo, value); }
        }

        public string TeamRoleName
        {
            get
            {
                // Cleared first so that a member with no recognised role reads as an empty label.
                _teamRoleName = "";
                if (MemberInfo?.Type == NIM.Team.NIMTeamUserType.NIMTeamUserTypeCreator)
                {
                    _teamRoleName = "群主";
                }
                else if (MemberInfo?.Type == NIM.Team.NIMTeamUserType.NIMTeamUserTypeManager)
                {
                    _teamRoleName = "管理员";
                }
                else if(MemberInfo == null)
                {
                    // With no team member record, a contact whose Id equals the signed-in user's
                    // Id is shown as the creator.
                    if (HIMClient.Instance.UserContact.Id == ContactInfo?.Id || HIMClient.Instance.UserContact.Id == MemberInfo?.AccountId)
                    {
                        _teamRoleName = "群主";
                    }
                }
                return _teamRoleName;
            }
        }

        public bool CanbeDel
        {
            get
            {

                // Creators, managers and P2pContact entries flagged IsSRRole cannot be deleted.
                // Any other member can be, including one with both sources null.
                if (MemberInfo?.Type == NIM.Team.NIMTeamUserType.NIMTeamUserTypeCreator || 
                   MemberInfo?.Type == NIM.Team.NIMTeamUserType.NIMTeamUserTypeManager 
                   || (ContactInfo != null && ContactInfo is P2pContact && ((P2pContact)ContactInfo).IsSRRole)
             )
                {
                    // Worked out again on each read, so it follows the current role.
                    _canbeDel = false;
                }
                else
                {
                    _canbeDel = true;
                }
                return _canbeDel;
            }
        }
    }
}
