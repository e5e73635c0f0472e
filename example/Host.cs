// The host's part of the engine: the player's input (tap, click, drag, keys) and a text picture of the screen.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>Points saves at a folder and loads the first scene.</summary>
	public static void Start(string dataPath)
	{
		Scenes.RegisterAll();
		Application.persistentDataPath = dataPath;
		PlayerLoop.Reset();
		PlayerLoop.LoadScene(Global.game_login);
	}

	static IEnumerable<GameObject> Active()
	{
		return PlayerLoop.SceneObjects.Where(g => g.activeInHierarchy);
	}

	/// <summary>FingerGestures sends OnTap to the scene's objects; then a frame.</summary>
	public static void Tap()
	{
		TapGesture gesture = new TapGesture();
		foreach (GameObject g in Active()) g.SendMessage("OnTap", gesture);
		PlayerLoop.Frame();
	}

	/// <summary>Sends OnDrag with that move in screen pixels; then a frame.</summary>
	public static void Drag(float dx, float dy)
	{
		DragGesture gesture = new DragGesture { DeltaMove = new Vector2(dx, dy) };
		foreach (GameObject g in Active()) g.SendMessage("OnDrag", gesture);
		PlayerLoop.Frame();
	}

	public static void Key(KeyCode key)
	{
		PlayerLoop.PressKey(key);
		PlayerLoop.Frame();
	}

	static bool Clickable(GameObject g)
	{
		return g.GetComponent<UIButton>() != null || g.GetComponent<UIEventListener>() != null;
	}

	static bool Disabled(GameObject g)
	{
		UIButton button = g.GetComponent<UIButton>();
		return button != null && !button.isEnabled;
	}

	/// <summary>NGUI's rule: the click reaches an active object whose button, if any, is enabled; then a frame.</summary>
	public static string Click(string name)
	{
		GameObject target = GameObject.Find(name);
		string result = null;
		if (target == null) result = "no active object " + name;
		else if (Disabled(target)) result = name + " is disabled";
		else target.SendMessage("OnClick");
		PlayerLoop.Frame();
		return result;
	}

	static int activityCallsShown;

	/// <summary>The screen as text: scene, labels, sprites, bars, clickable objects, audio, the activity's new calls, tagged objects.</summary>
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("scene: " + PlayerLoop.SceneName);
		List<string> clicks = new List<string>();
		foreach (GameObject g in Active())
		{
			foreach (UIWidget w in g.GetComponents<UIWidget>())
			{
				if (w is UILabel label && label.text != "") sb.AppendLine("  " + g.name + ": \"" + label.text + "\"");
				else if (w is UISprite sprite && sprite.spriteName != "") sb.AppendLine("  " + g.name + " [" + sprite.spriteName + "]");
				else if (w is UIProgressBar bar) sb.AppendLine("  " + g.name + " = " + bar.value.ToString("0.00", CultureInfo.InvariantCulture));
			}
			if (Clickable(g)) clicks.Add(Disabled(g) ? g.name + "(off)" : g.name);
		}
		sb.AppendLine("clickable: " + string.Join(" ", clicks));
		foreach (AudioSource audio in Active().SelectMany(g => g.GetComponents<AudioSource>()))
			if (audio.isPlaying || audio.oneShots.Count > 0)
				sb.AppendLine("  audio: " + (audio.isPlaying ? audio.clip.name : "-") + (audio.oneShots.Count > 0 ? ", last sound " + audio.oneShots.Last().name : ""));
		List<KeyValuePair<string, object[]>> calls = AndroidJavaClass.Activity.Calls;
		for (int i = activityCallsShown; i < calls.Count; i++)
			sb.AppendLine("  activity: " + calls[i].Key + "(" + string.Join(", ", calls[i].Value) + ")");
		activityCallsShown = calls.Count;
		GameObject[] heroes = GameObject.FindGameObjectsWithTag("Hero");
		sb.Append("Hero: " + heroes.Length);
		if (heroes.Length > 0) sb.Append(" at " + heroes[0].transform.position);
		sb.Append("  Enemy: " + GameObject.FindGameObjectsWithTag("Enemy").Length);
		sb.AppendLine("  EnemyBullet: " + GameObject.FindGameObjectsWithTag("EnemyBullet").Length);
		return sb.ToString();
	}
}
