// The scenes and prefabs an editor would hold, built in code: just the objects the scripts find by name or
// hold in their public fields, with the values an editor would have set. Art is a blank placeholder (a sprite name).
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Makes RegisterAll do its work once, so a second Host.Start does not register builders and
	/// prefabs again.
	/// </summary>
	static bool registered;
	/// <summary>
	/// Holds window roots by name. BuildWindows fills it, and PopWindows reads it in every scene
	/// that has a PopWindowMgr. Assigning a name already present replaces the earlier window.
	/// </summary>
	static readonly Dictionary<string, GameObject> windows = new Dictionary<string, GameObject>();

	/// <summary>Registers every scene builder under Global's names, and the prefabs, once.</summary>
	public static void RegisterAll()
	{
		if (registered) return;
		registered = true;
		// The window and prefab builders are handed over before any scene. The GameStart,
		// HeroScene, GameResult and GameScene builders read the dictionaries these fill.
		PlayerLoop.Build(BuildWindows);
		PlayerLoop.Build(BuildGamePrefabs);
		// Each scene builder is keyed by the Global name that PlayerLoop.LoadScene receives, as
		// Host.Start does with Global.game_login.
		PlayerLoop.RegisterScene(Global.game_login, GameLogin);
		PlayerLoop.RegisterScene(Global.loading, Loading);
		PlayerLoop.RegisterScene(Global.game_start, GameStart);
		PlayerLoop.RegisterScene(Global.hero_scene, HeroScene);
		PlayerLoop.RegisterScene(Global.game_result, GameResult);
		PlayerLoop.RegisterScene(Global.game_scene, GameScene);
	}

	// ---- helpers ----

	static GameObject Go(string name, GameObject parent = null, bool active = true)
	{
		// Without a parent, the object is a scene root. Passing active false deactivates it, and
		// Host's input methods and Show skip objects that are not active in the hierarchy.
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		if (!active) g.SetActive(false);
		return g;
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		// The default empty text keeps the label out of Host.Show, which lists only labels that
		// have text.
		UILabel label = Go(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, GameObject parent, string spriteName = "")
	{
		// Likewise, an empty sprite name keeps the sprite out of Host.Show.
		UISprite sprite = Go(name, parent).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>A button: a sprite with a UIButton and a text label as its child.</summary>
	static GameObject Button(string name, GameObject parent, string text = "")
	{
		// The UIButton sits on the sprite object, which is what Host.Click finds by name and
		// Host.Show lists as clickable. The caption child, named with Label appended, is made only
		// when text is non-empty.
		GameObject g = Sprite(name, parent).gameObject;
		g.AddComponent<UIButton>();
		if (text != "") Label(name + "Label", g, text);
		return g;
	}

	static GameObject Camera2D()
	{
		GameObject cam = Go("Main Camera");
		cam.tag = "MainCamera";
		// z -10 is below every z the fight scene uses, from -6 for the clouds to 1 for the
		// background tiles.
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		return cam;
	}

	static PopWindowMgr PopWindows()
	{
		// Each call makes a new manager in the current scene but points its fields at the same
		// shared window objects. A name missing from windows throws KeyNotFoundException.
		PopWindowMgr mgr = Go("PopWindowMgr").AddComponent<PopWindowMgr>();
		mgr.buyXdlWindow = windows["BuyXdlWindow"];
		mgr.buyGoldWindow = windows["BuyGoldWindow"];
		mgr.buyMoneyWindow = windows["BuyMoneyWindow"];
		mgr.rewwindow = windows["RewardWindow"];
		mgr.setmusicwindow = windows["SetMusicWindow"];
		mgr.packagewindow = windows["PackageWindow"];
		mgr.promptwindow = windows["PromptWindow"];
		mgr.guidanceWindow = windows["GuidanceWindow"];
		mgr.guidanceWindow2 = windows["GuidanceWindow2"];
		mgr.qianhuatishiWindow = windows["QianghuaTipWindow"];
		return mgr;
	}

	/// <summary>
	/// This overload sits beside GameScene's collider Box and is told apart by its parameter types.
	/// The two labels and the icon take the box's name as a prefix, such as packageItem1Name, so
	/// every box's children have distinct names.
	/// </summary>
	static MaterialBox Box(string name, GameObject parent)
	{
		MaterialBox box = Go(name, parent).AddComponent<MaterialBox>();
		box.nameLabel = Label(name + "Name", box.gameObject);
		box.numberLabel = Label(name + "Number", box.gameObject);
		box.icon = Sprite(name + "Icon", box.gameObject);
		return box;
	}

	/// <summary>The hero's labels that the menu scripts find by name.</summary>
	static void HeroLabels(GameObject parent, bool withFight)
	{
		// withFight adds the fight value label, which GameStart asks for and GameResult does not.
		Label("NameLabel", parent);
		Label("LevelLabel", parent);
		if (withFight) Label("FightValueLabel", parent);
		Label("LifeLabel", parent);
		Label("ScoreAddLabel", parent);
		Label("AttackLabel", parent);
		Label("MoneyAddLabel", parent);
	}

	// ---- window prefabs (assets shared by every scene's PopWindowMgr) ----

	static GameObject Window(string name)
	{
		// Window roots have no parent, so MakeAsset receives top-level objects.
		GameObject g = Go(name);
		windows[name] = g;
		return g;
	}

	static void BuildWindows()
	{
		GameObject xdl = Window("BuyXdlWindow");
		// The tip is built from Global.buyxdl_gold when this runs and shows the value it had then.
		Label("buyXdlTip", xdl, "花费" + Global.buyxdl_gold + "元宝购买一个蟠桃");
		xdl.AddComponent<BuyXdlWindow>().BuyXdlbutton = Button("buyXdlBtn", xdl, "购买");
		xdl.AddComponent<PopWindow>().closeBtn = Button("buyXdlCloseBtn", xdl);

		GameObject gold = Window("BuyGoldWindow");
		// The number of gold items follows the length of GlobalString.buygoldlables, and
		// GolditemIndex gives each item its position i.
		for (int i = 0; i < GlobalString.buygoldlables.Length; i++)
		{
			BuyGold item = Go("goldItem" + i, gold).AddComponent<BuyGold>();
			item.GolditemIndex = i;
			item.buygoldmunLabel = Label("goldNum" + i, item.gameObject);
			item.buygoldLable = Label("goldPrice" + i, item.gameObject);
			item.buygolditembutton = Button("buyGoldBtn" + i, item.gameObject);
			item.buyGoldWindow = gold;
		}
		gold.AddComponent<PopWindow>().closeBtn = Button("buyGoldCloseBtn", gold);

		GameObject money = Window("BuyMoneyWindow");
		// Likewise, the money items follow the length of GlobalString.buymoneynumlables, with
		// itemIndex set to each item's position.
		for (int i = 0; i < GlobalString.buymoneynumlables.Length; i++)
		{
			BuyMoney item = Go("moneyItem" + i, money).AddComponent<BuyMoney>();
			item.itemIndex = i;
			item.buymoneymunLabel = Label("moneyNum" + i, item.gameObject);
			item.buymoneygoldmunLabel = Label("moneyGold" + i, item.gameObject);
			item.buymoneyitembutton = Button("buyMoneyBtn" + i, item.gameObject);
			item.buyMoneyWindow = money;
		}
		money.AddComponent<PopWindow>().closeBtn = Button("buyMoneyCloseBtn", money);

		GameObject reward = Window("RewardWindow");
		for (int i = 0; i < GlobalString.dayrewardLabels.Length; i++)
		{
			// Object names count days from 1 while dayIndex counts from 0, so day1 holds dayIndex
			// 0.
			DayRewardItem day = Go("day" + (i + 1), reward).AddComponent<DayRewardItem>();
			day.dayIndex = i;
			day.dayLabel = Label("dayLabel" + (i + 1), day.gameObject);
			day.rewardValueLabel = Label("dayValue" + (i + 1), day.gameObject);
			day.rewardtype = Sprite("dayType" + (i + 1), day.gameObject);
			// The taken flag has its sprite name set, so Host.Show lists it whenever it is active.
			day.getFlag = Sprite("dayTaken" + (i + 1), day.gameObject, "flag_taken").gameObject;
		}
		reward.AddComponent<RewardWindow>().closeBtnok = Button("rewardOkBtn", reward, "领取");

		GameObject set = Window("SetMusicWindow");
		SetMusic setMusic = set.AddComponent<SetMusic>();
		setMusic.musicbtn = Button("musicBtn", set);
		// These buttons get no caption child. The UILabel is added to the button object itself,
		// and Host.Show prints it under the button's own name.
		setMusic.musicbtn.AddComponent<UILabel>().text = "音乐";
		setMusic.soundbtn = Button("soundBtn", set);
		setMusic.soundbtn.AddComponent<UILabel>().text = "音效";
		set.AddComponent<PopWindow>().closeBtn = Button("setCloseBtn", set);

		GameObject package = Window("PackageWindow");
		PackageWindow pack = package.AddComponent<PackageWindow>();
		pack.closeBtn = Button("packageCloseBtn", package);
		// Four material boxes, packageItem1 to packageItem4, are added to mboxs in that order.
		for (int i = 0; i < 4; i++) pack.mboxs.Add(Box("packageItem" + (i + 1), package));

		GameObject prompt = Window("PromptWindow");
		Prompt p = prompt.AddComponent<Prompt>();
		p.ProptLabel = Label("promptText", prompt);
		p.Buybutton = Button("promptBuyBtn", prompt);
		// The buy text is a child of the buy button.
		p.ProptBuyLabel = Label("promptBuyText", p.Buybutton);
		p.closeBtn = Button("promptCloseBtn", prompt);

		// The three guidance windows share one layout: a mask sprite and a text label, both named
		// after the window.
		foreach (string name in new[] { "GuidanceWindow", "GuidanceWindow2", "QianghuaTipWindow" })
		{
			GameObject guide = Window(name);
			Sprite(name + "Mask", guide, "guide_mask");
			guide.AddComponent<xinshoutishi>().tishilable = Label(name + "Text", guide, " 跟随指引");
		}
		// Every window is made an asset only after all of them are built.
		foreach (GameObject w in windows.Values) PlayerLoop.MakeAsset(w);
	}

	// ---- scenes ----

	static void GameLogin()
	{
		Camera2D();
		// A null parent leaves these objects as scene roots.
		Sprite("LoginBackground", null, "bg_login");
		Label("TapLabel", null, "点击屏幕开始");
		Go("GameLoginUI").AddComponent<GameLoginUI>();
	}

	static void Loading()
	{
		Camera2D();
		Go("Slider").AddComponent<UISlider>();
		// The tip label starts empty, so Host.Show skips it until it gets text.
		Label("TipLabel", null);
		Go("Loading").AddComponent<Loading>();
	}

	static void UserBar()
	{
		GameObject bar = Go("UserInfoBar");
		Label("time_text", bar);
		Label("tq_text", bar);
		Label("yb_text", bar);
		Button("addxdl_btn", bar);
		Button("addtq_btn", bar);
		Button("addyb_btn", bar);
		// Five peach icons, xdl_1 to xdl_5.
		for (int i = 1; i <= 5; i++) Sprite("xdl_" + i, bar, "icon_peach");
		bar.AddComponent<UserInfoBar>();
	}

	static void GameStart()
	{
		Camera2D();
		GameObject root = Go("GameStartUI");
		GameStartUI ui = root.AddComponent<GameStartUI>();
		// The user bar is its own root, not a child of GameStartUI.
		UserBar();
		HeroLabels(root, true);
		ui.heroView = Sprite("heroView", root).gameObject;

		ui.mainButtons = Go("MainButtons", root);
		ui.heroBtn = Button("heroBtn", ui.mainButtons, "角色");
		ui.packageBtn = Button("packageBtn", ui.mainButtons, "背包");
		ui.setBtn = Button("setBtn", ui.mainButtons, "设置");

		ui.taskTargetPanel = Go("TaskTargetPanel", root);
		ui.taskBtn = Button("taskBtn", ui.taskTargetPanel, "每日任务");
		ui.targetBtn = Button("targetBtn", ui.taskTargetPanel, "目标");

		// The target panel sits inside the task-and-target panel, alongside TaskPanel.
		TargetPanel target = Go("TargetPanel", ui.taskTargetPanel).AddComponent<TargetPanel>();
		ui.targetPanel = target.gameObject;
		target.targetProgress = Go("targetProgress", ui.targetPanel).AddComponent<UIProgressBar>();
		target.stateLabel = Label("targetState", ui.targetPanel);
		target.awardLabel = Label("targetAward", ui.targetPanel);
		target.getBtn = Button("targetGetBtn", ui.targetPanel, "领取");
		target.moneyIcon = Sprite("targetMoneyIcon", ui.targetPanel, "icon_system_copper").gameObject;
		target.goldIcon = Sprite("targetGoldIcon", ui.targetPanel, "icon_system_gold").gameObject;

		TaskPanel tasks = Go("TaskPanel", ui.taskTargetPanel).AddComponent<TaskPanel>();
		ui.taskPanel = tasks.gameObject;
		// Four task items are added to taskItems in order, task1 to task4, and each keeps a
		// reference to the one target panel.
		for (int i = 1; i <= 4; i++)
		{
			TaskItem item = Go("task" + i, ui.taskPanel).AddComponent<TaskItem>();
			item.nameLabel = Label("taskName" + i, item.gameObject);
			item.tipLabel = Label("taskTip" + i, item.gameObject);
			item.awardValue = Label("taskAward" + i, item.gameObject);
			item.valueLabel = Label("taskValue" + i, item.gameObject);
			item.stateLabel = Label("taskState" + i, item.gameObject);
			item.getBtn = Button("taskGetBtn" + i, item.gameObject, "领取");
			item.moneyIcon = Sprite("taskMoneyIcon" + i, item.gameObject, "icon_system_copper").gameObject;
			item.goldIcon = Sprite("taskGoldIcon" + i, item.gameObject, "icon_system_gold").gameObject;
			item.targetPanel = target;
			tasks.taskItems.Add(item);
		}

		ui.startBtn = Button("startBtn", root, "开始");
		ui.fightBtn = Button("fightBtn", root, "出战");
		ui.backBtn = Button("backBtn", root, "返回");

		ui.buyBufferPanel = Go("BuyBufferPanel", root);
		// bufferId runs from 1 to 5, matching the numbers in the object names.
		for (int i = 1; i <= 5; i++)
		{
			BufferItem item = Go("buffer" + i, ui.buyBufferPanel).AddComponent<BufferItem>();
			item.bufferId = i;
			item.nameLabel = Label("bufferName" + i, item.gameObject);
			item.tipLabel = Label("bufferTip" + i, item.gameObject);
			item.bufferIcon = Sprite("bufferIcon" + i, item.gameObject);
			item.buyBtn = Button("bufferBuyBtn" + i, item.gameObject);
			// The price label and both currency icons are children of the buy button.
			item.spendValue = Label("bufferPrice" + i, item.buyBtn);
			item.moneyIcon = Sprite("bufferMoneyIcon" + i, item.buyBtn, "icon_system_copper").gameObject;
			item.goldIcon = Sprite("bufferGoldIcon" + i, item.buyBtn, "icon_system_gold").gameObject;
			if (i == 1)
			{
				// 引导时高亮的购买按钮
				ui.buy = item.buyBtn;
				ui.buylable = item.spendValue.gameObject;
				ui.buyicon = item.moneyIcon;
			}
		}
		PopWindows();
		// SdkAdPay is created last, after the pop-up manager.
		Go("SdkAdPay").AddComponent<SdkAdPay>();
	}

	/// <summary>
	/// HeroScene uses this for both attribute panels. The prefix, attrib or info, keeps their label
	/// names distinct, as in attribLife and infoLife.
	/// </summary>
	static HeroAttribPanel AttribPanel(string name, GameObject parent)
	{
		HeroAttribPanel panel = Go(name, parent).AddComponent<HeroAttribPanel>();
		panel.heroName = Label(name + "Name", panel.gameObject);
		panel.heroLevel = Label(name + "Level", panel.gameObject);
		panel.heroLife = Label(name + "Life", panel.gameObject);
		panel.heroAddScore = Label(name + "ScoreAdd", panel.gameObject);
		panel.heroDamage = Label(name + "Attack", panel.gameObject);
		panel.heroAddMoney = Label(name + "MoneyAdd", panel.gameObject);
		panel.heroXpSkill = Label(name + "XpSkill", panel.gameObject);
		return panel;
	}

	static void HeroScene()
	{
		Camera2D();
		GameObject root = Go("HeroInfoUI");
		HeroInfoUI ui = root.AddComponent<HeroInfoUI>();
		ui.heroView = Sprite("heroView", root).gameObject;
		ui.backBtn = Button("heroBackBtn", root, "返回");
		ui.changeBtn = Button("changeBtn", root, "切换");
		// The button's caption comes from GlobalString.activeLabel.
		ui.activeBtn = Button("activeBtn", root, GlobalString.activeLabel);
		ui.notBuyFlag = Sprite("notBuyFlag", root, "flag_not_owned").gameObject;
		ui.heroAttribPanel = AttribPanel("attrib", root).gameObject;

		ui.buyHeroPanel = Go("BuyHeroPanel", root);
		ui.buyBtn = Button("buyHeroBtn", ui.buyHeroPanel, GlobalString.buyLabel);
		ui.NumLabel = Label("buyHeroPrice", ui.buyHeroPanel);
		ui.Buytype = Sprite("buyHeroCurrency", ui.buyHeroPanel);

		ui.infoPanel = AttribPanel("info", root).gameObject;

		ui.upgradePanel = Go("UpgradePanel", root);
		ui.uplevelBtn = Button("uplevelBtn", ui.upgradePanel);
		ui.uplevlable = Label("uplevelText", ui.uplevelBtn, GlobalString.uplevelLabel);
		ui.uplevBtnLabel = Label("uplevelPrice", ui.uplevelBtn);
		ui.uplevBtnIcon = Sprite("uplevelCurrency", ui.uplevelBtn);
		ui.upgradeBtn = Button("upgradeBtn", ui.upgradePanel, GlobalString.upgradeLabel);
		ui.upgradeBtnLabel = Label("upgradePrice", ui.upgradeBtn);
		ui.upgradeStateLabel = Label("upgradeState", ui.upgradePanel);
		// Two material boxes, material1 and material2.
		for (int i = 1; i <= 2; i++) ui.materials.Add(Box("material" + i, ui.upgradePanel));
		PopWindows();
	}

	static void GameResult()
	{
		Camera2D();
		GameObject root = Go("GameResultUI");
		GameResultUI ui = root.AddComponent<GameResultUI>();
		ui.heroView = Sprite("heroView", root).gameObject;
		HeroLabels(root, false);
		// The score and money labels start at 0. The high score label starts empty, so Host.Show
		// skips it until it gets text.
		Label("GetScoreLabel", root, "0");
		Label("GetMoneyLabel", root, "0");
		Label("HighScoreLabel", root);
		Sprite("HighScoreFlag", root, "flag_high_score");
		ui.gradeFlag = Sprite("gradeFlag", root);
		ui.backBtn = Button("resultBackBtn", root, "返回");
		ui.upgradeBtn = Button("resultUpgradeBtn", root);
		ui.upgradelabel = Label("resultUpgradeText", ui.upgradeBtn, "强化");
		ui.shareBtn = Button("shareBtn", root, "分享");
		ui.getItemBtn = Button("getItemBtn", root, "打开宝箱");
		ui.boxSprite = Sprite("boxSprite", root, "icon_box");
		ui.itemLabel = Label("itemLabel", root);
		// Four reward boxes, rewardItem1 to rewardItem4.
		for (int i = 1; i <= 4; i++) ui.materialBoxs.Add(Box("rewardItem" + i, root));
		PopWindows();
	}
}
