using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace RPGM.Tests
{
	// In the "Engine" collection: the combat library's one card list is also (re)loaded by the game's start (StartTests).
	[Collection("Engine")]
	public class CombatTests
	{
		class Observer : EventObserver
		{
			public List<string> Events = new List<string>();

			public override void onEvent_PlayHit(int TeamSide, long GID, int Damage, int Attr, int Phase, float HealthRate, int byTeamSide, long byGID)
			{
				Events.Add(string.Format("hit {0} {1} {2} {3:0.00} by {4}", TeamSide, GID, Damage, HealthRate, byGID));
			}

			public override void onEvent_Dead(int TeamSide, long GID, float inTime)
			{
				Events.Add(string.Format("dead {0} {1}", TeamSide, GID));
			}

			public override void onEvent_EndBattle(int TeamSide)
			{
				Events.Add("end " + TeamSide);
			}
		}

		static void LoadCardList()
		{
			RPGMCombatSystem.LoadXMLData(Path.Combine(AppContext.BaseDirectory, "Data", "StreamingAssets"));
		}

		[Fact]
		public void RecordReplaysToTheWinnerItNames()
		{
			LoadCardList();
			string[] record = {
				"0 1 1,40001,7,1500,0,Red,Red deck",
				"0 1 2,40002,9,1400,1,Blue,Blue deck",
				"0 2 1,101,HuWa0101,3,500",
				"0 2 2,201,ImWz0101,1,300",
				"0.5 3 1,101,SK_HuWa0101_1,1,0,0.4",
				"1 4 2,201,120,1,1,1,101",
				"1.2 4 1,101,500,2,1,2,201",
				"1.2 15 1,101",
				"1.5 19 2",
				"2 4 2,201,100,1,1,1,101",
			};
			var table = new RecordDataTable();
			table.BeginReadRecordStreamData(true);
			foreach (string line in record)
				Assert.True(table.ReadRecordStreamData(line));
			var red = new Avatar();
			var blue = new Avatar();
			table.SetLineUp(red);
			table.SetLineUp(blue);
			red.SetEnemyAvatar(blue);
			blue.SetEnemyAvatar(red);
			var observer = new Observer();
			RPGMCombatSystem.SetEventObserver(observer);

			Assert.Equal("HuWa0101", red.GetPlayerCardByGID(101).GetCode());
			Assert.Equal("Blue", blue.GetNickName());
			for (int i = 0; i < 30; i++)
				table.Update(0.1f);
			RPGMCombatSystem.SetEventObserver(null);

			Assert.Equal(new[] { "hit 2 201 120 0.60 by 101", "hit 1 101 500 0.00 by 201", "dead 1 101", "end 2" }, observer.Events);
		}

		[Fact]
		public void FindCardDataKnowsOnlyTheCardList()
		{
			LoadCardList();
			var data = new CardData();

			Assert.False(RPGMCombatSystem.FindCardData("C999", data));
			Assert.True(RPGMCombatSystem.FindCardData("LfPr0103", data));
			Assert.Equal("LfPr0103", data.Brief.Code);
			Assert.Equal(4, data.Brief.JobGroup);
		}
	}
}
