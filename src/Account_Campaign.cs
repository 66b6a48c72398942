/*
 * Validates and sends a campaign mission start, and keeps two lookup tables, MissionStates and
 * ZoneStates, built from GameMetadata when this part of the account is set up. StartMission is
 * static and reads only GameMetadata and the team passed in. Init_Campaign must run before either
 * table is read, and Reset_Campaign empties both.
 */
using TorlaNex.MightAndMayhem.Client.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class Account // From Account.cs
{
	#region Campaign

    public static bool StartMission (int missionId, int difficulty, int boostId, List<CharacterData> team)
    {
        Mission missionData;
        if (!GameMetadata.Missions.TryGetValue (missionId, out missionData) || missionData == null)
        {
            Debug.LogError ("Account.StartMission : Invalid Mission ID [" + missionId + "] - No Mission exists with this ID.");
            return false;
        }

        // The whole team is checked before any hero is logged or sent, so one null or undeployable
        // hero stops the start with no analytics recorded. An empty team passes both loops and
        // sends an empty id list.
        foreach (var hero in team)
        {
            if (hero == null)
            {
                Debug.LogError ("Account.StartMission : Invalid Character - Character is null.");
                return false;
            }

            if (!hero.IsDeployable)
            {
                Debug.LogError ("Account.StartMission : Invalid Character [" + hero.GetName () + "] - Character is not deployable.");
                return false;
            }
        }
        
        var heroIds = new List<Guid> ();
        foreach (var hero in team)
        {
            heroIds.Add (hero.CharacterGuid);

			Analytics.EGGLog ("campaign_hero_select", missionId, hero.CharacterId);
        }

		GameOperations.RequestStartMission (missionId, difficulty, boostId, heroIds);

        return true;
    }

    private void Init_Campaign ()
    {
        MissionStates = new Dictionary<int, bool> ();
        ZoneStates = new Dictionary<int, bool> ();

        foreach (var mission in GameMetadata.Missions.Values)
            MissionStates.Add (mission.ID, account.CampaignMissions.Contains (mission.ID));

        foreach (var zone in GameMetadata.Zones.Values)
            ZoneStates.Add (zone.ID, zone.IsUnlocked ());
    }

    private void Reset_Campaign ()
    {
        MissionStates.Clear ();
        ZoneStates.Clear ();
    }
	#endregion
}
