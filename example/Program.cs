// The console host: loads GameLogin and runs the player's typed commands, one a line (see README).
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// When set and non-empty, GAME_DATA_PATH overrides the default save folder under local
		// application data.
		string dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
		if (string.IsNullOrEmpty(dataPath))
			dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "shooter-save");
		Host.Start(dataPath);
		Console.WriteLine("scene " + PlayerLoop.SceneName + "; saves in " + dataPath + "; commands: frames N, tap, click NAME, drag DX DY, key escape, show, quit");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// RemoveEmptyEntries lets any run of spaces separate words. A blank line gives no
			// words and is skipped without an echo.
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			string reply = null;
			switch (words[0])
			{
				case "quit": return 0;
				// The count defaults to 1. A word that is not an integer makes int.Parse throw,
				// and nothing here catches it.
				case "frames": PlayerLoop.Frames(words.Length > 1 ? int.Parse(words[1]) : 1); break;
				case "tap": Host.Tap(); break;
				case "click": reply = words.Length > 1 ? Host.Click(words[1]) : "usage: click NAME"; break;
				case "drag":
					if (words.Length < 3) { reply = "usage: drag DX DY"; break; }
					// Invariant culture makes 0.5 parse the same way under any system locale.
					Host.Drag(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
					break;
				case "key":
					if (words.Length > 1 && words[1] == "escape") Host.Key(KeyCode.Escape);
					else reply = "usage: key escape";
					break;
				case "show": Console.Write(Host.Show()); break;
				default: reply = "unknown command: " + words[0]; break;
			}
			// Only usage messages, unknown commands and Click's failure text are printed; a
			// successful Click returns null.
			if (reply != null) Console.WriteLine(reply);
		}
		// End of input exits with 0, just as quit does.
		return 0;
	}
}
