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
