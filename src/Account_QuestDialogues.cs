/*
 * Builds and shows the scripted speeches for quest encounters 5 through 15, plus two QuestBot
 * castle scenes, each through ModalCharacterDialogue.Show. A CharacterDialogue holds one speaker,
 * an ordered array of strings fetched by id from Localization.GetString when the method runs, and
 * a LEFT or RIGHT alignment. The outer array lists the blocks in play order. Fixed scenes pass
 * every block they build. The random methods build a full list, draw one index with
 * MathUtils.GetRandomInt(0, Count) and pass only that entry. Every method passes the same static
 * CachedCallback and keeps no state, so none depends on another having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using TorlaNex.AppUtilities;
using TorlaNex.Authentication;
using TorlaNex.Authentication.Client;
using TorlaNex.Authentication.Client.Models;
using TorlaNex.MightAndMayhem;
using TorlaNex.MightAndMayhem.Client;
using TorlaNex.Social;
using TorlaNex.Social.Models;
using Facebook.Unity;

public partial class Account {


    #region Quest Encounter_5 Dialogue
    /// <summary>
    /// Shows one defeat line for encounter 5, picked at random from three; only the chosen entry is
    /// wrapped in a one-element array, so the modal plays a single speaker block.
    /// </summary>
    private static void Dialogue_Encounter_5_DefeatRandom() {
        // Every entry's strings are looked up through Localization.GetString while the list is
        // built, before the pick. All four ids are therefore resolved on each call, even though
        // only one entry is shown. The list is rebuilt on every call and never kept.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(3625)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(3626)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(3627),
                    Localization.GetString(3628)
                },
                Alignment.RIGHT
                )
        };
        // The pick is uniform over the entries above, so adding or removing an entry changes every
        // entry's odds; this assumes MathUtils.GetRandomInt treats its upper bound as exclusive,
        // since passing randomDialogue.Count otherwise indexes one past the end.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Shows the fixed encounter 5 victory line; there is no random choice here, so every win plays
    /// the same text.
    /// </summary>
    private static void Dialogue_Encounter_5_Victory() {
        // The array has one block, so the modal gets one QuestBot speech of one string.
        // CachedCallback is passed as the second argument, as in every method here.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(3632)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }
    #endregion


    #region Quest Encounter_6 dialogue
    /// <summary>
    /// Shows the encounter 6 opening, two strings spoken in order by QuestBot as one block.
    /// </summary>
    private static void Dialogue_Encounter_6_FirstStart() {
        // Both strings sit in one CharacterDialogue, so they share a speaker and an alignment. To
        // give the second string a different speaker or side, it would need its own block in the
        // outer array.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4076),
                        Localization.GetString(4077)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }

    /// <summary>
    /// Picks one of four encounter 6 start lines at random, each with a chance of one in four.
    /// </summary>
    private static void Dialogue_Encounter_6_StartRandom() {
        // With four entries and an exclusive upper bound, GetRandomInt(0, 4) yields 0 to 3. A roll
        // of 2 shows the single-string entry 4082, and the other rolls show two strings each. All
        // seven ids are fetched before the pick.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4078),
                    Localization.GetString(4079)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4080),
                    Localization.GetString(4081)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4082)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4083),
                    Localization.GetString(4084)
                },
                Alignment.RIGHT
                )
        };
        // Each entry's strings play in array order, so two-string entries must keep their order to
        // read as one remark.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Picks one of five encounter 6 defeat lines at random; two entries open with the same string
    /// 4087 and differ only in their second string, so that opening appears two times in five.
    /// </summary>
    private static void Dialogue_Encounter_6_DefeatRandom() {
        // The list holds five entries, so GetRandomInt(0, 5) picks among indexes 0 to 4 when the
        // bound is exclusive. Indexes 2 and 3 both start with 4087, which is why that opening
        // comes up two times in five; removing either copy drops it to one in four.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4085)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4086)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4087),
                    Localization.GetString(4088)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4087),
                    Localization.GetString(4090)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4091)
                },
                Alignment.RIGHT
                )
        };
        // Only the picked element goes into the new array. The other four entries are built, with
        // their strings looked up, but the modal never receives them.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Shows the fixed two-string encounter 6 victory speech.
    /// </summary>
    private static void Dialogue_Encounter_6_Victory() {
        // One block of two strings played in array order. Reversing them reverses what the player
        // reads first, since nothing but position in the array sets the order.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4092),
                        Localization.GetString(4093)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }
    #endregion

    #region Quest Encounter_7 dialogue
    /// <summary>
    /// Shows the encounter 7 opening as a single QuestBot block of two strings.
    /// </summary>
    private static void Dialogue_Encounter_7_FirstStart() {
        // Same shape as the encounter 6 opening: one QuestBot block on the right, two string ids
        // in order, and CachedCallback passed as the second argument.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4094),
                        Localization.GetString(4095)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }

    /// <summary>
    /// Picks one of four encounter 7 start lines at random, each with a chance of one in four.
    /// </summary>
    private static void Dialogue_Encounter_7_StartRandom() {
        // Entries alternate between two strings and one string, so the length of the start speech
        // varies with the roll. Indexes 0 and 2 show two strings; indexes 1 and 3 show one.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4096),
                    Localization.GetString(4097)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4098)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4099),
                    Localization.GetString(4100)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4101)
                },
                Alignment.RIGHT
                )
        };
        // randomDialogue.Count is read here rather than written as 4, so adding a fifth entry to
        // the list needs no change on this line and widens the range to 0 through 4 under an
        // exclusive bound.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Picks one of four encounter 7 defeat lines at random, each with a chance of one in four.
    /// </summary>
    private static void Dialogue_Encounter_7_DefeatRandom() {
        // The two-string entries come first and the single-string entries last. The order only
        // decides which index maps to which text, since each index is equally likely.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4104),
                    Localization.GetString(4105)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4106),
                    Localization.GetString(4107)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4108)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4109)
                },
                Alignment.RIGHT
                )
        };
        // Each call draws a fresh index, so the same defeat line can show on two defeats in a row;
        // nothing here remembers the last pick.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Shows the fixed encounter 7 victory line.
    /// </summary>
    private static void Dialogue_Encounter_7_Victory() {
        // A single-string, single-block call. The outer array is still needed because Show is
        // given an array of CharacterDialogue rather than one entry.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4110)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }
    #endregion

    #region Quest Encounter_8 dialogue
    /// <summary>
    /// Shows the encounter 8 opening as a single QuestBot block of two strings.
    /// </summary>
    private static void Dialogue_Encounter_8_FirstStart() {
        // Opening of encounter 8 in one RIGHT-aligned QuestBot block, strings 4111 then 4112, each
        // looked up when the method runs rather than stored in a field.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4111),
                        Localization.GetString(4112)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }

    /// <summary>
    /// Picks one of three encounter 8 start lines at random, each with a chance of one in three.
    /// </summary>
    private static void Dialogue_Encounter_8_StartRandom() {
        // Every entry here has two strings, so whichever of the three is picked, the player gets a
        // two-string speech. A roll of 1 from GetRandomInt(0, 3) shows 4115 and 4116.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4113),
                    Localization.GetString(4114)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4115),
                    Localization.GetString(4116)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4117),
                    Localization.GetString(4118)
                },
                Alignment.RIGHT
                )
        };
        // The one-element wrapper keeps the modal to a single speaker block. Passing the whole
        // list as an array would instead queue all three entries to play one after another.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Picks one of five encounter 8 defeat lines at random; strings 4121 and 4125 each open two
    /// entries, so each of those openings appears two times in five.
    /// </summary>
    private static void Dialogue_Encounter_8_DefeatRandom() {
        // Entries 1 and 2 share opening 4121 and entries 3 and 4 share opening 4125, so only entry
        // 0 has an opening of its own. With five equal picks, entry 0's opening shows one time in
        // five.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4119),
                    Localization.GetString(4120)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4121),
                    Localization.GetString(4122)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4121),
                    Localization.GetString(4124)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4125),
                    Localization.GetString(4126)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4125),
                    Localization.GetString(4128)
                },
                Alignment.RIGHT
                )
        };
        // Indexing needs the list to hold at least one entry. It always holds five here, and this
        // pick is the only source of variety in the encounter 8 defeat dialogue.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Shows the fixed encounter 8 victory line.
    /// </summary>
    private static void Dialogue_Encounter_8_Victory() {
        // Fixed single-string victory line for encounter 8, spoken by QuestBot on the right, the
        // same side QuestBot takes in its other encounter 5 to 9 speeches.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4129)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }
    #endregion

    #region Quest Encounter_9 dialogue
    /// <summary>
    /// Shows the encounter 9 opening as three strings in one QuestBot block.
    /// </summary>
    private static void Dialogue_Encounter_9_FirstStart() {
        // The three strings play in array order within one speaker block. Adding a fourth id here
        // lengthens the speech without adding another speaker block.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4130),
                        Localization.GetString(4131),
                        Localization.GetString(4132)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }

    /// <summary>
    /// Picks one of three encounter 9 start lines at random, each with a chance of one in three.
    /// </summary>
    private static void Dialogue_Encounter_9_StartRandom() {
        // Entry 0 has two strings and entries 1 and 2 have one each. A two-string start speech
        // therefore shows one time in three, and a one-string speech two times in three.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4133),
                    Localization.GetString(4134)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4135)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4136)
                },
                Alignment.RIGHT
                )
        };
        // Under an exclusive bound GetRandomInt(0, 3) gives 0, 1 or 2, each mapping to one entry
        // above. The chosen entry becomes the only element passed to the modal.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Picks one of five encounter 9 defeat lines at random, each with a chance of one in five.
    /// </summary>
    private static void Dialogue_Encounter_9_DefeatRandom() {
        // All five entries belong to QuestBot on the right. The first holds one string and the
        // other four hold two, so a roll of 0 gives the short defeat line and rolls 1 to 4 give
        // two-string lines.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4137)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4139),
                    Localization.GetString(4140)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4141),
                    Localization.GetString(4142)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4143),
                    Localization.GetString(4144)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4145),
                    Localization.GetString(4146)
                },
                Alignment.RIGHT
                )
        };
        // Nine ids are resolved on each call because the list is built in full before indexing,
        // though a roll of 0 shows only one of them.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Shows the fixed two-string encounter 9 victory speech.
    /// </summary>
    private static void Dialogue_Encounter_9_Victory() {
        // Fixed two-string victory speech. Like the other fixed scenes it builds its array inline,
        // with no list and no call to GetRandomInt.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4147),
                        Localization.GetString(4148)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }
    #endregion

    #region Quest Encounter_10 dialogue
    /// <summary>
    /// Shows the encounter 10 opening as three strings in one QuestBot block.
    /// </summary>
    private static void Dialogue_Encounter_10_FirstStart() {
        // Encounter 10 opening: three strings in one RIGHT-aligned QuestBot block, played in the
        // order listed.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4149),
                        Localization.GetString(4150),
                        Localization.GetString(4151)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }

    /// <summary>
    /// Picks one of four single-string encounter 10 start lines at random.
    /// </summary>
    private static void Dialogue_Encounter_10_StartRandom() {
        // All four entries hold a single string, so here the pick changes only the text, never the
        // length. GetRandomInt(0, 4) returning 3 shows 4155.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4152)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4153)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4154)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4155)
                },
                Alignment.RIGHT
                )
        };
        // Same selection line as the other random methods. Since Count is 4, each entry keeps an
        // even one-in-four chance as long as no duplicate entries are added.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Picks one of five encounter 10 defeat lines at random, each with a chance of one in five.
    /// </summary>
    private static void Dialogue_Encounter_10_DefeatRandom() {
        // Only index 3 holds two strings and the other four are single-string lines, so a
        // two-string defeat speech appears one time in five.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4156)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4157)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4158)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4159),
                    Localization.GetString(4160)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4161)
                },
                Alignment.RIGHT
                )
        };
        // Every entry shares speaker and alignment, so the pick changes only the text, never who
        // speaks or on which side.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Shows the fixed two-string encounter 10 victory speech.
    /// </summary>
    private static void Dialogue_Encounter_10_Victory() {
        // Fixed two-string victory speech for encounter 10: strings 4162 then 4163 in one QuestBot
        // block.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4162),
                        Localization.GetString(4163)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }

    /// <summary>
    /// Plays two speaker blocks in array order: QuestBot on the left first, then QuestMagBot on the
    /// right; swapping the entries reverses who speaks first.
    /// </summary>
    private static void Dialogue_Encounter_10_PostChestDrop() {
        // The first block is LEFT-aligned, unlike the RIGHT alignment QuestBot uses in its other
        // encounter 5 to 11 speeches, which sets it opposite QuestMagBot in the second block.
        // Strings 4164 to 4166 play first, then 4167 and 4168.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4164),
                        Localization.GetString(4165),
                        Localization.GetString(4166)
                    },
                    Alignment.LEFT
                    ),
                new CharacterDialogue(
                    DialogueCharacters.QuestMagBot,
                    new string[] {
                        Localization.GetString(4167),
                        Localization.GetString(4168)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }
    #endregion

    #region Quest Encounter_11 dialogue
    /// <summary>
    /// Shows the encounter 11 opening as a single QuestBot block of two strings.
    /// </summary>
    private static void Dialogue_Encounter_11_FirstStart() {
        // Encounter 11 opening: one QuestBot block of strings 4169 and 4170 on the right.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4169),
                        Localization.GetString(4170)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }

    /// <summary>
    /// Picks one of five encounter 11 start lines at random; the last entry uses string 4138,
    /// outside the run of ids used by its neighbours.
    /// </summary>
    private static void Dialogue_Encounter_11_StartRandom() {
        // Three two-string entries come first and two single-string entries last, so with five
        // equal picks a two-string start speech appears three times in five.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4171),
                    Localization.GetString(4172)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4173),
                    Localization.GetString(4174)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4175),
                    Localization.GetString(4176)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4177)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4138)
                },
                Alignment.RIGHT
                )
        };
        // Indexes 0 to 4 map to the entries in the order listed. The entry using 4138 sits at
        // index 4, so it is picked only when GetRandomInt returns its highest value.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Picks one of four encounter 11 defeat lines at random; the trailing comma in the first array
    /// adds no element, so that entry holds one string.
    /// </summary>
    private static void Dialogue_Encounter_11_DefeatRandom() {
        // Only index 1 holds two strings and the other three show one string each, so a
        // single-string defeat line appears three times in four.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4179),
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4180),
                    Localization.GetString(4181)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4182)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4183)
                },
                Alignment.RIGHT
                )
        };
        // The pick and wrap follow the same pattern as every random method here; with Count 4,
        // each entry has one-in-four odds.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Shows the fixed two-string encounter 11 victory speech.
    /// </summary>
    private static void Dialogue_Encounter_11_Victory() {
        // Fixed victory speech for encounter 11: two strings in order, with no random choice.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4184),
                        Localization.GetString(4185)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }

    /// <summary>
    /// Uses the same strings, speakers and order as the encounter 10 chest-drop dialogue, so
    /// changing the text of either affects both encounters.
    /// </summary>
    private static void Dialogue_Encounter_11_PostChestDrop() {
        // Both scenes fetch ids 4164 through 4168, so a translation change to any of them shows up
        // in this scene and the encounter 10 one at once. Splitting the two scenes needs new ids
        // here.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4164),
                        Localization.GetString(4165),
                        Localization.GetString(4166)
                    },
                    Alignment.LEFT
                    ),
                new CharacterDialogue(
                    DialogueCharacters.QuestMagBot,
                    new string[] {
                        Localization.GetString(4167),
                        Localization.GetString(4168)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }
    #endregion


    #region Quest Encounter_12 dialogue
    /// <summary>
    /// From encounter 12 on, QuestMagBot opens instead of QuestBot.
    /// </summary>
    private static void Dialogue_Encounter_12_FirstStart() {
        // Single QuestMagBot block on the right, strings 4186 then 4187. QuestBot does not appear
        // in this opening.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestMagBot,
                    new string[] {
                        Localization.GetString(4186),
                        Localization.GetString(4187)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }

    /// <summary>
    /// Picks one of three QuestMagBot start lines at random; trailing commas add no elements, so
    /// each entry holds one string.
    /// </summary>
    private static void Dialogue_Encounter_12_StartRandom() {
        // Three single-string QuestMagBot entries, so each start line has a one-in-three chance
        // and every pick shows exactly one string.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.QuestMagBot,
                new string[] {
                    Localization.GetString(4188)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestMagBot,
                new string[] {
                    Localization.GetString(4189),
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestMagBot,
                new string[] {
                    Localization.GetString(4190),
                },
                Alignment.RIGHT
                )
        };
        // Under an exclusive bound GetRandomInt(0, 3) gives 0, 1 or 2: a roll of 0 shows 4188, 1
        // shows 4189 and 2 shows 4190.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Picks one of three QuestMagBot defeat lines at random, each with a chance of one in three.
    /// </summary>
    private static void Dialogue_Encounter_12_DefeatRandom() {
        // Same three-entry, single-string layout as the encounter 12 start lines, all spoken by
        // QuestMagBot on the right.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.QuestMagBot,
                new string[] {
                    Localization.GetString(4191)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestMagBot,
                new string[] {
                    Localization.GetString(4192),
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestMagBot,
                new string[] {
                    Localization.GetString(4193),
                },
                Alignment.RIGHT
                )
        };
        // The picked block goes alone into the array. The unpicked entries are built with their
        // strings looked up, but they are not shown.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Plays QuestMagBot on the left first, then four QuestBot strings on the right, in array
    /// order.
    /// </summary>
    private static void Dialogue_Encounter_12_Victory() {
        // QuestMagBot speaks one string on the left, then QuestBot speaks four on the right. The
        // sides are the reverse of QuestMagBot's RIGHT placement in the other encounter 12
        // methods.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestMagBot,
                    new string[] {
                        Localization.GetString(4194),
                    },
                    Alignment.LEFT
                    ),
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4195),
                        Localization.GetString(4196),
                        Localization.GetString(4197),
                        Localization.GetString(4198),
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }
    #endregion

    #region Quest Encounter_13 dialogue
    /// <summary>
    /// Dracula speaks first on the right and QuestBot answers on the left; the two blocks play in
    /// array order.
    /// </summary>
    private static void Dialogue_Encounter_13_FirstStart() {
        // Dracula's block of three strings plays first on the right, then QuestBot's two strings
        // on the left. Encounter 13 is the first encounter here to use Dracula as a speaker.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.Dracula,
                    new string[] {
                        Localization.GetString(4199),
                        Localization.GetString(4200),
                        Localization.GetString(4201)
                    },
                    Alignment.RIGHT
                    ),
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4202),
                        Localization.GetString(4203)
                    },
                    Alignment.LEFT
                    )
            }, CachedCallback);
    }

    /// <summary>
    /// Picks one of four encounter 13 start lines at random; half the entries are Dracula's and
    /// half QuestBot's, all aligned right.
    /// </summary>
    private static void Dialogue_Encounter_13_StartRandom() {
        // Indexes 0 and 1 are Dracula's and 2 and 3 are QuestBot's, so GetRandomInt(0, 4) rolling
        // 0 or 1 gives Dracula and 2 or 3 gives QuestBot. Entry 0 holds three strings; the rest
        // hold two.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.Dracula,
                new string[] {
                    Localization.GetString(4204),
                    Localization.GetString(4205),
                    Localization.GetString(4206)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.Dracula,
                new string[] {
                    Localization.GetString(4207),
                    Localization.GetString(4208),
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4209),
                    Localization.GetString(4210)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4211),
                    Localization.GetString(4212)
                },
                Alignment.RIGHT
                )
        };
        // FirstStart puts QuestBot on the left, but every entry here is RIGHT-aligned, so
        // whichever speaker is picked appears on the right.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Picks one of five encounter 13 defeat lines at random: two from Dracula and three from
    /// QuestBot, so QuestBot speaks three times in five.
    /// </summary>
    private static void Dialogue_Encounter_13_DefeatRandom() {
        // Dracula's two entries sit at indexes 0 and 1 and QuestBot's three at indexes 2 to 4.
        // Index 2 is the only single-string entry, shown one time in five.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.Dracula,
                new string[] {
                    Localization.GetString(4213),
                    Localization.GetString(4214),
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.Dracula,
                new string[] {
                    Localization.GetString(4215),
                    Localization.GetString(4216)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4217)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4218),
                    Localization.GetString(4219)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4220),
                    Localization.GetString(4221)
                },
                Alignment.RIGHT
                )
        };
        // The draw covers all five entries at once, so the split between speakers follows directly
        // from how many entries each speaker has in the list.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Shows the fixed encounter 13 victory speech, three QuestBot strings on the left.
    /// </summary>
    private static void Dialogue_Encounter_13_Victory() {
        // Victory speech of three QuestBot strings in one block. It is LEFT-aligned, while
        // QuestBot's victory lines for encounters 5 to 11 sit on the right.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4222),
                        Localization.GetString(4223),
                        Localization.GetString(4224),
                    },
                    Alignment.LEFT
                    )
            }, CachedCallback);
    }
    #endregion


    #region Quest Encounter_14 dialogue
    /// <summary>
    /// Dracula speaks first on the right, then QuestBot answers on the left.
    /// </summary>
    private static void Dialogue_Encounter_14_FirstStart() {
        // Two blocks in array order: Dracula's two strings on the right, then QuestBot's two on
        // the left, the same layout as the encounter 13 opening.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.Dracula,
                    new string[] {
                        Localization.GetString(4225),
                        Localization.GetString(4226),
                    },
                    Alignment.RIGHT
                    ),
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4227),
                        Localization.GetString(4228)
                    },
                    Alignment.LEFT
                    )
            }, CachedCallback);
    }

    /// <summary>
    /// Picks one of four encounter 14 start lines at random, two from Dracula and two from
    /// QuestBot.
    /// </summary>
    private static void Dialogue_Encounter_14_StartRandom() {
        // Indexes 0 and 1 give Dracula and 2 and 3 give QuestBot, each a two-string entry. The
        // speaker is therefore even odds, and the length never changes with the roll.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.Dracula,
                new string[] {
                    Localization.GetString(4229),
                    Localization.GetString(4230),
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.Dracula,
                new string[] {
                    Localization.GetString(4231),
                    Localization.GetString(4232)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4233),
                    Localization.GetString(4234)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4235),
                    Localization.GetString(4236)
                },
                Alignment.RIGHT
                )
        };
        // Count is four, so under an exclusive bound the index ranges from 0 to 3 and each entry
        // is shown one time in four.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Picks one of five encounter 14 defeat lines at random: three from Dracula and two from
    /// QuestBot.
    /// </summary>
    private static void Dialogue_Encounter_14_DefeatRandom() {
        // Dracula holds indexes 0 to 2 and QuestBot holds 3 and 4, so Dracula speaks three times
        // in five. Lengths range from one string at indexes 0, 1 and 3 up to three strings at
        // index 4.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.Dracula,
                new string[] {
                    Localization.GetString(4237),
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.Dracula,
                new string[] {
                    Localization.GetString(4238),
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.Dracula,
                new string[] {
                    Localization.GetString(4239),
                    Localization.GetString(4240)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4241)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4242),
                    Localization.GetString(4243),
                    Localization.GetString(4244),
                },
                Alignment.RIGHT
                )
        };
        // Only the picked block reaches the modal, so the three-string entry at index 4 plays only
        // when that index is drawn.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Shows the fixed encounter 14 victory speech, two QuestBot strings on the left.
    /// </summary>
    private static void Dialogue_Encounter_14_Victory() {
        // Fixed encounter 14 victory speech of two QuestBot strings, placed LEFT like the
        // encounter 13 victory.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4245),
                        Localization.GetString(4246)
                    },
                    Alignment.LEFT
                    )
            }, CachedCallback);
    }
    #endregion


    #region Quest Encounter_15 dialogue
    /// <summary>
    /// Three blocks play in array order, Dracula, QuestBot, then Dracula again, alternating right,
    /// left, right.
    /// </summary>
    private static void Dialogue_Encounter_15_FirstStart() {
        // Blocks play in the order listed: Dracula's three strings, QuestBot's one, then Dracula's
        // two. Moving the middle block would change who answers whom.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.Dracula,
                    new string[] {
                        Localization.GetString(4247),
                        Localization.GetString(4248),
                        Localization.GetString(4249),
                    },
                    Alignment.RIGHT
                    ),
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4250)
                    },
                    Alignment.LEFT
                    ),
                new CharacterDialogue(
                    DialogueCharacters.Dracula,
                    new string[] {
                        Localization.GetString(4251),
                        Localization.GetString(4252)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }

    /// <summary>
    /// Picks one of four encounter 15 start lines at random, two from Dracula and two from
    /// QuestBot.
    /// </summary>
    private static void Dialogue_Encounter_15_StartRandom() {
        // Indexes 0 and 1 belong to Dracula and 2 and 3 to QuestBot. Entry 1 is the only
        // three-string line, so it shows one time in four.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.Dracula,
                new string[] {
                    Localization.GetString(4253),
                    Localization.GetString(4254),
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.Dracula,
                new string[] {
                    Localization.GetString(4255),
                    Localization.GetString(4256),
                    Localization.GetString(4257)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4258),
                    Localization.GetString(4259)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4260),
                    Localization.GetString(4261)
                },
                Alignment.RIGHT
                )
        };
        // Same pick-and-wrap line as the earlier random methods; with four entries, each is
        // equally likely.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Picks one of four encounter 15 defeat lines at random, two from Dracula and two from
    /// QuestBot.
    /// </summary>
    private static void Dialogue_Encounter_15_DefeatRandom() {
        // All four entries hold two strings, so every defeat speech here is the same length.
        // Dracula sits at indexes 0 and 1 and QuestBot at 2 and 3.
        List<CharacterDialogue> randomDialogue = new List<CharacterDialogue> {
            new CharacterDialogue(
                DialogueCharacters.Dracula,
                new string[] {
                    Localization.GetString(4262),
                    Localization.GetString(4263)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.Dracula,
                new string[] {
                    Localization.GetString(4264),
                    Localization.GetString(4265)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4266),
                    Localization.GetString(4267)
                },
                Alignment.RIGHT
                ),
            new CharacterDialogue(
                DialogueCharacters.QuestBot,
                new string[] {
                    Localization.GetString(4268),
                    Localization.GetString(4269)
                },
                Alignment.RIGHT
                )
        };
        // A new index is drawn on every call, so repeated defeats can show the same pair again or
        // switch speakers, with no pattern kept between calls.
        ModalCharacterDialogue.Show(new CharacterDialogue[] { randomDialogue[MathUtils.GetRandomInt(0, randomDialogue.Count)] }, CachedCallback);
    }

    /// <summary>
    /// Shows the fixed encounter 15 victory speech, three QuestBot strings on the right.
    /// </summary>
    private static void Dialogue_Encounter_15_Victory() {
        // Unlike the LEFT-aligned victory speeches of encounters 13 and 14, this one puts QuestBot
        // back on the right, with strings 4270 to 4272 in order.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4270),
                        Localization.GetString(4271),
                        Localization.GetString(4272)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }
    #endregion

    #region Quest QuestBot dialogue
    /// <summary>
    /// Shows the first castle cauldron hint as four QuestBot strings in one block, with no random
    /// choice.
    /// </summary>
    private static void Dialogue_QuestBot_1_Castle1() {
        // The four strings play in the listed order from the same speaker, one after another, in a
        // single block.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4273),
                        Localization.GetString(4274),
                        Localization.GetString(4275),
                        Localization.GetString(4276)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }

    /// <summary>
    /// Shows the second castle cauldron hint as three QuestBot strings in one block.
    /// </summary>
    private static void Dialogue_QuestBot_2_Castle2() {
        // Three strings, 4277 to 4279, in one RIGHT-aligned QuestBot block, passed with
        // CachedCallback like every other method here.
        ModalCharacterDialogue.Show(
            new CharacterDialogue[] {
                new CharacterDialogue(
                    DialogueCharacters.QuestBot,
                    new string[] {
                        Localization.GetString(4277),
                        Localization.GetString(4278),
                        Localization.GetString(4279)
                    },
                    Alignment.RIGHT
                    )
            }, CachedCallback);
    }
    #endregion
}
