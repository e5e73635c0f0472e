/*
 * Tests for the sound settings, save persistence across restarts and day changes, and the payment
 * bridge. One test restarts the game for real: it runs the Host assembly as a child dotnet process
 * over a shared data folder, so the file one run writes is what the next run loads.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveAndSettingsTests : GameTest
{
	[Fact]
	public void SettingsTurnMusicAndSoundsOffAndOn()
	{
		Player(0, 0);
		Open(Global.game_start);
		Click("setBtn");
		PlayerLoop.Frame();
		Click("musicBtn");
		Click("soundBtn");
		Assert.Equal("音乐：关", Find<UILabel>("musicBtn").text);
		Assert.Equal("icon_sound_off", Find<UISprite>("soundBtn").spriteName);
		Open(Global.game_scene);
		// After 140 frames in the game scene, the first AudioSource has not started and the second
		// has played no one-shots.
		PlayerLoop.Frames(140);
		AudioSource[] audio = GameObject.Find("SoundsManager").GetComponents<AudioSource>();
		Assert.False(audio[0].isPlaying);
		Assert.Empty(audio[1].oneShots);

		Open(Global.game_start);
		Click("setBtn");
		PlayerLoop.Frame();
		Click("musicBtn");
		Click("soundBtn");
		Assert.Equal("音效：开", Find<UILabel>("soundBtn").text);
		Open(Global.game_scene);
		PlayerLoop.Frames(140);
		audio = GameObject.Find("SoundsManager").GetComponents<AudioSource>();
		Assert.True(audio[0].isPlaying);
		Assert.NotEmpty(audio[1].oneShots);
	}

	static string RunExample(string dataPath, string commands)
	{
		// The assembly path is quoted so that a path containing spaces stays one argument.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Host).Assembly.Location + "\"")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		// GAME_DATA_PATH points the child process at the test's own folder.
		start.Environment["GAME_DATA_PATH"] = dataPath;
		using (Process p = Process.Start(start))
		{
			p.StandardInput.Write(commands);
			// Closing stdin ends the command script for the child.
			p.StandardInput.Close();
			// Output is read to the end before waiting, so a full stdout pipe cannot block the
			// child.
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}

	[Fact]
	public void ProgressSurvivesARestartOnTheSameDevice()
	{
		string data = Path.Combine(DataPath, "restart");
		string first = RunExample(data, "tap\nframes 60\nclick rewardOkBtn\nclick startBtn\nframes 1\nclick bufferBuyBtn1\nshow\nquit\n");
		Assert.Contains("bufferBuyBtn1(off)", first);
		string second = RunExample(data, "tap\nframes 60\nshow\nclick startBtn\nframes 1\nshow\nquit\n");
		// The second run shows the 300 money left after the first run's blessing purchase, no
		// reward pop-up, and blessing 1 still off.
		Assert.Contains("tq_text: \"300\"", second);
		Assert.Contains("time_text: \"+2\"", second);
		Assert.DoesNotContain("rewardOkBtn", second);
		Assert.Contains("bufferBuyBtn1(off)", second);

		string file = Path.Combine(data, "lightHerosData.dat");
		// Once the file's device identifier is replaced, the third run shows 500 money and the
		// reward pop-up, so the saved progress is not applied.
		File.WriteAllText(file, File.ReadAllText(file).Replace(SystemInfo.deviceUniqueIdentifier, "another-device"));
		string third = RunExample(data, "tap\nframes 60\nshow\nquit\n");
		Assert.Contains("tq_text: \"500\"", third);
		Assert.Contains("rewardOkBtn", third);
	}

	[Fact]
	public void DailyTasksStartAgainOnANewDay()
	{
		Save.getTasks()[TaskType.TKILL_MONSTER].count = 3;
		Save.FormatSaveData();
		// FormatSaveData stores the count of 3 in tasksStr. Zeroing the live count shows that
		// FormatLoadData with today's mark reads it back.
		Save.getTasks()[TaskType.TKILL_MONSTER].count = 0;
		Save.LastLoginMark = Today;
		Save.FormatLoadData();
		Assert.Equal(3, Save.getTasks()[TaskType.TKILL_MONSTER].count);
		SaveData yesterday = new SaveData();
		yesterday.tasksStr = Save.tasksStr;
		// A login mark from yesterday, in the current culture's short date format, makes loading
		// start every task count at 0.
		yesterday.LastLoginMark = DateTime.Now.Date.AddDays(-1).ToString("d");
		yesterday.FormatLoadData();
		Assert.Equal(0, yesterday.getTasks()[TaskType.TKILL_MONSTER].count);
	}

	[Fact]
	public void SdkAdPayAsksTheActivityAndTheCallbackCreditsTenGoldAUnit()
	{
		Player(0, 0);
		Open(Global.game_start);
		var calls = ActivityCalls();
		SdkAdPay.Instance.showPopAd();
		SdkAdPay.Instance.payForProduct(6);
		Assert.Equal(new[] { "showPauseScreen", "doPay" }, calls.Select(c => c.Key));
		Assert.Equal(6, calls[1].Value[0]);
		Assert.Equal(0, Save.Gold);
		// A callback of "1" credits nothing, while "0" credits 60 gold for product 6.
		SdkAdPay.Instance.payCallback("1");
		Assert.Equal(0, Save.Gold);
		SdkAdPay.Instance.payCallback("0");
		Assert.Equal(60, Save.Gold);
	}
}
