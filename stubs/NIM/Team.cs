// Stand-in for the NetEase IM SDK (NIM, not served here): teams (chat groups), kept in memory in
// this process. The logged-in account that creates a team is its creator.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NIM.Team
{
    public enum NIMTeamUserType
    {
        NIMTeamUserTypeNormal = 0,
        NIMTeamUserTypeManager = 1,
        Manager = NIMTeamUserTypeManager,
        NIMTeamUserTypeCreator = 2
    }

    public class NIMTeamInfo
    {
        public string TeamId { get; set; }
        public string Name { get; set; }
    }

    public class NIMTeamMemberInfo
    {
        public string TeamId { get; set; }
        public string AccountId { get; set; }
        public NIMTeamUserType Type { get; set; }
    }

    public delegate void TeamChangedDelegate(ResponseCode code, NIMTeamInfo team);

    public static class TeamAPI
    {
        private static readonly Dictionary<string, NIMTeamInfo> Teams = new Dictionary<string, NIMTeamInfo>();
        private static readonly List<NIMTeamMemberInfo> Members = new List<NIMTeamMemberInfo>();

        public static void CreateTeam(string name, string[] memberIds, TeamChangedDelegate handler)
        {
            NIMTeamInfo team = null;
            lock (Members)
            {
                if (ClientAPI.Account != null)
                {
                    team = new NIMTeamInfo { TeamId = Guid.NewGuid().ToString("N"), Name = name };
                    Teams[team.TeamId] = team;
                    Members.Add(new NIMTeamMemberInfo { TeamId = team.TeamId, AccountId = ClientAPI.Account, Type = NIMTeamUserType.NIMTeamUserTypeCreator });
                    AddMembers(team.TeamId, memberIds);
                }
            }
            handler?.Invoke(team != null ? ResponseCode.RES_SUCCESS : ResponseCode.RES_FAILED, team);
        }

        public static void Invite(string teamId, string[] memberIds, TeamChangedDelegate handler)
        {
            NIMTeamInfo team;
            lock (Members)
            {
                if (Teams.TryGetValue(teamId, out team)) AddMembers(teamId, memberIds);
            }
            handler?.Invoke(team != null ? ResponseCode.RES_SUCCESS : ResponseCode.RES_FAILED, team);
        }

        public static void QueryTeamInfo(string teamId, Action<NIMTeamInfo> handler)
        {
            NIMTeamInfo team;
            lock (Members) Teams.TryGetValue(teamId, out team);
            handler?.Invoke(team);
        }

        public static void QueryTeamMembersInfo(string teamId, Action<ResponseCode, NIMTeamMemberInfo[]> handler)
        {
            NIMTeamMemberInfo[] members;
            bool found;
            lock (Members)
            {
                found = Teams.ContainsKey(teamId);
                members = Members.Where(m => m.TeamId == teamId).ToArray();
            }
            handler?.Invoke(found ? ResponseCode.RES_SUCCESS : ResponseCode.RES_FAILED, members);
        }

        private static void AddMembers(string teamId, string[] memberIds)
        {
            foreach (var id in memberIds ?? new string[0])
            {
                if (!string.IsNullOrEmpty(id) && !Members.Any(m => m.TeamId == teamId && m.AccountId == id))
                {
                    Members.Add(new NIMTeamMemberInfo { TeamId = teamId, AccountId = id, Type = NIMTeamUserType.NIMTeamUserTypeNormal });
                }
            }
        }
    }
}
