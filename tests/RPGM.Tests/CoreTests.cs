/*
 * Checks the game's core classes working together inside the engine host: the popup manager's
 * dialog, quest and notice queues as a PopupScene shows them, a scene change through the loading
 * scene, localised strings, dungeon and floor names from the tables, and the chat filter. Tests
 * that build objects reset the engine host first and then move time on by running frames, so
 * results depend on frame counts and not on the wall clock. The language is a shared setting, so a
 * test that changes it puts English back before it ends.
 */
using System.Collections.Generic;
using System.Linq;
using RPGM.UI;
using UnityEngine;
using Xunit;

namespace RPGM.Tests
{
	// The game's core classes as the program joins them. They drive the engine's one static world and read the shipped
	// tables: "Engine" collection, tables loaded through the DataFixture.
	[Collection("Engine")]
	public class CoreTests : IClassFixture<DataFixture>
	{
		//-------------------------------------------------------------------- popups

		private static PopupScene NewPopupScene()
		{
			// The host is reset before the scene is made, so the popup scene every assertion reads
			// belongs to a fresh host.
			EngineHost.Reset();
			return new GameObject("PopupScene").AddComponent<PopupScene>();
		}

		// The dialog's message while the dialog is on screen, else null.
		private static string Dialog(PopupScene scene)
		{
			// An inactive Obj_Popup means no dialog is on screen, so tests can assert that a click
			// closed it.
			if (!scene.transform.Find("Obj_Popup").gameObject.activeSelf)
				return null;
			return Label(scene, "Obj_Popup/Dialog/Label_Message");
		}

		private static string Label(PopupScene scene, string path)
		{
			return scene.transform.Find(path).GetComponent<UILabel>().text;
		}

		[Fact]
		public void DialogsShowOneAtATimeInOrderAndEachButtonRunsItsDelegate()
		{
			PopupScene scene = NewPopupScene();
			List<string> calls = new List<string>();
			foreach (string name in new[] { "A", "B", "C" })
				PopupManager.Instance.PushPopupDialog(name, "Title", PopupData.DIALOG_OKANDCANCEL, () => calls.Add("ok" + name), () => calls.Add("cancel" + name));

			// Three frames let the manager show the first queued dialog; waiting three more and
			// still seeing A shows the queue only moves on after a button.
			EngineTests.Frames(3);
			Assert.Equal("A", Dialog(scene));
			EngineTests.Frames(3);
			Assert.Equal("A", Dialog(scene));

			// OK hides A at once, before any frame; B appears only after more frames run.
			scene.SendMessage("OnClickOK");
			Assert.Null(Dialog(scene));
			EngineTests.Frames(3);
			Assert.Equal("B", Dialog(scene));
			// Close runs B's cancel delegate, as the expected calls list "okA", "cancelB",
			// "cancelC" records.
			scene.SendMessage("OnClickClose");
			EngineTests.Frames(3);
			Assert.Equal("C", Dialog(scene));
			scene.SendMessage("OnClickCancel");
			Assert.Equal(new[] { "okA", "cancelB", "cancelC" }, calls);
		}

		[Fact]
		public void NoticeAndQuestPopupUseTheirOwnQueuesBesideADialog()
		{
			PopupScene scene = NewPopupScene();
			// the quest popup waits for the main menu (SceneManager's SceneInstance) outside a battle or result
			GameObject menu = new GameObject("MainMenu");
			menu.SetActive(false);
			SceneInstance instance = menu.AddComponent<SceneInstance>();
			instance.battleScene = null;
			instance.resultScene = null;
			SceneManager.Instance.SetSceneInstance(instance);

			PopupManager.Instance.PushPopupDialog("Dialog", "Title", PopupData.DIALOG_OK);
			EngineTests.Frames(3);
			PopupManager.Instance.PushQuestPopup(0);
			EngineTests.Frames(3);
			Assert.Equal("Quest complete: First Battle", Label(scene, "Obj_Popup_Reward/Dialog/Label_Title"));
			// The quest reward popup shows beside the dialog, which stays on screen.
			Assert.Equal("Dialog", Dialog(scene));

			PopupManager.Instance.PushNoticeLocalized("STR_POPUP_MSG_RECEIVING_DATA");
			EngineTests.Frames(1);
			Assert.Equal("Receiving data...", Label(scene, "Obj_Notice/Dialog/Label_Message"));
			// While a notice shows, the dialog is hidden; popping the notice brings the same
			// dialog back.
			Assert.Null(Dialog(scene));
			PopupManager.Instance.PopNotice();
			Assert.Equal("Dialog", Dialog(scene));
		}

		//-------------------------------------------------------------------- scene transition

		private class EndsLoadingScene : MonoBehaviour
		{
			/// <summary>
			/// Ends the loading scene as soon as SceneTransition allows it, in the role of the
			/// target scene's own code.
			/// </summary>
			void Update()
			{
				if (SceneTransition.ShouldEndLoadingScene())
					SceneTransition.Instance.EndLoadingScene();
			}
		}

		[Fact]
		public void TransitionGoesThroughTheLoadingSceneToTheTarget()
		{
			EngineHost.Reset();
			EngineHost.RegisterScene(SceneTransition.LOADING_SCENE, () =>
			{
				GameObject root = new GameObject("Loading");
				root.AddComponent<LoadingScene>().SceneRootObject = root;
			});
			EngineHost.RegisterScene("MainScene", () => new GameObject("Main").AddComponent<EndsLoadingScene>());
			new GameObject("Intro");

			SceneTransition.Instance.GotoNextScene(ENextScene.NextScene_MainMenu);
			List<string> states = new List<string>();
			for (int i = 0; i < 10; i++)
			{
				EngineHost.Frame(0.1f);
				// Only the three known roots are joined, so one frame with both Loading and Main
				// reads "Loading+Main".
				string state = string.Join("+", EngineHost.Roots().Select(r => r.name).Where(n => n == "Intro" || n == "Loading" || n == "Main"));
				// Only changes are kept, so the ten frames collapse into the distinct steps of the
				// change.
				if (states.Count == 0 || states[states.Count - 1] != state)
					states.Add(state);
			}
			// Intro is already gone in the first frame; Main then loads beside Loading before
			// Loading ends.
			Assert.Equal(new[] { "Loading", "Loading+Main", "Main" }, states);
		}

		//-------------------------------------------------------------------- localised strings

		[Fact]
		public void StringsFormatInTheChosenLanguageAndShowAMissingKey()
		{
			RPGMLocalization strings = RPGMLocalization.instance;
			Assert.Equal("Recommended by 3 friends: 50 runes", string.Format(strings.Get(EStringTable.eSTR_STATIC, "STR_POPUP_MSG_EVENT_RECOMMEND"), 3, 50));
			// A missing key comes back as the key itself, and so does a key looked up in the wrong
			// table.
			Assert.Equal("STR_NO_SUCH_KEY", strings.Get(0, "STR_NO_SUCH_KEY"));
			Assert.Equal("STR_POPUP_TITL_ALERT", strings.Get(EStringTable.eQUEST, "STR_POPUP_TITL_ALERT"));
			try
			{
				AppConstants.Language = "ko";
				Assert.Equal("알림", strings.Get(0, "STR_POPUP_TITL_ALERT"));
				AppConstants.Language = "fr";
				Assert.Equal("Alerte", strings.Get(0, "STR_POPUP_TITL_ALERT"));
			}
			finally
			{
				// English is restored even when an assertion fails, so later tests in the
				// collection read English strings.
				AppConstants.Language = "en";
			}
		}

		//-------------------------------------------------------------------- dungeon names

		[Fact]
		public void PlayDungeonAndFloorNamesComeFromTheTablesAndStrings()
		{
			EngineHost.Reset();
			PVEManager pve = PVEManager.Instance;
			// Dungeon index 1 is named Act 2 here, and index 0 is named Act 1.
			pve.SetPlayDungeon(1, (int)EDUNGEON_DIFFICULTY.ED_BOSSRUSH, 0);
			Assert.Equal("Act 2 Boss Rush", pve.GetPlayDungeonName());
			Assert.Equal("The Summit", pve.GetPlayFloorName());
			Assert.Equal("Act 1 Hard The Hall", pve.GetDungeonDifficultyFloorString(0, (int)EDUNGEON_DIFFICULTY.ED_NIGHTMARE, 1));
		}

		//-------------------------------------------------------------------- bad-word filter

		[Fact]
		public void ChatFilterReplacesBadWordsAndPhrasesInAnyCaseAndLeavesCleanWords()
		{
			EngineHost.Reset();
			DatabaseManager filter = DatabaseManager.GetInstance();
			EngineHost.Frame(0.1f);

			// Case is ignored; "BadWord" becomes "***" and "Damn" becomes "****", while longer
			// words that contain them are left as they are.
			Assert.Equal("you ***, ****. badwords/damnation", filter.FilterChattingString("you BadWord, Damn. badwords/damnation"));
			// A phrase with a space in it is replaced as a whole by one "***".
			Assert.Equal("a *** here/a *** there", filter.FilterChattingString("a bad word here/a Bad Word there"));
		}
	}
}
