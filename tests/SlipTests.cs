/*
 * Tests for gameplay edge cases: the skill button, the daily-reward markers and their weekly wrap,
 * the level cap, the saved fight count and revival. Each test sets the save state it needs through
 * the GameTest helpers, then asserts on Save or on what is shown.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Faults found in play, each mended in place; every test here fails on the old line.</summary>
public class SlipTests : GameTest
{
	[Fact]
	public void AFullChargeFiresTheSkill()
	{
		Player(0, 0);
		Heroes("1,0,0,", "1,1,1,", "1,1,1,");
		Open(Global.game_scene);
		// The test runs 130 frames before filling the charge.
		PlayerLoop.Frames(130);
		GameDataManager.gameInfo.xpValue = Global.xpFullValue;
		Click("xp_btn");
		Assert.Equal(0, GameDataManager.gameInfo.xpValue);
		PlayerLoop.Frame();
		// The skill effect is spawned one frame after the charge is spent.
		Assert.True(Shown("XpSkillFx(Clone)"));
	}

	[Fact]
	public void OnlyClaimedDaysShowTaken()
	{
		Player(0, 0);
		Save.getDayTimeMark = string.Empty;
		Save.getDayIndex = 0;
		Open(Global.game_start);
		Assert.False(Shown("dayTaken1"));
		// An index of 2 marks days 1 and 2 as taken and leaves day 3 open.
		Save.getDayIndex = 2;
		Open(Global.game_start);
		Assert.True(Shown("dayTaken1") && Shown("dayTaken2") && !Shown("dayTaken3"));
	}

	[Fact]
	public void TheSeventhDayIsGivenThenTheWeekStartsAgain()
	{
		Player(0, 0);
		Save.getDayIndex = 5;
		// Claiming advances the index from 5 to 6, the seventh day. Claiming that day pays 50 gold
		// and wraps the index back to 0.
		Save.SetDayRewardGeted();
		Assert.Equal(6u, Save.getDayIndex);
		Save.getDayTimeMark = string.Empty;
		Open(Global.game_start);
		Click("rewardOkBtn");
		Assert.Equal(50, Save.Gold);
		Assert.Equal(0u, Save.getDayIndex);
	}

	[Fact]
	public void LevelCapIsTheGradeOfTheHeroLevelled()
	{
		Player(100, 10000);
		Heroes("1,1,0,", "1,3,1,", "1,2,1,");
		// Hero 1 sits at level 3 with grade 2, and levelling takes it to 4.
		Assert.True(Save.AddHeroLevel(1));
		Assert.Equal(4u, Save.GetHeroLevel(1));
	}

	[Fact]
	public void TheFinishedFightIsCountedInTheSavedFile()
	{
		Player(0, 0);
		int fights = Save.getTasks()[TaskType.TFIGHT_TIME].count;
		GameDataManager.StartGame();
		GameDataManager.InitHero();
		GameDataManager.SaveGameResult();
		DataFileUtil util = new DataFileUtil();
		string file = Path.Combine(Application.persistentDataPath, "lightHerosData.dat");
		// The file is read back from disk, so the count checked is the saved one, not the one in
		// memory.
		SaveData read = (SaveData)util.DeserializeObject(util.LoadXML(file), typeof(SaveData));
		read.FormatLoadData();
		Assert.Equal(fights + 1, read.getTasks()[TaskType.TFIGHT_TIME].count);
	}

	[Fact]
	public void AGameLeftByThePauseBackRevivesFirstForTwentyGold()
	{
		Player(40, 0);
		Heroes("1,0,0,", "1,1,1,", "1,1,1,");
		for (int game = 0; game < 2; game++)
		{
			Open(Global.game_scene);
			// Turning the enemy generator off keeps the only damage the one dealt here, which
			// equals the hero's whole life.
			GameObject.Find("EnemyGenerator").SetActive(false);
			PlayerLoop.Frames(130);
			Assert.True(Hero.Instance.HitByEnemyBullet(GameDataManager.gameInfo.life));
			PlayerLoop.Frames(40);
			Assert.Equal("20", Text("rebornPrice"));
			Click("rebornBtn");
			// Each game's revival costs 20 of the starting 40 gold, leaving 20 after the first
			// game and 0 after the second. The price reads 20 again in the new game.
			Assert.Equal(20 - 20 * game, Save.Gold);
			Click("pause_btn");
			Click("pauseBackBtn");
		}
	}
}
