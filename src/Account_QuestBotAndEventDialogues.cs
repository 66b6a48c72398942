/*
 * Shows scripted character dialogue as modal popups by building CharacterDialogue entries from a
 * speaker, an array of localized lines looked up by integer ID, and a screen alignment, then
 * passing them to ModalCharacterDialogue.Show. Fixed-script methods pass every entry they build,
 * so several speakers can appear in one call. Methods ending in Random build a candidate list and
 * pass only one entry chosen with MathUtils.GetRandomInt. Every method passes the same
 * CachedCallback field and the same true flag, so whatever runs after a popup closes is decided by
 * that shared field and not by the method. All methods are private static, so only code inside
 * Account can reach them.
 */
using System.Collections.Generic;

/// <summary>
/// Container for the dialogue for the call to actions and quests.
/// </summary>
public partial class Account
{
    /// <summary>
    /// Accounts for Dialogue_QuestBot_3_Castle3
    /// </summary>
    private static void Dialogue_QuestBot_3_Castle3()
    {
        // Builds a single QuestBot entry with three lines (IDs 4280, 4281 and 4282) and shows it
        // at once. The strings are looked up again on every call rather than stored.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4280), Localization.GetString(4281), Localization.GetString(4282) }, Alignment.RIGHT) }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_QuestBot_4_Castle4
    /// </summary>
    private static void Dialogue_QuestBot_4_Castle4()
    {
        // Same shape as the Castle3 method. The IDs carry on the same consecutive run at 4283 to
        // 4285, so the localization table must keep these rows in that order.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4283), Localization.GetString(4284), Localization.GetString(4285) }, Alignment.RIGHT) }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_QuestBot_5_Castle5
    /// </summary>
    private static void Dialogue_QuestBot_5_Castle5()
    {
        // One QuestBot entry with three lines, IDs 4286 to 4288, continuing the run straight after
        // Castle4.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4286), Localization.GetString(4287), Localization.GetString(4288) }, Alignment.RIGHT) }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_QuestBot_6_Castle6
    /// </summary>
    private static void Dialogue_QuestBot_6_Castle6()
    {
        // One QuestBot entry with three lines, IDs 4289 to 4291. It differs from the neighbouring
        // castle methods only in those IDs.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4289), Localization.GetString(4290), Localization.GetString(4291) }, Alignment.RIGHT) }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_QuestBot_7_Castle7
    /// </summary>
    private static void Dialogue_QuestBot_7_Castle7()
    {
        // This is the longest single-speaker script here: six lines, IDs 4292 to 4297, all in one
        // entry, so QuestBot speaks throughout without a change of speaker.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4292), Localization.GetString(4293), Localization.GetString(4294), Localization.GetString(4295), Localization.GetString(4296), Localization.GetString(4297) }, Alignment.RIGHT) }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_QuestBot_8_Mission1_1_1
    /// </summary>
    private static void Dialogue_QuestBot_8_Mission1_1_1()
    {
        // The speaker is Priestess even though the method name contains QuestBot. Its IDs, 4102
        // and 4178, are not adjacent and lie outside the 4280 run used by the castle methods.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { new CharacterDialogue(DialogueCharacters.Priestess, new string[] { Localization.GetString(4102), Localization.GetString(4178) }, Alignment.RIGHT) }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_QuestBot_9_Mission3
    /// </summary>
    private static void Dialogue_QuestBot_9_Mission3()
    {
        // Priestess again, with two adjacent IDs, 5427 and 5428, far from every other range in
        // this class.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { new CharacterDialogue(DialogueCharacters.Priestess, new string[] { Localization.GetString(5427), Localization.GetString(5428) }, Alignment.RIGHT) }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_WolfEvent_1_WorldMap
    /// </summary>
    private static void Dialogue_WolfEvent_1_WorldMap()
    {
        // QuestBot with three lines, IDs 4298 to 4300. This picks up directly after Castle7's last
        // ID, 4297.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4298), Localization.GetString(4299), Localization.GetString(4300) }, Alignment.RIGHT) }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_WolfEvent_2_FirstWaveStart
    /// </summary>
    private static void Dialogue_WolfEvent_2_FirstWaveStart()
    {
        // Two entries go into one array: Lorcan with three lines (4301 to 4303), then QuestBot
        // with two (4304 and 4305). Show receives them in array order, so swapping the entries
        // changes which speaker comes first.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { new CharacterDialogue(DialogueCharacters.Lorcan, new string[] { Localization.GetString(4301), Localization.GetString(4302), Localization.GetString(4303) }, Alignment.RIGHT),
                    new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4304), Localization.GetString(4305) }, Alignment.RIGHT) }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_WolfEvent_3_BattleStartRandom
    /// </summary>
    private static void Dialogue_WolfEvent_3_BattleStartRandom()
    {
        // Four Lorcan candidates of two lines each, IDs 4306 to 4313. All eight GetString lookups
        // run on every call, even though only one entry is shown.
        List<CharacterDialogue> randomList = new List<CharacterDialogue> {
            new CharacterDialogue(DialogueCharacters.Lorcan, new string[] { Localization.GetString(4306), Localization.GetString(4307) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Lorcan, new string[] { Localization.GetString(4308), Localization.GetString(4309) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Lorcan, new string[] { Localization.GetString(4310), Localization.GetString(4311) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Lorcan, new string[] { Localization.GetString(4312), Localization.GetString(4313) }, Alignment.RIGHT)
        };
        // The list is indexed directly with GetRandomInt(0, Count), so the pick relies on that
        // result falling between 0 and Count minus one. The chosen entry is wrapped in a
        // one-element array so that only it is shown. For example, a draw of 2 shows 4310 and
        // 4311.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomList[MathUtils.GetRandomInt(0, randomList.Count)] }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_WolfEvent_4_PlayerDefeatRandom
    /// </summary>
    private static void Dialogue_WolfEvent_4_PlayerDefeatRandom()
    {
        // Seven candidates: indices 0 to 3 are Lorcan (4314 to 4321) and 4 to 6 are QuestBot (4322
        // to 4327). Each entry takes one slot, so Lorcan fills four of the seven.
        List<CharacterDialogue> randomList = new List<CharacterDialogue> {
            new CharacterDialogue(DialogueCharacters.Lorcan, new string[] { Localization.GetString(4314), Localization.GetString(4315) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Lorcan, new string[] { Localization.GetString(4316), Localization.GetString(4317) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Lorcan, new string[] { Localization.GetString(4318), Localization.GetString(4319) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Lorcan, new string[] { Localization.GetString(4320), Localization.GetString(4321) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4322), Localization.GetString(4323) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4324), Localization.GetString(4325) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4326), Localization.GetString(4327) }, Alignment.RIGHT)
        };
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomList[MathUtils.GetRandomInt(0, randomList.Count)] }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_WolfEvent_5_PlayerVictoryRandom
    /// </summary>
    private static void Dialogue_WolfEvent_5_PlayerVictoryRandom()
    {
        // Seven victory candidates with the same split as the defeat list: four Lorcan (4328 to
        // 4335), then three QuestBot (4336 to 4341).
        List<CharacterDialogue> randomList = new List<CharacterDialogue> {
            new CharacterDialogue(DialogueCharacters.Lorcan, new string[] { Localization.GetString(4328), Localization.GetString(4329) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Lorcan, new string[] { Localization.GetString(4330), Localization.GetString(4331) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Lorcan, new string[] { Localization.GetString(4332), Localization.GetString(4333) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Lorcan, new string[] { Localization.GetString(4334), Localization.GetString(4335) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4336), Localization.GetString(4337) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4338), Localization.GetString(4339) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4340), Localization.GetString(4341) }, Alignment.RIGHT)
        };
        // Same single pick as the other random methods. A draw of 0 shows Lorcan's 4328 and 4329.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomList[MathUtils.GetRandomInt(0, randomList.Count)] }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_OrcEvent_1_WorldMap
    /// </summary>
    private static void Dialogue_OrcEvent_1_WorldMap()
    {
        // QuestBot with three lines, IDs 4342 to 4344, following the wolf victory run that ends at
        // 4341.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4342), Localization.GetString(4343), Localization.GetString(4344) }, Alignment.RIGHT) }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_OrcEvent_2_FirstWaveStart
    /// </summary>
    private static void Dialogue_OrcEvent_2_FirstWaveStart()
    {
        // Realmcrush with three lines (4345 to 4347), then QuestBot with three (4348 to 4350).
        // Both are right-aligned and shown in that order.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { new CharacterDialogue(DialogueCharacters.Realmcrush, new string[] { Localization.GetString(4345), Localization.GetString(4346), Localization.GetString(4347) }, Alignment.RIGHT),
                    new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4348), Localization.GetString(4349), Localization.GetString(4350) }, Alignment.RIGHT) }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_OrcEvent_3_BattleStartRandom
    /// </summary>
    private static void Dialogue_OrcEvent_3_BattleStartRandom()
    {
        // Four Realmcrush candidates, IDs 4351 to 4358, two lines each.
        List<CharacterDialogue> randomList = new List<CharacterDialogue> {
            new CharacterDialogue(DialogueCharacters.Realmcrush, new string[] { Localization.GetString(4351), Localization.GetString(4352) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Realmcrush, new string[] { Localization.GetString(4353), Localization.GetString(4354) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Realmcrush, new string[] { Localization.GetString(4355), Localization.GetString(4356) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Realmcrush, new string[] { Localization.GetString(4357), Localization.GetString(4358) }, Alignment.RIGHT)
        };
        // The list is rebuilt on every call and nothing records past picks, so the same entry can
        // come up on consecutive calls.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomList[MathUtils.GetRandomInt(0, randomList.Count)] }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_OrcEvent_4_PlayerDefeatRandom
    /// </summary>
    private static void Dialogue_OrcEvent_4_PlayerDefeatRandom()
    {
        // Eight candidates split evenly: indices 0 to 3 are Realmcrush (4359 to 4366) and 4 to 7
        // are QuestBot (4367 to 4374).
        List<CharacterDialogue> randomList = new List<CharacterDialogue> {
            new CharacterDialogue(DialogueCharacters.Realmcrush, new string[] { Localization.GetString(4359), Localization.GetString(4360) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Realmcrush, new string[] { Localization.GetString(4361), Localization.GetString(4362) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Realmcrush, new string[] { Localization.GetString(4363), Localization.GetString(4364) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Realmcrush, new string[] { Localization.GetString(4365), Localization.GetString(4366) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4367), Localization.GetString(4368) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4369), Localization.GetString(4370) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4371), Localization.GetString(4372) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4373), Localization.GetString(4374) }, Alignment.RIGHT)
        };
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomList[MathUtils.GetRandomInt(0, randomList.Count)] }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_OrcEvent_5_PlayerVictoryRandom
    /// </summary>
    private static void Dialogue_OrcEvent_5_PlayerVictoryRandom()
    {
        // Eight candidates, IDs 4375 to 4391. The fourth entry (index 3) has three lines, 4381 to
        // 4383, so every ID after it shifts up by one compared with a strict two-per-entry
        // pattern.
        List<CharacterDialogue> randomList = new List<CharacterDialogue> {
            new CharacterDialogue(DialogueCharacters.Realmcrush, new string[] { Localization.GetString(4375), Localization.GetString(4376) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Realmcrush, new string[] { Localization.GetString(4377), Localization.GetString(4378) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Realmcrush, new string[] { Localization.GetString(4379), Localization.GetString(4380) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Realmcrush, new string[] { Localization.GetString(4381), Localization.GetString(4382), Localization.GetString(4383) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4384), Localization.GetString(4385) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4386), Localization.GetString(4387) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4388), Localization.GetString(4389) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4390), Localization.GetString(4391) }, Alignment.RIGHT)
        };
        // Index 3 is the only three-line choice. Any other draw shows two lines.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomList[MathUtils.GetRandomInt(0, randomList.Count)] }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_RobotEvent_1_WorldMap
    /// </summary>
    private static void Dialogue_RobotEvent_1_WorldMap()
    {
        // QuestBot with three lines, IDs 4392 to 4394. Same shape as the wolf and orc world-map
        // methods.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4392), Localization.GetString(4393), Localization.GetString(4394) }, Alignment.RIGHT) }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_RobotEvent_2_FirstWaveStart
    /// </summary>
    private static void Dialogue_RobotEvent_2_FirstWaveStart()
    {
        // SOLO with three lines (4395 to 4397), then QuestBot with three (4398 to 4400), in that
        // order.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { new CharacterDialogue(DialogueCharacters.SOLO, new string[] { Localization.GetString(4395), Localization.GetString(4396), Localization.GetString(4397) }, Alignment.RIGHT),
                    new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4398), Localization.GetString(4399), Localization.GetString(4400) }, Alignment.RIGHT) }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_RobotEvent_3_BattleStartRandom
    /// </summary>
    private static void Dialogue_RobotEvent_3_BattleStartRandom()
    {
        // Four SOLO candidates of two lines each, IDs 4401 to 4408.
        List<CharacterDialogue> randomList = new List<CharacterDialogue> {
            new CharacterDialogue(DialogueCharacters.SOLO, new string[] { Localization.GetString(4401), Localization.GetString(4402) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.SOLO, new string[] { Localization.GetString(4403), Localization.GetString(4404) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.SOLO, new string[] { Localization.GetString(4405), Localization.GetString(4406) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.SOLO, new string[] { Localization.GetString(4407), Localization.GetString(4408) }, Alignment.RIGHT)
        };
        // Shows one of the four SOLO entries, picked by index in the range 0 to 3.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomList[MathUtils.GetRandomInt(0, randomList.Count)] }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_RobotEvent_4_PlayerDefeatRandom
    /// </summary>
    private static void Dialogue_RobotEvent_4_PlayerDefeatRandom()
    {
        // Six candidates: three SOLO (4409 to 4414) at indices 0 to 2, then three QuestBot (4415
        // to 4420) at indices 3 to 5.
        List<CharacterDialogue> randomList = new List<CharacterDialogue> {
            new CharacterDialogue(DialogueCharacters.SOLO, new string[] { Localization.GetString(4409), Localization.GetString(4410) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.SOLO, new string[] { Localization.GetString(4411), Localization.GetString(4412) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.SOLO, new string[] { Localization.GetString(4413), Localization.GetString(4414) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4415), Localization.GetString(4416) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4417), Localization.GetString(4418) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4419), Localization.GetString(4420) }, Alignment.RIGHT)
        };
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomList[MathUtils.GetRandomInt(0, randomList.Count)] }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_RobotEvent_5_PlayerVictoryRandom
    /// </summary>
    private static void Dialogue_RobotEvent_5_PlayerVictoryRandom()
    {
        // Seven candidates: three SOLO (4421 to 4426), then four QuestBot (4427 to 4434). QuestBot
        // holds four of the seven slots here, against three in the defeat list.
        List<CharacterDialogue> randomList = new List<CharacterDialogue> {
            new CharacterDialogue(DialogueCharacters.SOLO, new string[] { Localization.GetString(4421), Localization.GetString(4422) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.SOLO, new string[] { Localization.GetString(4423), Localization.GetString(4424) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.SOLO, new string[] { Localization.GetString(4425), Localization.GetString(4426) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4427), Localization.GetString(4428) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4429), Localization.GetString(4430) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4431), Localization.GetString(4432) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4433), Localization.GetString(4434) }, Alignment.RIGHT)
        };
        // Shows one entry. Indices 3 to 6 give QuestBot.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomList[MathUtils.GetRandomInt(0, randomList.Count)] }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_DragonEvent_1_WorldMap
    /// </summary>
    private static void Dialogue_DragonEvent_1_WorldMap()
    {
        // Unlike the other world-map methods, this one has only two QuestBot lines, 4435 and 4436.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4435), Localization.GetString(4436) }, Alignment.RIGHT) }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_DragonEvent_2_FirstWaveStart
    /// </summary>
    private static void Dialogue_DragonEvent_2_FirstWaveStart()
    {
        // Four entries of one line each alternate speakers: Corrodus (4437) left, Infernus (4438)
        // right, Corrodus (4439) left, then QuestBot with two lines (4440 and 4441) right. This is
        // the only method here that uses Alignment.LEFT.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { new CharacterDialogue(DialogueCharacters.Corrodus, new string[] { Localization.GetString(4437) }, Alignment.LEFT),
                    new CharacterDialogue(DialogueCharacters.Infernus, new string[] { Localization.GetString(4438) }, Alignment.RIGHT),
                    new CharacterDialogue(DialogueCharacters.Corrodus, new string[] { Localization.GetString(4439) }, Alignment.LEFT),
                    new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4440), Localization.GetString(4441) }, Alignment.RIGHT) }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_DragonEvent_3_BattleStartRandom
    /// </summary>
    private static void Dialogue_DragonEvent_3_BattleStartRandom()
    {
        // Four candidates, two Infernus (4442 to 4445) and two Corrodus (4446 to 4449). Here
        // Corrodus is right-aligned, unlike the left alignment in the first-wave script.
        List<CharacterDialogue> randomList = new List<CharacterDialogue> {
            new CharacterDialogue(DialogueCharacters.Infernus, new string[] { Localization.GetString(4442), Localization.GetString(4443) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Infernus, new string[] { Localization.GetString(4444), Localization.GetString(4445) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Corrodus, new string[] { Localization.GetString(4446), Localization.GetString(4447) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Corrodus, new string[] { Localization.GetString(4448), Localization.GetString(4449) }, Alignment.RIGHT)
        };
        // Indices 0 and 1 show Infernus; 2 and 3 show Corrodus.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomList[MathUtils.GetRandomInt(0, randomList.Count)] }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_DragonEvent_4_PlayerDefeatRandom
    /// </summary>
    private static void Dialogue_DragonEvent_4_PlayerDefeatRandom()
    {
        // Six candidates in pairs: Infernus (4450 to 4453), Corrodus (4454 to 4457) and QuestBot
        // (4458 to 4461).
        List<CharacterDialogue> randomList = new List<CharacterDialogue> {
            new CharacterDialogue(DialogueCharacters.Infernus, new string[] { Localization.GetString(4450), Localization.GetString(4451) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Infernus, new string[] { Localization.GetString(4452), Localization.GetString(4453) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Corrodus, new string[] { Localization.GetString(4454), Localization.GetString(4455) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Corrodus, new string[] { Localization.GetString(4456), Localization.GetString(4457) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4458), Localization.GetString(4459) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4460), Localization.GetString(4461) }, Alignment.RIGHT)
        };
        // A draw of 4 shows QuestBot's 4458 and 4459. Each speaker owns two of the six slots.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomList[MathUtils.GetRandomInt(0, randomList.Count)] }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_DragonEvent_5_PlayerVictoryRandom
    /// </summary>
    private static void Dialogue_DragonEvent_5_PlayerVictoryRandom()
    {
        // The victory list has the same pairs layout as the defeat list: Infernus (4462 to 4465),
        // Corrodus (4466 to 4469) and QuestBot (4470 to 4473).
        List<CharacterDialogue> randomList = new List<CharacterDialogue> {
            new CharacterDialogue(DialogueCharacters.Infernus, new string[] { Localization.GetString(4462), Localization.GetString(4463) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Infernus, new string[] { Localization.GetString(4464), Localization.GetString(4465) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Corrodus, new string[] { Localization.GetString(4466), Localization.GetString(4467) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Corrodus, new string[] { Localization.GetString(4468), Localization.GetString(4469) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4470), Localization.GetString(4471) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4472), Localization.GetString(4473) }, Alignment.RIGHT)
        };
        // Shows one of the six victory entries. Indices 4 and 5 give QuestBot.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomList[MathUtils.GetRandomInt(0, randomList.Count)] }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_VoidEvent_1_WorldMap
    /// </summary>
    private static void Dialogue_VoidEvent_1_WorldMap()
    {
        // QuestBot with three lines, IDs 4474 to 4476.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4474), Localization.GetString(4475), Localization.GetString(4476) }, Alignment.RIGHT) }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_VoidEvent_2_FirstWaveStart
    /// </summary>
    private static void Dialogue_VoidEvent_2_FirstWaveStart()
    {
        // Traakk with three lines (4477 to 4479), then QuestBot with three (4480 to 4482), in that
        // order.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { new CharacterDialogue(DialogueCharacters.Traakk, new string[] { Localization.GetString(4477), Localization.GetString(4478), Localization.GetString(4479) }, Alignment.RIGHT),
                    new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4480), Localization.GetString(4481), Localization.GetString(4482) }, Alignment.RIGHT) }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_VoidEvent_3_BattleStartRandom
    /// </summary>
    private static void Dialogue_VoidEvent_3_BattleStartRandom()
    {
        // Three Traakk candidates, IDs 4483 to 4488. This is tied for the smallest random list in
        // the class.
        List<CharacterDialogue> randomList = new List<CharacterDialogue> {
            new CharacterDialogue(DialogueCharacters.Traakk, new string[] { Localization.GetString(4483), Localization.GetString(4484) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Traakk, new string[] { Localization.GetString(4485), Localization.GetString(4486) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Traakk, new string[] { Localization.GetString(4487), Localization.GetString(4488) }, Alignment.RIGHT)
        };
        // With Count at 3, the drawn index must be 0, 1 or 2 for the lookup to succeed.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomList[MathUtils.GetRandomInt(0, randomList.Count)] }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_VoidEvent_4_PlayerDefeatRandom
    /// </summary>
    private static void Dialogue_VoidEvent_4_PlayerDefeatRandom()
    {
        // Six candidates: three Traakk (4489 to 4494), then three QuestBot (4495 to 4500).
        List<CharacterDialogue> randomList = new List<CharacterDialogue> {
            new CharacterDialogue(DialogueCharacters.Traakk, new string[] { Localization.GetString(4489), Localization.GetString(4490) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Traakk, new string[] { Localization.GetString(4491), Localization.GetString(4492) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Traakk, new string[] { Localization.GetString(4493), Localization.GetString(4494) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4495), Localization.GetString(4496) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4497), Localization.GetString(4498) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4499), Localization.GetString(4500) }, Alignment.RIGHT)
        };
        // Shows one defeat entry. Indices 0 to 2 give Traakk and 3 to 5 give QuestBot.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomList[MathUtils.GetRandomInt(0, randomList.Count)] }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_VoidEvent_5_PlayerVictoryRandom
    /// </summary>
    private static void Dialogue_VoidEvent_5_PlayerVictoryRandom()
    {
        // Five candidates: three Traakk (4501 to 4506) and two QuestBot. The last QuestBot entry
        // has three lines, 4509 to 4511.
        List<CharacterDialogue> randomList = new List<CharacterDialogue> {
            new CharacterDialogue(DialogueCharacters.Traakk, new string[] { Localization.GetString(4501), Localization.GetString(4502) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Traakk, new string[] { Localization.GetString(4503), Localization.GetString(4504) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Traakk, new string[] { Localization.GetString(4505), Localization.GetString(4506) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4507), Localization.GetString(4508) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4509), Localization.GetString(4510), Localization.GetString(4511) }, Alignment.RIGHT)
        };
        // Index 4 is the only three-line choice. A draw of 3 shows 4507 and 4508.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomList[MathUtils.GetRandomInt(0, randomList.Count)] }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_BeastEvent_1_WorldMap
    /// </summary>
    private static void Dialogue_BeastEvent_1_WorldMap()
    {
        // QuestBot with three lines, IDs 4512 to 4514, continuing straight after the void victory
        // run.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4512), Localization.GetString(4513), Localization.GetString(4514) }, Alignment.RIGHT) }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_BeastEvent_2_FirstWaveStart
    /// </summary>
    private static void Dialogue_BeastEvent_2_FirstWaveStart()
    {
        // Shaman_Koh with four lines (4515 to 4518), then QuestBot with three (4519 to 4521). At
        // seven lines in total, this is the longest first-wave script here.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { new CharacterDialogue(DialogueCharacters.Shaman_Koh, new string[] { Localization.GetString(4515), Localization.GetString(4516), Localization.GetString(4517), Localization.GetString(4518) }, Alignment.RIGHT),
                    new CharacterDialogue(DialogueCharacters.QuestBot, new string[] { Localization.GetString(4519), Localization.GetString(4520), Localization.GetString(4521) }, Alignment.RIGHT) }, CachedCallback, true);
    }

    /// <summary>
    /// Accounts for Dialogue_BeastEvent_3_BattleStartRandom
    /// </summary>
    private static void Dialogue_BeastEvent_3_BattleStartRandom()
    {
        // Three Shaman_Koh candidates of two lines each, IDs 4522 to 4527.
        List<CharacterDialogue> randomList = new List<CharacterDialogue> {
            new CharacterDialogue(DialogueCharacters.Shaman_Koh, new string[] { Localization.GetString(4522), Localization.GetString(4523) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Shaman_Koh, new string[] { Localization.GetString(4524), Localization.GetString(4525) }, Alignment.RIGHT),
            new CharacterDialogue(DialogueCharacters.Shaman_Koh, new string[] { Localization.GetString(4526), Localization.GetString(4527) }, Alignment.RIGHT)
        };
        // Shows one Shaman_Koh entry. For example, a draw of 1 gives 4524 and 4525.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomList[MathUtils.GetRandomInt(0, randomList.Count)] }, CachedCallback, true);
    }
}
