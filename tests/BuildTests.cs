/*
 * Checks that the loaded config tables hold the expected entries, that table decimals parse the
 * same under a comma-decimal culture, and that progress written by GameDataManager.SaveData reads
 * back from the save file.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BuildTests : GameTest
{
	[Fact]
	public void EveryConfigTableIsLoaded()
	{
		// The values come from the tables that ConfigManager.InitAllData loads in the GameTest
		// constructor, so changing a table's contents means changing the expected values here.
		Assert.Equal(3, HeroTypeData.heroCount);
		Assert.Equal("Hero1_2", HeroTypeData.GetHeroInfo(1, 2).heroProfab);
		Assert.Equal(new[] { "1", "2" }, HeroTypeData.GetHeroInfo(1, 1).needItems);
		Assert.True(HeroLevelData.GetData(2, 3).life > 0);
		Assert.Equal("Boss1", EnemyTypeData.GetTypeData(2001).prefab);
		Assert.Equal(MovePath.MoveType.Bloop, MovePathsData.GetMovePath(2).movePaths[1].moveType);
		Assert.Equal(2, GeneratorsData.getWaveCount(1));
		Assert.Equal(2, GeneratorsData.BossGeneratorsList.Count);
		Assert.Equal(Global.soul, DropRulesData.GetData(1).dropItems[0].typeId);
		Assert.Equal(4, ItemRulesData.GetData(4).Count);
		Assert.Equal(10, BufferTypeData.GetData(BufferType.START_RUSH).gold);
		Assert.Equal(4, ItemTypeData.typeCount);
		Assert.Equal(200u, TaskTypeData.GetData(TaskType.TUSE_MONEY).idValue);
	}

	[Fact]
	public void TableDecimalsReadAlikeWhereTheLocaleWritesThemWithAComma()
	{
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// In de-DE the decimal separator is a comma, so reading "0.5" with the current culture
		// would not give 0.5; finally restores the culture for the tests that run after this one.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try
		{
			XMLNode node = new XMLParser().Parse("<roots><path movetype=\"1\" movespeed=\"0.5\" movedirx=\"-1\" movediry=\"0.25\" movetime=\"2\" bullet=\"0\" genposx=\"1.5\" genposy=\"-0.5\" movepathid=\"1\" enemyid=\"1001\" dropid=\"0\"/></roots>").GetNodeList("roots>0>path")[0];
			MovePath path = new MovePath();
			path.Init(node);
			GeneratorInfo spawn = new GeneratorInfo();
			spawn.Init(node);
			Assert.Equal(new[] { 0.5f, -1f, 0.25f, 2f }, new[] { path.moveSpeed, path.moveDirX, path.moveDirY, path.moveTime });
			// No attribute in the XML holds the z of -5, so GetGenPos supplies it.
			Assert.Equal(new Vector3(1.5f, -0.5f, -5), spawn.GetGenPos());
		}
		finally
		{
			System.Globalization.CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void SavedProgressReadsBackFromTheFile()
	{
		Save.Gold = 77;
		Save.Money = 1234;
		Save.AddItemCount(3, 2);
		Save.UpdateTaskValue(TaskType.TKILL_MONSTER, 4);
		Save.AddHeroLevel(0);
		// The level is read back instead of assumed, so the comparison holds whether or not
		// AddHeroLevel raised it.
		uint level = Save.GetHeroLevel(0);
		GameDataManager.SaveData();

		string file = Path.Combine(Application.persistentDataPath, "lightHerosData.dat");
		DataFileUtil util = new DataFileUtil();
		Assert.True(util.hasFile(file));
		SaveData read = (SaveData)util.DeserializeObject(util.LoadXML(file), typeof(SaveData));
		// FormatLoadData turns the saved comma-list strings into the values the getters read, as
		// Heroes in GameTest does after setting them.
		read.FormatLoadData();

		Assert.Equal(SystemInfo.deviceUniqueIdentifier, read.key);
		Assert.Equal(Save.Gold, read.Gold);
		Assert.Equal(Save.Money, read.Money);
		Assert.Equal(level, read.GetHeroLevel(0));
		Assert.Equal(Save.GetItemCount(3), read.GetItemCount(3));
		Assert.Equal(Save.getTasks()[TaskType.TKILL_MONSTER].count, read.getTasks()[TaskType.TKILL_MONSTER].count);
	}
}
