/*
 * Drives game scripts through EngineHost's frame loop. Each test resets the shared world, builds
 * GameObjects with components, advances 0.1 s frames and checks the resulting state. The tests
 * cover auto-destruction versus deactivation of a particle effect, the three-state pushed button
 * set, and a grid storage that finds items by overlapping partitions.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace RPGM.Tests
{
	// Scripts run through the engine stand-in's frame loop. The engine is one static world: every test class
	// that drives it belongs to the "Engine" collection, so that they never run at the same time.
	[Collection("Engine")]
	public class EngineTests
	{
		// Frames of 0.1 s (the engine-driving tests share it).
		internal static void Frames(int count)
		{
			// Frames(n) advances n × 0.1 s. For example, Frames(3) reaches 0.3 s, and a further
			// Frames(4) reaches 0.7 s.
			for (int i = 0; i < count; i++)
				EngineHost.Frame(0.1f);
		}

		[Fact]
		public void ShurikenWithoutLiveParticlesIsDestroyedOrOnlyDeactivated()
		{
			EngineHost.Reset();
			CFX_AutoDestructShuriken destroyed = new GameObject("Destroyed").AddComponent<CFX_AutoDestructShuriken>();
			CFX_AutoDestructShuriken kept = new GameObject("Kept").AddComponent<CFX_AutoDestructShuriken>();
			kept.OnlyDeactivate = true;

			// After 0.3 s both objects still exist. By 0.7 s the default one is destroyed, while
			// the OnlyDeactivate one remains but is inactive. A destroyed object compares equal to
			// null through Unity's overloaded ==.
			Frames(3);
			Assert.True(destroyed != null && kept.gameObject.activeSelf);
			Frames(4);
			Assert.True(destroyed == null);
			Assert.True(kept != null && !kept.gameObject.activeSelf);
		}

		[Fact]
		public void PushedButtonSetShowsOneStateAndIgnoresHoverWhilePushed()
		{
			EngineHost.Reset();
			Script_PushedButtonSet button = new GameObject("Button").AddComponent<Script_PushedButtonSet>();
			EngineHost.Frame(0.1f);
			// The flags are in the order Normal, Over, Pushed, and only Normal shows after the
			// first frame.
			Assert.Equal(new[] { true, false, false }, Shown(button));

			button.SendMessage("OnPress", true);
			Assert.Equal(new[] { false, false, true }, Shown(button));
			// A hover while pushed leaves Pushed shown. The second press then leaves Over shown,
			// not Normal.
			button.SendMessage("OnHover", false);
			Assert.Equal(new[] { false, false, true }, Shown(button));
			button.SendMessage("OnPress", true);
			Assert.Equal(new[] { false, true, false }, Shown(button));
		}

		private static bool[] Shown(Script_PushedButtonSet b)
		{
			return new[] { b.Normal.activeSelf, b.Over.activeSelf, b.Pushed.activeSelf };
		}

		[Fact]
		public void DeckGridStorageFindsItemsOfOverlappingPartitions()
		{
			DeckGridStorage grid = new DeckGridStorage();
			grid.Init(0f, 300f, 0f, 0f, 3);
			Transform left = new GameObject("Left").transform, middle = new GameObject("Middle").transform;
			grid.AddGridItem(left, new Vector3(20f, 0f, 0f));
			grid.AddGridItem(middle, new Vector3(160f, 10f, 0f));

			// A 10-unit box at x = 140 spans 135 to 145, yet it returns only the item at 160 and
			// not the item at 20. Matches therefore come from the partitions the box overlaps, not
			// from the items' own positions. A box at x = 100 returns both items.
			List<Transform> found = grid.OverlappingTest(new Bounds(new Vector3(140f, 0f, 0f), new Vector3(10f, 10f, 10f)));
			Assert.Equal(new[] { middle }, found);
			Assert.Equal(2, grid.OverlappingTest(new Bounds(new Vector3(100f, 0f, 0f), new Vector3(10f, 10f, 10f))).Count);
		}
	}
}
