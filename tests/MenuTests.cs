/*
 * Tests for the start menu, its pop-ups and shops, the hero screen and the result screen, written
 * against the GameTest helpers. Player sets gold and then money, and Open loads a scene. Click and
 * Host.Click press a named object; Host.Click returns "<name> is disabled" for a disabled button.
 * Text, Shown and Find read what is on screen. Save is static, so each test first writes the
 * counts, tasks and heroes it asserts on. Going by the later assertions, the three Heroes lists
 * hold the owned flag, level and grade of each of the three heroes.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Both currencies default to zero, so a bare call opens the menu with an empty purse.
	/// </summary>
	static void OpenMenu(int gold = 0, int money = 0)
	{
		Player(gold, money);
		Open(Global.game_start);
	}

	[Fact]
	public void StartMenuShowsTheCurrentHero()
	{
		Save.SetCurHero(0);
		OpenMenu();
		// Hero index 0 has type id 1, so the data lookups use 1 while Save is indexed by 0.
		HeroLevelData level = HeroLevelData.GetData(1, Save.GetHeroLevel(0));
		Assert.Equal(HeroTypeData.GetData(1).name, Text("NameLabel"));
		Assert.Equal("Lv " + Save.GetHeroLevel(0), Text("LevelLabel"));
		Assert.Equal(level.fightValue.ToString(), Text("FightValueLabel"));
		Assert.Equal(GlobalString.lifeLabel + level.life, Text("LifeLabel"));
		// The attack label shows the level's damage multiplied by 64.
		Assert.Equal(GlobalString.attackLabel + level.damage * 64, Text("AttackLabel"));
		Assert.Equal(GlobalString.moneyaddLabel + level.addMoney + "%", Text("MoneyAddLabel"));
		Assert.Equal(HeroTypeData.GetHeroInfo(1, Save.GetHeroGrade(0)).heroLook, Find<UISprite>("heroView").spriteName);
	}

	[Fact]
	public void TopBarShowsMoneyGoldAndStaminaThatRefills()
	{
		// Adding the difference sets stamina to exactly the maximum, which the bar shows as MAX.
		Save.ChangeActTime(Global.DefaultMaxXdl - Save.ActTime);
		OpenMenu(7, 321);
		Assert.Equal("321", Text("tq_text"));
		Assert.Equal("7", Text("yb_text"));
		Assert.Equal("MAX", Text("time_text"));
		// Above the maximum, the label shows the surplus.
		Save.ChangeActTime(2);
		PlayerLoop.Frame();
		Assert.Equal("+2", Text("time_text"));

		// Dropping 4 from max+2 leaves max−2. The label then counts down to the next point, and
		// the third pip is lit but not the fourth.
		Save.ChangeActTime(-4);
		PlayerLoop.Frames(2);
		Assert.Equal("08:00", Text("time_text"));
		Assert.True(Shown("xdl_3") && !Shown("xdl_4"));
		// Moving the refill mark back by more than one loop makes one point due, so ActTime goes
		// from 3 to 4. With max−2 being 3, this relies on a maximum of 5.
		Save.fActTimeMark -= Global.AddActTimeLoop + 10;
		PlayerLoop.Frames(2);
		Assert.Equal(4, Save.ActTime);
		Assert.True(Shown("xdl_4"));
	}

	[Fact]
	public void DailyRewardPopsUpAndClosingGivesTheDaysReward()
	{
		Player(0, 100);
		// An empty mark means today's reward has not been taken, so the pop-up opens. Index 1
		// picks the second day, which pays 588 money.
		Save.getDayTimeMark = string.Empty;
		Save.getDayIndex = 1;
		Open(Global.game_start);
		Assert.Equal(GlobalString.dayrewardLabels[6], Text("dayLabel7"));
		Click("rewardOkBtn");
		Assert.Equal(100 + 588, Save.Money);
		// Claiming stamps today's mark, so opening the menu again shows no pop-up.
		Assert.Equal(Today, Save.getDayTimeMark);
		Assert.False(Shown("rewardOkBtn"));
		Open(Global.game_start);
		Assert.False(Shown("rewardOkBtn"));
	}

	static void ResetTasks()
	{
		// Clears every task's state, count and time, so progress left by earlier tests cannot
		// change the percentages.
		foreach (TaskInfo t in Save.getTasks().Values) { t.state = 0; t.count = 0; t.time = 0; }
	}

	[Fact]
	public void DailyTaskShowsPercentAndPaysAtHundred()
	{
		ResetTasks();
		// Three kills read as 60%, so the kill task needs five.
		Save.UpdateTaskValue(TaskType.TKILL_MONSTER, 3);
		OpenMenu(0, 0);
		Assert.Equal("60%", Text("taskValue1"));
		Assert.False(Shown("taskGetBtn1"));
		Save.UpdateTaskValue(TaskType.TKILL_MONSTER, 2);
		// Finishing the boss task too means row 1 shows it once the kill task has been claimed.
		Save.UpdateTaskValue(TaskType.TKILL_BOSS, 1);
		Open(Global.game_start);
		Assert.Equal(GlobalString.hadFinished, Text("taskState1"));
		Click("taskGetBtn1");
		Assert.Equal(100, Save.Money);
		// State 2 marks the kill task as claimed, and row 1 moves on to the boss task, which pays
		// 5 gold.
		Assert.Equal(2, Save.getTasks()[TaskType.TKILL_MONSTER].state);
		Assert.Equal(TaskTypeData.GetData(TaskType.TKILL_BOSS).name, Text("taskName1"));
		Click("taskGetBtn1");
		Assert.Equal(5, Save.Gold);
	}

	[Fact]
	public void GoalsFollowFinishedTasksAndPayTheNextAward()
	{
		ResetTasks();
		Save.getedTarget = 0;
		// A claimed fight task is the only finished task here, which puts the goal bar at 0.1 with
		// a first award of 500.
		Save.getTasks()[TaskType.TFIGHT_TIME].state = 2;
		OpenMenu(0, 0);
		Click("targetBtn");
		Assert.Equal(0.1f, Find<UIProgressBar>("targetProgress").value, 3);
		Assert.Equal(GlobalString.hadFinished, Text("targetState"));
		Assert.Equal("500", Text("targetAward"));
		// Claiming raises getedTarget to 1; the next goal, worth 800, is not yet met, so its
		// button is hidden.
		Click("targetGetBtn");
		Assert.Equal(500, Save.Money);
		Assert.Equal(1, Save.getedTarget);
		Assert.Equal(GlobalString.notFinished, Text("targetState"));
		Assert.Equal("800", Text("targetAward"));
		Assert.False(Shown("targetGetBtn"));
	}

	[Fact]
	public void TaskAndGoalTabsSwitch()
	{
		OpenMenu();
		Assert.True(Shown("TaskPanel") && !Shown("TargetPanel"));
		Click("targetBtn");
		Assert.True(Shown("TargetPanel") && !Shown("TaskPanel"));
		// The active tab's label is white and the inactive one's is gray.
		Assert.Equal(Color.white, Find<UILabel>("targetBtnLabel").color);
		Click("taskBtn");
		Assert.True(Shown("TaskPanel") && !Shown("TargetPanel"));
		Assert.Equal(Color.gray, Find<UILabel>("targetBtnLabel").color);
	}

	[Fact]
	public void PreFightPanelSellsBlessings()
	{
		// UseBuffer keeps returning true while it can spend a blessing, so each loop empties
		// blessings 1 to 5.
		for (uint id = 1; id <= 5; id++) while (Save.UseBuffer(id)) { }
		var calls = ActivityCalls();
		OpenMenu(0, 1000);
		Click("startBtn");
		// Pressing start asks the activity for showPauseScreen and swaps the menu buttons for the
		// pre-fight panel.
		Assert.Contains(calls, c => c.Key == "showPauseScreen");
		Assert.True(Shown("fightBtn") && !Shown("startBtn") && !Shown("heroBtn"));
		PlayerLoop.Frame();
		Click("bufferBuyBtn1");
		Assert.Equal(800, Save.Money);
		Assert.Equal(1, Save.GetBufferCount(BufferType.BULLET_UP));
		// Blessing 1 costs 200 money (1000 to 800), and buying it once disables its button.
		Assert.Equal("bufferBuyBtn1 is disabled", Host.Click("bufferBuyBtn1"));
		Click("bufferBuyBtn2");
		// With zero gold, blessing 2 is not bought and the missing-gold prompt appears instead.
		Assert.Equal(0, Save.GetBufferCount(BufferType.START_RUSH));
		Assert.Equal(GlobalString.misgoldlable, Text("promptText"));
		Click("promptCloseBtn");
		Click("backBtn");
		Assert.True(Shown("startBtn") && Shown("TaskPanel") && !Shown("fightBtn"));
	}

	[Fact]
	public void FightSpendsStaminaAndLoadsTheGame()
	{
		OpenMenu();
		// Draining stamina to zero disables start. Two points enable it again, and the fight
		// spends one, leaving 1.
		Save.ChangeActTime(-Save.ActTime);
		PlayerLoop.Frame();
		Assert.Equal("startBtn is disabled", Host.Click("startBtn"));
		Save.ChangeActTime(2);
		PlayerLoop.Frame();
		Click("startBtn");
		PlayerLoop.Frame();
		Click("fightBtn");
		Assert.Equal(1, Save.ActTime);
		// The fight goes through the loading scene, with the game scene queued as the one to load.
		Assert.Equal(Global.loading, PlayerLoop.SceneName);
		Assert.Equal(Global.game_scene, Loading.load_scene);
	}

	[Fact]
	public void StaminaCostsTwentyGoldAndShortGoldOpensTheShop()
	{
		// Exactly buyxdl_gold gold buys one point and leaves zero gold. The second try is short of
		// gold and opens the gold shop instead.
		OpenMenu(Global.buyxdl_gold, 0);
		int stamina = Save.ActTime;
		Click("addxdl_btn");
		PlayerLoop.Frame();
		Click("buyXdlBtn");
		Assert.Equal(stamina + 1, Save.ActTime);
		Assert.Equal(0, Save.Gold);
		Assert.False(Shown("buyXdlBtn"));
		Click("addxdl_btn");
		PlayerLoop.Frame();
		Click("buyXdlBtn");
		Assert.Equal(stamina + 1, Save.ActTime);
		Assert.True(Shown("buyGoldBtn0") && !Shown("buyXdlBtn"));
	}

	[Fact]
	public void MoneyIsBoughtWithGoldAndShortGoldPrompts()
	{
		OpenMenu(60, 0);
		Click("addtq_btn");
		PlayerLoop.Frame();
		// Pack 0 trades 50 gold for 2500 money (60 down to 10). Pack 1 is out of reach with 10
		// gold, so the money stays and the prompt appears.
		Click("buyMoneyBtn0");
		Assert.Equal(2500, Save.Money);
		Assert.Equal(10, Save.Gold);
		Assert.False(Shown("buyMoneyBtn0"));
		Click("addtq_btn");
		PlayerLoop.Frame();
		Click("buyMoneyBtn1");
		Assert.Equal(2500, Save.Money);
		Assert.Equal(GlobalString.misgoldlable, Text("promptText"));
	}

	[Fact]
	public void GoldShopAsksForPaymentAndTheCallbackCredits()
	{
		OpenMenu(0, 0);
		var calls = ActivityCalls();
		Click("addyb_btn");
		// The gold shop switches the screen to portrait, and closing it goes back to landscape
		// left.
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
		PlayerLoop.Frame();
		Assert.Equal("x60", Text("goldNum0"));
		Click("buyGoldBtn0");
		Click("buyGoldBtn5");
		// Buy buttons 0 and 5 only send doPay, with 6 and 648 as first arguments. Gold is credited
		// only when PayReturn reports the amount.
		Assert.Equal(new object[] { 6, 648 }, calls.Where(c => c.Key == "doPay").Select(c => c.Value[0]));
		Assert.Equal(0, Save.Gold);
		PopWindowMgr.instance.PayReturn("60");
		Assert.Equal(60, Save.Gold);
		Click("buyGoldCloseBtn");
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.False(Shown("buyGoldBtn0"));
	}

	[Fact]
	public void PromptWordingAndItsBuyButtonFollowTheShortCurrency()
	{
		OpenMenu();
		// misgold picks the prompt's wording and which shop its buy button opens. Clicking clears
		// it, so the next prompt speaks of money and opens the money shop.
		GameDataManager.misgold = true;
		PopWindowMgr.instance.ShowPromptUI();
		PlayerLoop.Frame();
		Assert.Equal(GlobalString.misbuygold, Text("promptBuyText"));
		Click("promptBuyBtn");
		Assert.False(GameDataManager.misgold);
		Assert.True(Shown("buyGoldBtn0") && !Shown("promptBuyBtn"));
		Click("buyGoldCloseBtn");
		PopWindowMgr.instance.ShowPromptUI();
		PlayerLoop.Frame();
		Assert.Equal(GlobalString.mismoneylable, Text("promptText"));
		Click("promptBuyBtn");
		Assert.True(Shown("buyMoneyBtn0"));
	}

	[Fact]
	public void PackageListsEveryItemWithItsCount()
	{
		// Adding the difference sets item 3's count to exactly 4.
		Save.AddItemCount(3, 4 - Save.GetItemCount(3));
		OpenMenu();
		Click("packageBtn");
		PlayerLoop.Frame();
		foreach (ItemTypeData item in ItemTypeData.ItemDatas().Values)
		{
			// Each package row is named after its item's type id.
			string box = "packageItem" + item.typeId;
			Assert.Equal(item.name, Text(box + "Name"));
			Assert.Equal(Save.GetItemCount(item.typeId).ToString(), Text(box + "Number"));
		}
		Assert.Equal("4", Text("packageItem3Number"));
		Click("packageCloseBtn");
		Assert.False(Shown("packageItem1"));
	}

	[Fact]
	public void FirstPlayIsGuided()
	{
		OpenMenu(0, 1000);
		// firstone false starts the guide after the daily reward is closed, and blessing 1 is
		// drained so it can be bought during the guide.
		Save.firstone = false;
		Save.getDayTimeMark = string.Empty;
		while (Save.UseBuffer(BufferType.BULLET_UP)) { }
		Heroes("1,0,0,", "1,1,1,", "1,1,1,");
		Open(Global.game_start);
		Click("rewardOkBtn");
		Assert.True(Shown("GuidanceWindowMask"));
		// The guided control is raised to depth 21, and its price label to 22, above the guide's
		// mask.
		Assert.Equal(21, Find<UISprite>("startBtn").depth);
		Click("startBtn");
		Assert.Equal(" 点击进入战场", Text("GuidanceWindow2Text"));
		Assert.Equal(21, Find<UISprite>("bufferBuyBtn1").depth);
		Assert.Equal(22, Find<UILabel>("bufferPrice1").depth);
		Click("bufferBuyBtn1");
		// After the guided purchase, tishiyu is 0 and only the first mask stays shown.
		Assert.Equal(0, GameDataManager.tishiyu);
		Assert.True(Shown("GuidanceWindowMask") && !Shown("GuidanceWindow2Mask"));

		Open(Global.hero_scene);
		Assert.Equal(" 点击进行强化", Text("GuidanceWindowText"));
		Assert.Equal(21, Find<UISprite>("uplevelBtn").depth);
		Click("uplevelBtn");
		// The first level-up ends the guide: firstone is set and the button drops back to depth
		// 10.
		Assert.True(Save.firstone);
		Assert.Equal(10, Find<UISprite>("uplevelBtn").depth);
	}

	[Fact]
	public void HeroScreenCyclesHeroesOwnedOrNot()
	{
		Player(0, 0);
		Heroes("1,0,0,", "1,1,1,", "1,1,1,");
		Open(Global.hero_scene);
		Assert.Equal(GlobalString.nameLabel + HeroTypeData.GetData(1).name, Text("attribName"));
		Assert.False(Shown("notBuyFlag"));
		Click("changeBtn");
		Assert.Equal(GlobalString.nameLabel + HeroTypeData.GetData(2).name, Text("attribName"));
		Assert.Equal(GlobalString.xpskillLabel + HeroTypeData.GetData(2).xpSkill, Text("attribXpSkill"));
		Assert.True(Shown("notBuyFlag") && Shown("buyHeroBtn") && !Shown("infoName"));
		Assert.Equal("800", Text("buyHeroPrice"));
		Click("changeBtn");
		// Three presses of changeBtn return to the first hero, so it cycles through three heroes.
		Click("changeBtn");
		Assert.Equal(GlobalString.nameLabel + HeroTypeData.GetData(1).name, Text("attribName"));
	}

	[Fact]
	public void HeroesAreBoughtWithMoneyOrGold()
	{
		Player(0, 500);
		Heroes("1,0,0,", "1,1,1,", "1,1,1,");
		Open(Global.hero_scene);
		Click("changeBtn");
		// 500 money is short of the 800 price, so the prompt opens. At 900 the purchase leaves
		// 100.
		Click("buyHeroBtn");
		Assert.False(Save.IsHeroActived(1));
		Assert.Equal(GlobalString.mismoneylable, Text("promptText"));
		Click("promptCloseBtn");
		Save.Money = 900;
		Click("buyHeroBtn");
		Assert.True(Save.IsHeroActived(1));
		Assert.Equal(100, Save.Money);
		Assert.False(Shown("notBuyFlag"));
		Click("changeBtn");
		// The third hero is priced in gold and costs 60.
		Assert.Equal("icon_system_gold", Find<UISprite>("buyHeroCurrency").spriteName);
		Save.Gold = 60;
		Click("buyHeroBtn");
		Assert.True(Save.IsHeroActived(2));
		Assert.Equal(0, Save.Gold);
	}

	[Fact]
	public void AnOwnedHeroIsChosenToFight()
	{
		Player(0, 0);
		Heroes("1,1,0,", "1,1,1,", "1,1,1,");
		Open(Global.hero_scene);
		// The current hero's activate button is disabled.
		Assert.Equal("activeBtn is disabled", Host.Click("activeBtn"));
		Click("changeBtn");
		Click("activeBtn");
		Assert.Equal(1, Save.CurHero);
		Assert.False(Find<UIButton>("activeBtn").isEnabled);
		// Puts hero 0 back as the current hero in the static Save.
		Save.SetCurHero(0);
	}

	[Fact]
	public void LevelUpWithMoneyOrGoldUpToTheGradesCap()
	{
		Player(100, 1000);
		Heroes("1,0,0,", "1,1,1,", "1,1,1,");
		Open(Global.hero_scene);
		Assert.Equal("icon_system_copper", Find<UISprite>("uplevelCurrency").spriteName);
		// Level 1 to 2 costs 100 money. After that the currency icon switches to gold, and level 2
		// to 3 costs 10 gold.
		Click("uplevelBtn");
		Assert.Equal(2u, Save.GetHeroLevel(0));
		Assert.Equal(900, Save.Money);
		Assert.Equal("icon_system_gold", Find<UISprite>("uplevelCurrency").spriteName);
		Assert.Equal(GlobalString.levelLabel + "2", Text("infoLevel"));
		Click("uplevelBtn");
		Assert.Equal(90, Save.Gold);
		Assert.Equal(3u, Save.GetHeroLevel(0));
		// Grade 1 caps the level at 3, so the level button gives way to the evolve button.
		Assert.False(Shown("uplevelBtn"));
		Assert.True(Shown("upgradeBtn"));
	}

	[Fact]
	public void EvolveSpendsTheMaterialsTheBoxesShow()
	{
		Player(0, 0);
		Heroes("1,0,0,", "3,1,1,", "1,1,1,");
		// Item 1 is set to zero and item 2 to three; the material boxes show needed/owned, as 1/0
		// and 1/3.
		Save.UseItem(1, Save.GetItemCount(1));
		Save.AddItemCount(2, 3 - Save.GetItemCount(2));
		Open(Global.hero_scene);
		Assert.Equal("1/0", Text("material1Number"));
		Assert.Equal("1/3", Text("material2Number"));
		Click("upgradeBtn");
		Assert.Equal(1u, Save.GetHeroGrade(0));
		Save.AddItemCount(1, 1);
		Save.UseItem(2, 3);
		// One of item 1 but no item 2 still fails, and the failed attempt leaves item 1 at 1.
		Click("upgradeBtn");
		Assert.Equal(1, Save.GetItemCount(1));
		Save.AddItemCount(1, 1);
		Save.AddItemCount(2, 1);
		// With both materials the grade rises to 2, the look changes, and the level button returns
		// because the cap has risen.
		Click("upgradeBtn");
		Assert.Equal(2u, Save.GetHeroGrade(0));
		Assert.Equal("look_hero1_2", Find<UISprite>("heroView").spriteName);
		Assert.True(Shown("uplevelBtn") && !Shown("material1"));
	}

	[Fact]
	public void BackFromTheHeroScreen()
	{
		Player(0, 0);
		Open(Global.hero_scene);
		Click("heroBackBtn");
		Assert.Equal(Global.game_start, PlayerLoop.SceneName);
	}

	/// <summary>A finished run of the current hero, as GameScene leaves it.</summary>
	static GameInfo FinishedRun(int score, int soul)
	{
		// StartGame and InitHero fill gameInfo for the current hero, and the result scene reads
		// score and soul from it.
		GameDataManager.StartGame();
		GameDataManager.InitHero();
		GameDataManager.gameInfo.score = score;
		GameDataManager.gameInfo.soul = soul;
		return GameDataManager.gameInfo;
	}

	[Fact]
	public void ResultCountsUpGradesAndSaves()
	{
		Player(0, 0);
		Heroes("1,0,0,", "2,1,1,", "1,1,1,");
		Save.HighScore = 1000;
		var calls = ActivityCalls();
		FinishedRun(99999, 41);
		Open(Global.game_result);
		// The score gets the level-2 addScore percentage, truncated to int. For example, 10 would
		// give 99999 × 1.1 cut down to a whole number.
		int score = (int)(99999 * (1.0f + (float)HeroLevelData.GetData(1, 2).addScore * 0.01f));
		Assert.Equal(score, Save.HighScore);
		// Soul 41 yields 20 money. The high score is saved as soon as the scene opens, but its
		// flag waits for the count-up.
		Assert.Equal(20, Save.Money);
		Assert.False(Shown("HighScoreFlag"));
		// The count-up is still running after 40 frames and has finished by 440.
		PlayerLoop.Frames(40);
		Assert.NotEqual(score.ToString(), Text("GetScoreLabel"));
		PlayerLoop.Frames(400);
		Assert.Equal(score.ToString(), Text("GetScoreLabel"));
		Assert.Equal("20", Text("GetMoneyLabel"));
		Assert.Equal("icon_account_c", Find<UISprite>("gradeFlag").spriteName);
		Assert.True(Shown("HighScoreFlag"));
		Assert.Equal(score.ToString(), Text("HighScoreLabel"));
		Assert.Single(calls, c => c.Key == "showPauseScreen");
		string file = System.IO.Path.Combine(Application.persistentDataPath, "lightHerosData.dat");
		Assert.Contains("<HighScore>" + score + "</HighScore>", System.IO.File.ReadAllText(file));
	}

	[Fact]
	public void ItemRewardByGradeGoesIntoThePackage()
	{
		Player(0, 0);
		FinishedRun(600000, 0);
		// The array is sized 5 so that ids 1 to 4 index it directly, leaving slot 0 unused.
		int[] before = new int[5];
		for (uint id = 1; id <= 4; id++) before[id] = Save.GetItemCount(id);
		Open(Global.game_result);
		PlayerLoop.Frames(400);
		// A score of 600000 earns grade S, which gives at least one of each item 1 to 4.
		Assert.Equal("icon_account_s", Find<UISprite>("gradeFlag").spriteName);
		Click("getItemBtn");
		Assert.False(Shown("getItemBtn"));
		for (uint id = 1; id <= 4; id++)
		{
			int got = Save.GetItemCount(id) - before[id];
			Assert.True(got >= 1, "item " + id);
			Assert.Equal(got.ToString(), Text("rewardItem" + id + "Number"));
		}
	}

	[Fact]
	public void ALowScoreGivesNoItem()
	{
		Player(0, 0);
		FinishedRun(100, 0);
		Open(Global.game_result);
		PlayerLoop.Frames(200);
		Assert.Equal("icon_account_d", Find<UISprite>("gradeFlag").spriteName);
		Assert.Equal(GlobalString.noItemAward, Text("itemLabel"));
		Assert.False(Shown("getItemBtn"));
	}

	[Fact]
	public void ResultGoesBackToTheMenuOrTheHeroScreen()
	{
		Player(0, 0);
		FinishedRun(0, 0);
		Open(Global.game_result);
		// The upgrade button goes straight to the hero scene, while back goes through loading to
		// the start scene.
		Click("resultUpgradeBtn");
		Assert.Equal(Global.hero_scene, PlayerLoop.SceneName);
		Open(Global.game_result);
		Click("resultBackBtn");
		Assert.Equal(Global.loading, PlayerLoop.SceneName);
		Assert.Equal(Global.game_start, Loading.load_scene);
	}
}
