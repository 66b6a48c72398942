using System;
using System.Collections.Generic;
using TorlaNex.MightAndMayhem.Client.Data;

namespace TorlaNex.MightAndMayhem.Client.Models.BattleSystem
{
    /// <summary>
    /// The kind of battle being fought. Each kind has its own results screen.
    /// </summary>
    public enum BattleTypes
    {
        None,
        Campaign,
        Arena,
        Duel,
        WorldEvent,
        EliteTournament,
        TournamentSoloPass,
        Sandbox,
        BossEncounter,
        HordeEncounter
    }

    /// <summary>
    /// A battle as the server sends it: its setup and, once it has ended, its results. The account
    /// keeps the last one (AccountData.LastBattleState) so an interrupted battle can be resumed.
    /// </summary>
    public class BattleState
    {
        public BattleDataModel BattleData;
        public BattleResultsModel BattleResults;

        /// <summary>True once the battle has begun, i.e. the state is a resumed battle.</summary>
        public bool BattleStarted;
    }

    /// <summary>
    /// The setup of a battle: its kind, difficulty and the players keyed by account id.
    /// </summary>
    public class BattleDataModel
    {
        public BattleTypes BattleType;
        public int Difficulty;
        public Dictionary<int, BattleAccountModel> Players;

        /// <summary>
        /// The player with the given account id, or null if no such player is in the battle.
        /// </summary>
        public BattleAccountModel GetAccountModel(int accountId)
        {
            BattleAccountModel player;
            if (Players != null && Players.TryGetValue(accountId, out player))
            {
                return player;
            }
            return null;
        }

        /// <summary>
        /// The first player that is not the local account (Account.AccountID), or null if there is
        /// none.
        /// </summary>
        public BattleAccountModel GetOpponentAccount()
        {
            if (Players == null)
            {
                return null;
            }
            foreach (BattleAccountModel player in Players.Values)
            {
                if (player != null && player.ID != Account.AccountID)
                {
                    return player;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// One player of a battle and the team it fights with.
    /// </summary>
    public class BattleAccountModel
    {
        public int ID;
        public bool IsBot;
        public BattleTeamModel Team;
    }

    /// <summary>
    /// The heroes a player brings into a battle.
    /// </summary>
    public class BattleTeamModel
    {
        public List<BattleCharacterModel> Characters;
    }

    /// <summary>
    /// One hero in a battle. BattleCharacterGuid is the hero's guid; CharacterID and Evolution
    /// select its metadata.
    /// </summary>
    public class BattleCharacterModel
    {
        public Guid BattleCharacterGuid;
        public int CharacterID;
        public int Evolution;

        /// <summary>
        /// The metadata of this hero's evolution.
        /// </summary>
        public CharacterEvolution GetEvolutionData()
        {
            return GameMetadata.Characters[CharacterID].Evolutions[Evolution];
        }
    }

    /// <summary>
    /// The outcome of a battle: its kind, difficulty, mission and each player's results keyed by
    /// account id.
    /// </summary>
    public class BattleResultsModel
    {
        public BattleTypes BattleType;
        public int Difficulty;
        public int MissionID;
        public Dictionary<int, BattleResultsAccountModel> AccountResults;

        /// <summary>
        /// The results of the given account, or null if the battle holds none for it.
        /// </summary>
        public BattleResultsAccountModel GetAccountModel(int accountId)
        {
            BattleResultsAccountModel results;
            if (AccountResults != null && AccountResults.TryGetValue(accountId, out results))
            {
                return results;
            }
            return null;
        }
    }

    /// <summary>
    /// One player's results: whether it won, the heroes it lost and the battle boosts it used.
    /// </summary>
    public class BattleResultsAccountModel
    {
        public bool Victory;
        public List<Guid> Losses = new List<Guid>();
        public List<int> BoostsConsumed = new List<int>();
    }
}
