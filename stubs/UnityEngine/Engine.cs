// Stand-in for Unity's engine services the scripts call: Time, Screen, Application, Resources, Input, Debug,
// Camera, 2D box colliders, renderer, audio, SystemInfo and the Android activity bridge.
// Not Unity: small working replacements driven by PlayerLoop.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static int frameCount;
		public static float fixedDeltaTime = 0.02f;
		/// <summary>Scaled time of one frame at the target frame rate.</summary>
		public static float deltaTime
		{
			get { return timeScale / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 40); }
		}
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public enum RuntimePlatform { IPhonePlayer, Android }

	public static class Application
	{
		public static int targetFrameRate = 40;
		/// <summary>The game is an Android game.</summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		/// <summary>Where saves go; the host or a test sets it.</summary>
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/') + "/Data"; } }

		/// <summary>Loads the scene at the end of this frame.</summary>
		public static void LoadLevel(string name) { PlayerLoop.RequestLoad(name); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { sceneName = name };
			PlayerLoop.pendingAsync = op;
			return op;
		}
	}

	public class AsyncOperation
	{
		internal string sceneName;
		public float progress;
		public bool isDone;
		public bool allowSceneActivation = true;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>A registered asset, else Resources/path.xml or .txt beside the program as a TextAsset, else null.</summary>
		public static Object Load(string path)
		{
			Object asset = PlayerLoop.FindAsset(path);
			if (asset != null) return asset;
			foreach (string ext in new[] { ".xml", ".txt" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			return null;
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return PlayerLoop.keysDown.Contains(key); }
	}

	public static class Debug
	{
		public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
	}

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class ExecuteInEditMode : Attribute { }

	/// <summary>An orthographic camera: orthographicSize is half the visible height in world units.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 2.4f;

		public static Camera main
		{
			get
			{
				foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = g.GetComponent<Camera>();
					if (c != null) return c;
				}
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float halfH = orthographicSize, halfW = orthographicSize * Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x + halfW) / (2 * halfW) * Screen.width, (p.y - c.y + halfH) / (2 * halfH) * Screen.height, p.z - c.z);
		}
	}

	public class Collider2D : Behaviour { }

	/// <summary>An axis-aligned box (rotation is not applied) scaled with its object.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 center;

		internal bool Overlaps(BoxCollider2D other)
		{
			Vector3 a = transform.TransformPoint(new Vector3(center.x, center.y, 0));
			Vector3 b = other.transform.TransformPoint(new Vector3(other.center.x, other.center.y, 0));
			Vector3 sa = transform.lossyScale, sb = other.transform.lossyScale;
			return Math.Abs(a.x - b.x) * 2 < Math.Abs(size.x * sa.x) + Math.Abs(other.size.x * sb.x)
				&& Math.Abs(a.y - b.y) * 2 < Math.Abs(size.y * sa.y) + Math.Abs(other.size.y * sb.y);
		}
	}

	public class Material
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return offsets.TryGetValue(propertyName, out v) ? v : new Vector2(0, 0);
		}
	}

	public class Renderer : Component
	{
		[NonSerialized] Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>Plays nothing; it keeps what it would play: the clip, whether it plays, and the one-shots.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		[NonSerialized] public bool isPlaying;
		[NonSerialized] public List<AudioClip> oneShots = new List<AudioClip>();

		public void Play() { isPlaying = clip != null; }
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
	}

	public static class SystemInfo
	{
		/// <summary>Stable on one machine: a hash of the machine's name and the user.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public class AndroidJavaObject
	{
		/// <summary>Every call made on the object, in order: the method name and its arguments.</summary>
		public readonly List<KeyValuePair<string, object[]>> Calls = new List<KeyValuePair<string, object[]>>();

		/// <summary>Recorded only: an ad request (showPauseScreen) shows nothing and a payment (doPay) pays nothing.</summary>
		public void Call(string methodName, params object[] args)
		{
			Calls.Add(new KeyValuePair<string, object[]>(methodName, args));
		}
	}

	/// <summary>The Java side of the Android game: UnityPlayer.currentActivity is the one activity stand-in.</summary>
	public class AndroidJavaClass : AndroidJavaObject
	{
		public static readonly AndroidJavaObject Activity = new AndroidJavaObject();
		readonly string className;

		public AndroidJavaClass(string className) { this.className = className; }

		public T GetStatic<T>(string fieldName) where T : class
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return Activity as T;
			throw new InvalidOperationException("No static field " + fieldName + " on " + className);
		}
	}
}
