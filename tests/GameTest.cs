using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: the example's scenes, saves in a temporary folder, a fresh scene loop. The game's
/// static state (save data, tables) lives on between tests, so each test arranges what it reads.
/// </summary>
public abstract class GameTest
{
	protected static readonly string DataPath = Path.Combine(Path.GetTempPath(), "shooter-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Scenes.RegisterAll();
		Application.persistentDataPath = DataPath;
		PlayerLoop.Reset();
		ConfigManager.InitAllData();
		GameDataManager.Init();
		Time.timeScale = 1;
	}

	protected static SaveData Save { get { return GameDataManager.getSaveData(); } }

	protected static string Today { get { return DateTime.Now.Date.ToString("d"); } }

	/// <summary>A player past the first-play guidance who took today's reward, with this much gold and money.</summary>
	protected static void Player(int gold, int money)
	{
		Save.firstone = true;
		Save.getDayTimeMark = Today;
		Save.Gold = gold;
		Save.Money = money;
		GameDataManager.tishiyu = 0;
		GameDataManager.firstgame = false;
		GameDataManager.misgold = false;
	}

	/// <summary>Sets which heroes are owned, their levels and grades (comma lists, as the save holds them).</summary>
	protected static void Heroes(string owned, string levels, string grades, int current = 0)
	{
		Save.FormatSaveData();
		Save.roleStatesStr = owned;
		Save.roleLevelsStr = levels;
		Save.roleGradesStr = grades;
		Save.FormatLoadData();
		Save.SetCurHero(current);
	}

	/// <summary>The calls the game made on the Android activity stand-in, from now on.</summary>
	protected static System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object[]>> ActivityCalls()
	{
		AndroidJavaClass.Activity.Calls.Clear();
		return AndroidJavaClass.Activity.Calls;
	}

	/// <summary>Loads a scene as the host does and runs its first frame.</summary>
	protected static void Open(string scene)
	{
		PlayerLoop.LoadScene(scene);
		PlayerLoop.Frame();
	}

	protected static T Find<T>(string name) where T : class
	{
		GameObject g = GameObject.Find(name);
		Assert.True(g != null, name + " is not on screen");
		return g.GetComponent<T>();
	}

	protected static string Text(string name) { return Find<UILabel>(name).text; }

	protected static void Click(string name)
	{
		string refused = Host.Click(name);
		Assert.True(refused == null, refused);
	}

	protected static bool Shown(string name) { return GameObject.Find(name) != null; }
}
