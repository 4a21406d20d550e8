/*
 * A Unity component that Instance finds or creates on demand and keeps across scene loads, holding
 * debug and test commands for a card battle game. Its main paths fill a NativeBattleIn with red
 * and blue card briefs and pass it to RPGMCombatSystem.RunSimulation. The briefs come either from
 * a sectioned text file or from dungeon floor monster tables plus the player's deck. The event
 * observer is detached during those runs and then put back. Other commands toggle debug flags in
 * the static Settings or the network interface, print stats, or log deck data shaped like
 * SetCardBrief calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CheatManager : MonoBehaviour
{
	/// <summary>
	/// Filled lazily by the Instance getter and reused on later calls.
	/// </summary>
	private static CheatManager _instance;

	/// <summary>
	/// Text shown by help(); it names some of the console-style commands below.
	/// </summary>
	private string mHelpText = "다음 명령어를 지원합니다.\n\nshowdebug / printnetwork / stats\n dumpdeck \n";

	/// <summary>
	/// Set to true at the end of DoCombatTest and read back through IsSimulationGame.
	/// </summary>
	public bool bSimulationGame;

	/// <summary>
	/// Static, so it is shared through the class rather than through any instance. Awake
	/// initializes it, and SetBattleTimeDilation and showdebug write into it.
	/// </summary>
	public static CheatSettings Settings;

	public static CheatManager Instance
	{
		get
		{
			// Lookup order is: the cached field, then a CheatManager already in the scene, then a
			// new GameObject built with the component attached. Unity's overloaded == also treats
			// a destroyed component as null, which sends the getter through the lookup again.
			if (_instance == null)
			{
				_instance = (UnityEngine.Object.FindObjectOfType(typeof(CheatManager)) as CheatManager);
				if (_instance == null)
				{
					_instance = new GameObject("CheatManager", new Type[]
					{
						typeof(CheatManager)
					}).GetComponent<CheatManager>();
				}
			}
			return _instance;
		}
	}

	public static CheatManager GetInstance()
	{
		return CheatManager.Instance;
	}

	private void Awake()
	{
		// Keeps the object alive across scene loads so the cached _instance stays usable.
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		CheatManager.Settings.Init();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public bool IsSimulationGame()
	{
		return this.bSimulationGame;
	}

	/// <summary>
	/// The value is stored as given, with no range check.
	/// </summary>
	public void SetBattleTimeDilation(float Dilation)
	{
		CheatManager.Settings.fBattleTimeDilation = Dilation;
	}

	/// <summary>
	/// Overwrites the fields of the passed object in place. Callers reuse one brief for many slots,
	/// so each call replaces the values set by the previous one.
	/// </summary>
	private void SetCardBrief(NativeCardBrief brief, long uid, string code, int cardLv, int skillLv1, int skillLv2, int skillLv3, int skillLv4, int randomSkill, int randomLv, int ultiSkill)
	{
		brief.UniqueID = uid;
		brief.CardCode = code;
		brief.CardLevel = cardLv;
		brief.SkillLevel_1 = skillLv1;
		brief.SkillLevel_2 = skillLv2;
		brief.SkillLevel_3 = skillLv3;
		brief.SkillLevel_4 = skillLv4;
		brief.RandomSkill = randomSkill;
		brief.RandomSkill_Level = randomLv;
		brief.UltiSkillLevel = ultiSkill;
	}

	/// <summary>
	/// Reads PTData.txt line by line. An AVATAR line opens a block in which a RED or BLUE line is
	/// followed by one line "code,disposition,raceEffect,race", and the block closes at AVATAREND.
	/// A CARD line opens a block in which RED or BLUE is followed by one card line per slot, closed
	/// by REDEND or BLUEEND, and the block ends at CARDEND.
	/// </summary>
	public void DoCombatTest()
	{
		NativeBattleIn nativeBattleIn = new NativeBattleIn();
		NativeBattleOut result = new NativeBattleOut();
		RecordDataTable recordedDataTable = BattleSimulator.Instance.RecordedDataTable;
		NativeCardBrief nativeCardBrief = new NativeCardBrief();
		// num is the slot index and num2 is the unique-id base. Red ids start at 11 and blue ids
		// at 1, so red slot 0 gets id 11 and blue slot 2 gets id 3.
		int num = 0;
		int num2 = 1;
		StreamReader fileStreamReader = FileUtility.GetFileStreamReader("PTData.txt");
		while (!fileStreamReader.EndOfStream)
		{
			string text = fileStreamReader.ReadLine();
			string[] array = text.Split(new char[]
			{
				','
			});
			if (array[0] == "AVATAR")
			{
				// Lines other than RED, BLUE and AVATAREND are skipped inside the avatar block.
				while (true)
				{
					text = fileStreamReader.ReadLine();
					if (text == "RED")
					{
						text = fileStreamReader.ReadLine();
						array = text.Split(new char[]
						{
							','
						});
						nativeBattleIn.RedAvatarCode = Convert.ToInt32(array[0]);
						nativeBattleIn.RedAvatarDisposition = Convert.ToInt32(array[1]);
						// Convert.ToBoolean on a string accepts only "True" or "False" in any
						// case, and throws FormatException otherwise.
						nativeBattleIn.bRedDeckRaceEffect = Convert.ToBoolean(array[2]);
						nativeBattleIn.RedDeckRace = Convert.ToInt32(array[3]);
					}
					else if (text == "BLUE")
					{
						text = fileStreamReader.ReadLine();
						array = text.Split(new char[]
						{
							','
						});
						nativeBattleIn.BlueAvatrarCode = Convert.ToInt32(array[0]);
						nativeBattleIn.BlueavatarDisposition = Convert.ToInt32(array[1]);
						nativeBattleIn.bBlueDeckRaceEffect = Convert.ToBoolean(array[2]);
						nativeBattleIn.BlueDeckRace = Convert.ToInt32(array[3]);
					}
					else if (text == "AVATAREND")
					{
						break;
					}
				}
			}
			else if (array[0] == "CARD")
			{
				while (true)
				{
					text = fileStreamReader.ReadLine();
					if (text == "RED")
					{
						// Resetting the index here means a second RED block writes over slots
						// starting again at 0.
						num = 0;
						num2 = 11;
						while (true)
						{
							text = fileStreamReader.ReadLine();
							array = text.Split(new char[]
							{
								','
							});
							if (array[0] == "REDEND")
							{
								break;
							}
							// Card line fields, in order: code, card level, skill levels 1 to 4,
							// random skill, random skill level, ulti level. At least nine
							// comma-separated fields are required.
							this.SetCardBrief(nativeCardBrief, (long)(num2 + num), array[0], Convert.ToInt32(array[1]), Convert.ToInt32(array[2]), Convert.ToInt32(array[3]), Convert.ToInt32(array[4]), Convert.ToInt32(array[5]), Convert.ToInt32(array[6]), Convert.ToInt32(array[7]), Convert.ToInt32(array[8]));
							if (array.Length >= 10)
							{
								ItemSlotData cardItemData = new ItemSlotData
								{
									WeaponItem = Convert.ToInt32(array[9]),
									WeaponRandomNumber = Convert.ToInt32(array[10])
								};
								nativeCardBrief.CardItemData = cardItemData;
							}
							// num++ passes the current slot and then advances, so consecutive card
							// lines fill slots 0, 1, 2 and so on.
							nativeBattleIn.SetRedCardBrief(num++, nativeCardBrief);
						}
					}
					else if (text == "BLUE")
					{
						num = 0;
						num2 = 1;
						while (true)
						{
							text = fileStreamReader.ReadLine();
							array = text.Split(new char[]
							{
								','
							});
							if (array[0] == "BLUEEND")
							{
								break;
							}
							this.SetCardBrief(nativeCardBrief, (long)(num2 + num), array[0], Convert.ToInt32(array[1]), Convert.ToInt32(array[2]), Convert.ToInt32(array[3]), Convert.ToInt32(array[4]), Convert.ToInt32(array[5]), Convert.ToInt32(array[6]), Convert.ToInt32(array[7]), Convert.ToInt32(array[8]));
							if (array.Length >= 10)
							{
								ItemSlotData cardItemData2 = new ItemSlotData
								{
									WeaponItem = Convert.ToInt32(array[9]),
									WeaponRandomNumber = Convert.ToInt32(array[10])
								};
								nativeCardBrief.CardItemData = cardItemData2;
							}
							nativeBattleIn.SetBlueCardBrief(num++, nativeCardBrief);
						}
					}
					else if (text == "CARDEND")
					{
						break;
					}
				}
			}
		}
		fileStreamReader.Close();
		Debug.Log("######################################################");
		Debug.Log("######################################################");
		Debug.Log("######################################################");
		// The current observer is saved, set to null for RunSimulation, and restored afterward, so
		// the simulated battle is run with no observer attached. The
		// BeginReadRecordStreamData(true/false) and EndReadRecordStreamData calls bracket the run
		// in this order.
		BattleScene.LastBattleType = EBattleType.Battle_Simulation;
		RPGMEventObserver myEventObserver = RPGMManager.Instance.currentObserver;
		BattleSimulator.Instance.BeginReadRecordStreamData(true);
		RPGMCombatSystem.SetEventObserver(null);
		Debug.Log("RunSimulation 1");
		RPGMCombatSystem.RunSimulation(nativeBattleIn, result, recordedDataTable);
		Debug.Log("RunSimulation 2");
		RPGMCombatSystem.SetEventObserver(myEventObserver);
		BattleSimulator.Instance.BeginReadRecordStreamData(false);
		// Lets IsSimulationGame report that the last battle came from this test.
		this.bSimulationGame = true;
		BattleSimulator.Instance.EndReadRecordStreamData();
		Debug.Log("RunSimulation 3");
	}

	private void help()
	{
		PopupManager.Instance.PushPopupDialog(this.mHelpText, "Help", 0, -250f);
	}

	private void showdebug()
	{
		// Toggles the flag and logs its new value.
		CheatManager.Settings.bShowDebug = !CheatManager.Settings.bShowDebug;
		Debug.Log("Show Debug show=" + CheatManager.Settings.bShowDebug);
	}

	private void sendbattle()
	{
		NetworkManager.RPGMInterface.SendDungeonBattle();
	}

	private void printnetwork()
	{
		// Flips the network interface's debug flag; it has no other effect here.
		NetworkManager.RPGMInterface.mbShowDebug = !NetworkManager.RPGMInterface.mbShowDebug;
	}

	private void refreshquest()
	{
		SceneManager.Instance.questScene.Refresh();
	}

	private void stats()
	{
		NetworkManager.RPGMInterface.PrintStats();
	}

	private void parsetest()
	{
		List<PlayerCard> ownedPlayerList = PlayerPawn.Instance.GetOwnedPlayerList();
		// Indexing [0] requires at least one owned card; an empty list throws
		// ArgumentOutOfRangeException.
		PlayerCard myCard = ownedPlayerList[0];
		CardDescParser cardDescParser = new CardDescParser(myCard);
		int numberOfString = RPGMLocalization.instance.GetNumberOfString(3);
		// Parses every string in localization table 3 against the first owned card, passing 1 as
		// the second argument, and logs each result.
		for (int i = 0; i < numberOfString; i++)
		{
			string at = RPGMLocalization.instance.GetAt(3, i);
			string parsedString = cardDescParser.GetParsedString(at, 1);
			Debug.Log(parsedString);
		}
		Debug.Log(string.Concat(new object[]
		{
			"Max: ",
			CardDescParser.MaxArguments
		}));
	}

	/// <summary>
	/// A coroutine that simulates battles on level 0 of the given dungeon. A floorIndex of -1 runs
	/// every floor; any other value runs only that floor. The observer is detached while it runs
	/// and restored at the end, and an unknown dungeon id skips straight to the restore.
	/// </summary>
	private IEnumerator simbattle_sub(int dungeonIndex, int floorIndex)
	{
		RPGMEventObserver oldObserver = RPGMManager.Instance.currentObserver;
		RPGMCombatSystem.SetEventObserver(null);
		DataDungeon dd = DataDungeon.GetByID(dungeonIndex);
		if (dd != null)
		{
			DataDungeonLevel dl = dd.GetLevels(0);
			for (int i = 0; i < dl.GetFloorsCount(); i++)
			{
				if (floorIndex == -1 || i == floorIndex)
				{
					Debug.Log(string.Format("Dungeon {0} Floor {1} Battle Start", dungeonIndex, i));
					// The waits spread the work over frames instead of running every battle in one
					// frame.
					yield return new WaitForSeconds(0.5f);
					DataDungeonFloor ddf = dl.GetFloors(i);
					NativeBattleIn battleIn = new NativeBattleIn();
					NativeBattleOut battleOut = new NativeBattleOut();
					RecordDataTable recordTbl = BattleSimulator.Instance.RecordedDataTable;
					stPlayerDeck deck = PlayerPawn.Instance.GetPlayDeck();
					int cardPos = 0;
					// Red side is the current play deck, with empty slots skipped so the cards
					// pack into slots 0, 1, 2 and so on.
					foreach (PlayerCard card in deck.SlotCards)
					{
						if (card != null)
						{
							NativeCardBrief brief = card.GetBrief();
							battleIn.SetRedCardBrief(cardPos++, brief);
						}
					}
					yield return new WaitForSeconds(0.5f);
					NativeCardBrief monBrief = new NativeCardBrief();
					NativeCardBrief monEmptyBrief = new NativeCardBrief();
					// Counts the battles run on this floor, for the log line after the floor
					// finishes.
					int btl = 0;
					int j1 = 0;
					// The nested loops run one battle per combination of monster slot candidates.
					// A deeper slot is consulted only while the slot above it is non-empty.
					// Example: slot counts 2, 3, 0 run 2 × 3 = 6 battles, while counts 2, 0, 4 run
					// 2, because slot 3 sits inside slot 2's branch.
					while (j1 < ddf.GetMonsterSlot1Count())
					{
						cardPos = 0;
						// Ids restart from this base for each slot 1 candidate and count up as
						// monsters are added.
						long u1 = 1234567890L;
						DataRandomMonster drm1 = null;
						int k1 = 0;
						// Clears the five blue slots with an empty brief before each slot 1
						// candidate is placed.
						while (k1 < 5)
						{
							battleIn.SetBlueCardBrief(k1, monEmptyBrief);
							k1++;
						}
						drm1 = ddf.GetMonsterSlot1(j1);
						if (drm1 != null)
						{
							long num = u1;
							u1 = num + 1L;
							this.SetCardBrief(monBrief, num, drm1.GetCardCode(), drm1.GetCardLevel(), drm1.GetSkillLevel1(), drm1.GetSkillLevel2(), drm1.GetSkillLevel3(), drm1.GetSkillLevel4(), drm1.GetRandomSkill(), drm1.GetRandomSkillLevel(), drm1.GetUltiLevel());
							battleIn.SetBlueCardBrief(cardPos++, monBrief);
						}
						if (ddf.GetMonsterSlot2Count() > 0)
						{
							int j2 = 0;
							// Remembers the position after the earlier slots, so each slot 2
							// candidate overwrites the same blue slot. For example, if slot 1
							// filled position 0, every slot 2 candidate goes to position 1.
							int pos2 = cardPos;
							while (j2 < ddf.GetMonsterSlot2Count())
							{
								cardPos = pos2;
								drm1 = ddf.GetMonsterSlot2(j2);
								if (drm1 != null)
								{
									long num = u1;
									u1 = num + 1L;
									this.SetCardBrief(monBrief, num, drm1.GetCardCode(), drm1.GetCardLevel(), drm1.GetSkillLevel1(), drm1.GetSkillLevel2(), drm1.GetSkillLevel3(), drm1.GetSkillLevel4(), drm1.GetRandomSkill(), drm1.GetRandomSkillLevel(), drm1.GetUltiLevel());
									battleIn.SetBlueCardBrief(cardPos++, monBrief);
								}
								if (ddf.GetMonsterSlot3Count() > 0)
								{
									int j3 = 0;
									int pos3 = cardPos;
									while (j3 < ddf.GetMonsterSlot3Count())
									{
										cardPos = pos3;
										drm1 = ddf.GetMonsterSlot3(j3);
										if (drm1 != null)
										{
											long num = u1;
											u1 = num + 1L;
											this.SetCardBrief(monBrief, num, drm1.GetCardCode(), drm1.GetCardLevel(), drm1.GetSkillLevel1(), drm1.GetSkillLevel2(), drm1.GetSkillLevel3(), drm1.GetSkillLevel4(), drm1.GetRandomSkill(), drm1.GetRandomSkillLevel(), drm1.GetUltiLevel());
											battleIn.SetBlueCardBrief(cardPos++, monBrief);
										}
										if (ddf.GetMonsterSlot4Count() > 0)
										{
											int j4 = 0;
											int pos4 = cardPos;
											while (j4 < ddf.GetMonsterSlot4Count())
											{
												cardPos = pos4;
												drm1 = ddf.GetMonsterSlot4(j4);
												if (drm1 != null)
												{
													long num = u1;
													u1 = num + 1L;
													this.SetCardBrief(monBrief, num, drm1.GetCardCode(), drm1.GetCardLevel(), drm1.GetSkillLevel1(), drm1.GetSkillLevel2(), drm1.GetSkillLevel3(), drm1.GetSkillLevel4(), drm1.GetRandomSkill(), drm1.GetRandomSkillLevel(), drm1.GetUltiLevel());
													battleIn.SetBlueCardBrief(cardPos++, monBrief);
												}
												if (ddf.GetMonsterSlot5Count() > 0)
												{
													int j5 = 0;
													int pos5 = cardPos;
													while (j5 < ddf.GetMonsterSlot5Count())
													{
														cardPos = pos5;
														drm1 = ddf.GetMonsterSlot5(j5);
														if (drm1 != null)
														{
															long num = u1;
															u1 = num + 1L;
															this.SetCardBrief(monBrief, num, drm1.GetCardCode(), drm1.GetCardLevel(), drm1.GetSkillLevel1(), drm1.GetSkillLevel2(), drm1.GetSkillLevel3(), drm1.GetSkillLevel4(), drm1.GetRandomSkill(), drm1.GetRandomSkillLevel(), drm1.GetUltiLevel());
															battleIn.SetBlueCardBrief(cardPos++, monBrief);
														}
														// Only this innermost path yields, waiting 0.01
														// seconds after each battle; the shallower branches
														// run their battle without yielding.
														RPGMCombatSystem.RunSimulation(battleIn, battleOut, recordTbl);
														btl++;
														yield return new WaitForSeconds(0.01f);
														j5++;
													}
												}
												else
												{
													RPGMCombatSystem.RunSimulation(battleIn, battleOut, recordTbl);
													btl++;
												}
												j4++;
											}
										}
										else
										{
											RPGMCombatSystem.RunSimulation(battleIn, battleOut, recordTbl);
											btl++;
										}
										j3++;
									}
								}
								else
								{
									RPGMCombatSystem.RunSimulation(battleIn, battleOut, recordTbl);
									btl++;
								}
								j2++;
							}
						}
						else
						{
							RPGMCombatSystem.RunSimulation(battleIn, battleOut, recordTbl);
							btl++;
						}
						j1++;
					}
					Debug.Log(string.Format("Dungeon {0} Floor {1} Battle Done, {2} battles", dungeonIndex, i, btl));
				}
			}
		}
		// Put back only after every selected floor has finished.
		RPGMCombatSystem.SetEventObserver(oldObserver);
		Debug.Log("Simulate Battle Done");
		yield break;
	}

	/// <summary>
	/// Logs each non-null deck card as three lines: a SetCardBrief call using GetLevel() as the
	/// card level, a line with the level and the six Add stat values, and a SetRedCardBrief line.
	/// Cards are separated by blank lines.
	/// </summary>
	private void dumpdeck()
	{
		string text = string.Empty;
		stPlayerDeck playDeck = PlayerPawn.Instance.GetPlayDeck();
		foreach (PlayerCard playerCard in playDeck.SlotCards)
		{
			if (playerCard != null)
			{
				NativeCardBrief brief = playerCard.GetBrief();
				string text2 = string.Format("SetCardBrief(card, u+i, \"{0}\", {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8});", new object[]
				{
					brief.CardCode,
					playerCard.GetLevel(),
					brief.SkillLevel_1,
					brief.SkillLevel_2,
					brief.SkillLevel_3,
					brief.SkillLevel_4,
					brief.RandomSkill,
					brief.RandomSkill_Level,
					brief.UltiSkillLevel
				});
				string text3 = string.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}", new object[]
				{
					playerCard.GetLevel(),
					playerCard.GetAddStr(),
					playerCard.GetAddDex(),
					playerCard.GetAddAgi(),
					playerCard.GetAddInt(),
					playerCard.GetAddWis(),
					playerCard.GetAddCon()
				});
				// Adds the blank-line separator only before the second and later cards.
				if (!string.IsNullOrEmpty(text))
				{
					text += "\n\n";
				}
				text = string.Concat(new string[]
				{
					text,
					text2,
					"\n",
					text3,
					"\nbattleIn.SetRedCardBrief(i++, card);"
				});
			}
		}
		// A non-empty dump gets a trailing blank line; an empty deck logs an empty string.
		if (!string.IsNullOrEmpty(text))
		{
			text += "\n\n";
		}
		Debug.Log(text);
	}
}
