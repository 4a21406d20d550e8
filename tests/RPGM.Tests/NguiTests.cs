/*
 * Tests for the game's UI scripts: a grid layout, a chat grid, delayed activation of objects,
 * damage numbers, a colour fade and a toggle button. Each test calls EngineHost.Reset first, then
 * builds GameObjects, advances frames and checks positions, sprite names or active flags. Private
 * fields are written by reflection so that inspector-style data can be set up. The Engine
 * collection stops xUnit from running these tests in parallel with others in that collection.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

namespace RPGM.Tests
{
	// The game's own UI scripts that run on the NGUI stand-in.
	[Collection("Engine")]
	public class NguiTests
	{
		/// <summary>
		/// Counts OnClick messages so a test can see whether a target was clicked.
		/// </summary>
		public class ClickCounter : MonoBehaviour
		{
			public int Clicks;

			void OnClick()
			{
				Clicks++;
			}
		}

		/// <summary>
		/// Layouts move children through localPosition, so each child is attached under the
		/// parent's transform.
		/// </summary>
		private static Transform Child(Component parent, string name)
		{
			Transform t = new GameObject(name).transform;
			t.parent = parent.transform;
			return t;
		}

		private static void SetPrivate(object target, string field, object value)
		{
			// The field is looked up by its exact name as a non-public instance field.
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		[Fact]
		public void GridPlacesActiveChildrenInRowsOfMaxPerLineInTheirOrderOrSortedByName()
		{
			EngineHost.Reset();
			RPGMUIGrid grid = new GameObject("Grid").AddComponent<RPGMUIGrid>();
			grid.maxPerLine = 2;
			grid.cellWidth = 100f;
			grid.cellHeight = 50f;
			// B is made inactive, so the layout skips it. C and A fill row one at x 0 and 100, and
			// D wraps to y -50 because maxPerLine is 2.
			Transform c = Child(grid, "C"), hidden = Child(grid, "B"), a = Child(grid, "A"), d = Child(grid, "D");
			hidden.gameObject.SetActive(false);
			// The layout is expected after one frame, without calling Reposition.
			EngineTests.Frames(1);

			Assert.Equal(new Vector3(0f, 0f, 0f), c.localPosition);
			Assert.Equal(new Vector3(100f, 0f, 0f), a.localPosition);
			Assert.Equal(new Vector3(0f, -50f, 0f), d.localPosition);

			// Turning on sorting does not move anything until Reposition runs. Sorting by name
			// gives the order A, C, D, and B stays skipped.
			grid.sorted = true;
			grid.Reposition();
			Assert.Equal(new Vector3(0f, 0f, 0f), a.localPosition);
			Assert.Equal(new Vector3(100f, 0f, 0f), c.localPosition);
			Assert.Equal(new Vector3(0f, -50f, 0f), d.localPosition);
		}

		[Fact]
		public void ChattingGridStartsANewLineAfterALabelMarkedEnd()
		{
			EngineHost.Reset();
			UIChattingGrid grid = new GameObject("Chat").AddComponent<UIChattingGrid>();
			grid.cellHeight = 30f;
			// Items 0 and 1 share the line at y -200. Because item 1 ends in [end], item 2 starts
			// a new line one cellHeight (30) lower, at -230.
			string[] texts = { "Kim : ", "hello[-][end]", "bye[end]" };
			Transform[] items = new Transform[3];
			for (int i = 0; i < 3; i++)
			{
				items[i] = Child(grid, "Item" + i);
				items[i].Find("Label").GetComponent<UILabel>().text = texts[i];
			}
			EngineTests.Frames(1);

			Assert.Equal(-200f, items[0].localPosition.y);
			Assert.Equal(-200f, items[1].localPosition.y);
			Assert.Equal(-230f, items[2].localPosition.y);
		}

		[Fact]
		public void ObjectActiveSetPlaysTargetsAtTheirDelayThenTurnsItselfOff()
		{
			EngineHost.Reset();
			GameObject trigger = new GameObject("Trigger_Shop");
			trigger.SetActive(false);
			Script_ObjectActiveSet set = trigger.AddComponent<Script_ObjectActiveSet>();
			GameObject page = new GameObject("ShopPage");
			page.SetActive(false);
			ClickCounter button = new GameObject("Button").AddComponent<ClickCounter>();
			// The button is clicked at once. The page is turned on only after its 0.25 s delay.
			SetPrivate(set, "Targets", new DelayTargetList[] {
				new DelayTargetList { Target = page, Delay = 0.25f, ActiveType = DelayTargetList.ObjectActiveType.OnlyActive },
				new DelayTargetList { Target = button.gameObject, Delay = 0f, ActiveType = DelayTargetList.ObjectActiveType.OnlyClick } });

			trigger.SetActive(true);
			// The click has happened but the page is still off. Two frames later the page is on
			// and the trigger has turned itself off.
			EngineTests.Frames(1);
			Assert.Equal(1, button.Clicks);
			Assert.False(page.activeSelf);
			EngineTests.Frames(2);
			Assert.True(page.activeSelf);
			Assert.False(trigger.activeSelf);
		}

		[Fact]
		public void HitNumberShowsTheDamageDigitsWithoutLeadingZeros()
		{
			EngineHost.Reset();
			GameObject prefab = (GameObject)Resources.Load("HitNumberSprite");
			for (int i = 0; i < 5; i++)
				prefab.transform.Find("Digit" + i);
			UIHitNumber hits = new GameObject("HitNumbers").AddComponent<UIHitNumber>();
			hits.Init();
			GameObject slot = new GameObject("Slot");

			// With the red team, 1203 gives sprites red3, red0, red2, red1, from the last digit to
			// the first. The fifth slot has no digit and is disabled.
			hits.SetHitNumber(slot, ETEAM_SIDE.ETEAMSIDE_RED, 0, 0, 1203);
			UISprite[] digits = slot.transform.GetChild(0).GetComponentsInChildren<UISprite>(true);
			Assert.False(digits[4].enabled);
			Assert.Equal(new[] { "red3", "red0", "red2", "red1" }, new[] { digits[0].spriteName, digits[1].spriteName, digits[2].spriteName, digits[3].spriteName });

			// After two one-second frames the number has been removed from the slot.
			EngineHost.Frame(1f);
			EngineHost.Frame(1f);		// faded out: gone
			Assert.Equal(0, slot.transform.childCount);
		}

		[Fact]
		public void ColorFadesItsSpritesToTheNextKeyThenReportsTheEnd()
		{
			EngineHost.Reset();
			GameObject glow = new GameObject("Glow");
			glow.SetActive(false);
			Script_Color fade = glow.AddComponent<Script_Color>();
			UISprite sprite = Child(fade, "Sprite").gameObject.AddComponent<UISprite>();
			fade.TargetObject = glow;
			fade.mReplay = EANIMATION_REPLAY.Once;
			// Alpha goes from 0 at time 0 to 1 at time 1, and Once means the animation ends at the
			// last key.
			SetPrivate(fade, "DataList", new AlphaData[] {
				new AlphaData { TimeValue = 0f, NextValue = new Color(1f, 1f, 1f, 0f) },
				new AlphaData { TimeValue = 1f, NextValue = new Color(1f, 1f, 1f, 1f) } });
			bool ended = false;
			fade.onEndAnimation = () => ended = true;

			glow.SetActive(true);
			EngineTests.Frames(5);
			// After five frames, alpha is halfway within two decimal places.
			Assert.Equal(0.5f, sprite.alpha, 2);
			Assert.False(ended);
			EngineTests.Frames(10);
			Assert.True(ended);
			Assert.True(sprite.alpha >= 0.99f);
		}

		[Fact]
		public void PushedButtonTogglesBetweenPressedAndNormalSprite()
		{
			EngineHost.Reset();
			Script_PushedButton button = new GameObject("Toggle").AddComponent<Script_PushedButton>();
			button.normalSprite = "Off";
			button.pressedSprite = "On";

			// Each OnPress(true) flips the sprite, so two presses go On and then back to Off.
			button.SendMessage("OnPress", true);
			Assert.Equal("On", button.target.spriteName);
			button.SendMessage("OnPress", true);
			Assert.Equal("Off", button.target.spriteName);

			// SetState sets the sprite directly instead of toggling it.
			button.SetState(Script_PushedButton.PushedState.Pushed);
			Assert.Equal("On", button.target.spriteName);
			button.SetState(Script_PushedButton.PushedState.Normal);
			Assert.Equal(Script_PushedButton.PushedState.Normal, button.State);
		}
	}
}
