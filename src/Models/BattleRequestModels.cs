using System;
using System.Collections.Generic;

namespace TorlaNex.MightAndMayhem.Client.Models
{
    /// <summary>
    /// Request to start a battle with the given team. A BattleBoostID of -1 means no boost.
    /// MissionId and Difficulty are set for campaign missions.
    /// </summary>
    public class StartBattleRequestModel
    {
        public int MissionId;
        public int Difficulty;
        public int BattleBoostID = -1;
        public List<Guid> Team;
        public TeamRoles Role;
    }

    /// <summary>
    /// The side a team plays in a battle.
    /// </summary>
    public enum TeamRoles
    {
        Attack,
        Defend
    }
}
