using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: `dotnet run --project play [-- PREFS_FILE]`, then one command a line on standard input.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = args.Length > 0 ? args[0] : "prefs.txt";
		bool interactive = !Console.IsInputRedirected;
		Host host = new Host(prefs, Environment.GetEnvironmentVariable("PLAY_LOG") is string l && l != "" && l != "0");
		Console.WriteLine("Tower defence (console). Type `help` for the commands.");
		Write(host.StartText);
		while (!host.Quit)
		{
			if (interactive)
			{
				Console.Write("> ");
			}
			string line = Console.ReadLine();
			if (line == null)
			{
				break;
			}
			if (!interactive && line.Trim() != "")
			{
				Console.WriteLine("> " + line.Trim());
			}
			Write(host.Run(line));
		}
		host.Save();
		return 0;
	}

	static void Write(string text)
	{
		if (!string.IsNullOrEmpty(text))
		{
			Console.WriteLine(text);
		}
	}
}

/// <summary>
/// Registers the three scenes in build order and starts the game as a phone would.
/// </summary>
public static class Game
{
	public const string Menu = "Menu";
	public const string SceneLoading = "SceneLoading";
	public const string GamePlay = "GamePlay";

	/// <summary>Registers Menu (0), SceneLoading (1) and GamePlay (2) with their builders.</summary>
	public static void Setup()
	{
		EngineHost.RegisterScene(Menu, MenuScene.BuildScene);
		EngineHost.RegisterScene(SceneLoading, LoadingScene.BuildScene);
		EngineHost.RegisterScene(GamePlay, GamePlayScene.BuildScene);
	}

	/// <summary>
	/// A fresh start of the app: engine reset, the game's static fields back to their first values,
	/// PlayerPrefs from prefsFile (when given and present), scenes registered, the Menu loaded.
	/// </summary>
	public static void Start(string prefsFile)
	{
		EngineHost.Reset();
		ResetStatics();
		if (!string.IsNullOrEmpty(prefsFile) && File.Exists(prefsFile))
		{
			PlayerPrefs.LoadFile(prefsFile);
		}
		Setup();
		EngineHost.LoadScene(Menu);
	}

	static readonly List<(FieldInfo field, object value)> snapshot = TakeSnapshot();

	/// <summary>
	/// The first values of every static field of the game's own assembly (src/ and stubs/), taken the
	/// first time Game is used (before any scene runs).
	/// </summary>
	static List<(FieldInfo, object)> TakeSnapshot()
	{
		List<(FieldInfo, object)> list = new List<(FieldInfo, object)>();
		foreach (Type t in typeof(GameController).Assembly.GetTypes())
		{
			if (t.ContainsGenericParameters)
			{
				continue;
			}
			FieldInfo[] fields = t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (!fields.Any(f => !f.IsLiteral))
			{
				continue;
			}
			try
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			}
			catch
			{
				continue;
			}
			foreach (FieldInfo f in fields)
			{
				if (!f.IsLiteral && !f.IsInitOnly)
				{
					list.Add((f, Copy(f.GetValue(null))));
				}
				else if (f.IsInitOnly && !f.FieldType.IsArray && f.GetValue(null) is System.Collections.IList || f.IsInitOnly && f.GetValue(null) is System.Collections.IDictionary)
				{
					// A readonly collection keeps its object: its first contents are put back.
					list.Add((f, Copy(f.GetValue(null))));
				}
			}
		}
		return list;
	}

	/// <summary>A fresh copy of a collection (so a restored list starts as it first was); other values as they are.</summary>
	static object Copy(object value)
	{
		if (value == null)
		{
			return null;
		}
		Type t = value.GetType();
		if (t.IsArray)
		{
			return ((Array)value).Clone();
		}
		if (t.IsGenericType && value is System.Collections.IEnumerable)
		{
			Type d = t.GetGenericTypeDefinition();
			if (d == typeof(List<>) || d == typeof(HashSet<>) || d == typeof(Dictionary<,>) || d == typeof(Queue<>) || d == typeof(Stack<>))
			{
				try
				{
					return Activator.CreateInstance(t, value);
				}
				catch
				{
				}
			}
		}
		return value;
	}

	/// <summary>
	/// Puts every static field of the game's own assembly back to its first value, as a new process
	/// would have it (the scripts keep state in statics between scenes: singletons, flags).
	/// </summary>
	public static void ResetStatics()
	{
		foreach ((FieldInfo f, object v) in snapshot)
		{
			try
			{
				if (!f.IsInitOnly)
				{
					f.SetValue(null, Copy(v));
				}
				else if (f.GetValue(null) is System.Collections.IDictionary d && v is System.Collections.IDictionary first)
				{
					d.Clear();
					foreach (System.Collections.DictionaryEntry e in first)
					{
						d[e.Key] = e.Value;
					}
				}
				else if (f.GetValue(null) is System.Collections.IList l && v is System.Collections.IList firstList)
				{
					l.Clear();
					foreach (object o in firstList)
					{
						l.Add(o);
					}
				}
			}
			catch
			{
			}
		}
	}
}

/// <summary>
/// The console host: takes one command, feeds the engine's input, runs frames and returns what a
/// player would notice (scene loaded, texts that appeared, changed or went, URLs, ads, shares, quit).
/// </summary>
public class Host
{
	/// <summary>Frames run after a click, tap, drag or key (after the release frame).</summary>
	public const int FramesAfterInput = 20;
	public const int DragFrames = 10;

	readonly string prefsFile;
	int reportsSeen;
	string sceneName;
	Camera sceneCamera;
	Dictionary<Component, (string name, string text)> texts = new Dictionary<Component, (string, string)>(ReferenceEqualityComparer.Instance);
	readonly List<string> events = new List<string>();
	Vector3 pointer = Vector3.zero;
	bool sceneLoaded;

	/// <summary>True once `quit` was given or the game called Application.Quit.</summary>
	public bool Quit { get; private set; }

	/// <summary>What the start printed (the Menu and its texts).</summary>
	public string StartText { get; private set; }

	/// <summary>Starts the game fresh (Game.Start) with PlayerPrefs from prefsFile (null: none kept).</summary>
	public Host(string prefsFile = null, bool log = false)
	{
		this.prefsFile = prefsFile;
		if (log)
		{
			EngineHost.Log = s => Console.Error.WriteLine(s);
		}
		else
		{
			EngineHost.Log = null;
		}
		Game.Start(prefsFile);
		reportsSeen = 0;
		Input.SetPointer(pointer);
		Input.SetButton(false);
		texts.Clear();
		sceneName = SceneManager.GetActiveScene().name;
		sceneCamera = Camera.main;
		StringBuilder sb = new StringBuilder();
		RunFrames(10, sb);
		sb.Append(Show());
		StartText = sb.ToString().TrimEnd('\n');
		Save();
	}

	public static string Help =
		"commands:\n" +
		"  show                 the scene's name and every text on screen (object: text)\n" +
		"  click NAME           press and release on the object NAME (e.g. click ButtonPlay, click 1, click Yes)\n" +
		"  drag NAME X Y        press on NAME, move to world point X Y, release while moving (X Y: a point\n" +
		"                       of NAME's camera, or else of the highest camera that sees it, e.g. the map's)\n" +
		"  tap X Y              press and release at world point X Y of the main camera\n" +
		"  pinch X Y FROM TO    two fingers around world point X Y of the main camera, FROM apart, move\n" +
		"                       to TO apart (world units), lift (the map zooms in when TO > FROM)\n" +
		"  friend ID NAME MAP   the friends service answers with this friend, whose highest map is MAP\n" +
		"  key KEY              hold a key for one frame (e.g. key Escape)\n" +
		"  wait SECONDS         let the game run\n" +
		"  app pause|resume     send the app to the background (it stands still) / bring it back\n" +
		"  online on|off        switch the phone's internet\n" +
		"  help                 this text\n" +
		"  quit                 save and leave\n" +
		"after each command: '+ name: text' appeared, '~ name: old -> new' changed, '- name: text' went,\n" +
		"'scene: NAME' a scene was loaded, '* ...' what the phone did (URL opened, ad, share, quit).";

	/// <summary>Runs one command line and returns what it printed.</summary>
	public string Run(string command)
	{
		if (Quit)
		{
			return "error: the game has quit";
		}
		string[] parts = (command ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0)
		{
			return "";
		}
		StringBuilder sb = new StringBuilder();
		sceneLoaded = false;
		string verb = parts[0].ToLowerInvariant();
		try
		{
			switch (verb)
			{
				case "help":
				case "?":
					return Help;
				case "show":
					return Show().TrimEnd('\n');
				case "quit":
				case "exit":
					Quit = true;
					Save();
					return "bye";
				case "click":
					{
						// NAME is the rest of the line (end-game buttons have spaces: "Back Map").
						string name = string.Join(" ", parts.Skip(1));
						if (name.Length == 0) return "error: usage: click NAME";
						if (!Press(name, null, sb)) return sb.ToString().TrimEnd('\n');
						break;
					}
				case "drag":
					{
						if (parts.Length < 4 || !TryFloat(parts[parts.Length - 2], out float x) || !TryFloat(parts[parts.Length - 1], out float y))
							return "error: usage: drag NAME X Y";
						string name = string.Join(" ", parts.Skip(1).Take(parts.Length - 3));
						if (!Press(name, new Vector2(x, y), sb)) return sb.ToString().TrimEnd('\n');
						break;
					}
				case "tap":
					{
						if (parts.Length != 3 || !TryFloat(parts[1], out float x) || !TryFloat(parts[2], out float y))
							return "error: usage: tap X Y";
						Camera cam = Camera.main;
						if (cam == null) return "error: no main camera in this scene";
						pointer = cam.WorldToScreenPoint(new Vector3(x, y, 0f));
						pointer.z = 0f;
						Input.SetPointer(pointer);
						Input.SetButton(true);
						RunFrames(1, sb);
						Input.SetButton(false);
						RunFrames(1 + FramesAfterInput, sb);
						break;
					}
				case "pinch":
					{
						if (parts.Length != 5 || !TryFloat(parts[1], out float x) || !TryFloat(parts[2], out float y)
							|| !TryFloat(parts[3], out float from) || !TryFloat(parts[4], out float to) || from < 0 || to < 0)
							return "error: usage: pinch X Y FROM TO";
						Camera cam = Camera.main;
						if (cam == null) return "error: no main camera in this scene";
						// Finger 1 is the pointer, left of X Y; finger 2 right of it.
						Vector3 second = Vector3.zero;
						for (int i = 0; i <= DragFrames; i++)
						{
							float half = Mathf.Lerp(from, to, i / (float)DragFrames) / 2f;
							pointer = cam.WorldToScreenPoint(new Vector3(x - half, y, 0f));
							pointer.z = 0f;
							second = cam.WorldToScreenPoint(new Vector3(x + half, y, 0f));
							Input.SetPointer(pointer);
							Input.SetButton(true);
							Input.SetSecondTouch(true, second);
							RunFrames(1, sb);
						}
						Input.SetButton(false);
						Input.SetSecondTouch(false, second);
						RunFrames(1 + FramesAfterInput, sb);
						break;
					}
				case "friend":
					{
						if (parts.Length != 4 || !int.TryParse(parts[3], out int map) || map < 0)
							return "error: usage: friend ID NAME MAP (MAP: the friend's highest map, a number)";
						FBLoginAndGetFriend.lis_Friend.Add(new ObjFriend { id = parts[1], name = parts[2], score = map });
						return "friend " + parts[2] + " (id " + parts[1] + "): map " + map;
					}
				case "key":
					{
						if (parts.Length != 2 || !Enum.TryParse(parts[1], true, out KeyCode key) || int.TryParse(parts[1], out _))
							return "error: usage: key KEY (e.g. key Escape)";
						Input.SetKey(key, true);
						RunFrames(1, sb);
						Input.SetKey(key, false);
						RunFrames(1 + FramesAfterInput, sb);
						break;
					}
				case "wait":
					{
						if (parts.Length != 2 || !TryFloat(parts[1], out float s) || s < 0 || s > 3600)
							return "error: usage: wait SECONDS (0..3600)";
						RunFrames(Mathf.CeilToInt(s * 60f - 0.0001f), sb);
						break;
					}
				case "app":
					if (parts.Length != 2 || (parts[1] != "pause" && parts[1] != "resume"))
						return "error: usage: app pause|resume";
					EngineHost.ApplicationPause(parts[1] == "pause");
					RunFrames(2, sb);
					break;
				case "online":
					if (parts.Length != 2 || (parts[1] != "on" && parts[1] != "off"))
						return "error: usage: online on|off";
					Application.internetReachability = parts[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
					RunFrames(1, sb);
					break;
				default:
					return "error: unknown command '" + parts[0] + "' (type help)";
			}
		}
		catch (Exception e)
		{
			sb.Append("error: " + e.GetType().Name + ": " + e.Message + "\n");
		}
		Diff(sb);
		if (EngineHost.quitRequested)
		{
			Quit = true;
		}
		Save();
		string result = sb.ToString().TrimEnd('\n');
		return result.Length == 0 ? "(nothing changed)" : result;
	}

	/// <summary>Saves PlayerPrefs to the file named at the start (if any).</summary>
	public void Save()
	{
		if (!string.IsNullOrEmpty(prefsFile))
		{
			try
			{
				PlayerPrefs.SaveFile(prefsFile);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("could not save " + prefsFile + ": " + e.Message);
			}
		}
	}

	/// <summary>The scene name and every text on screen, one "object: text" a line.</summary>
	public string Show()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("scene: " + SceneManager.GetActiveScene().name + "\n");
		texts = Texts();
		foreach (var kv in texts)
		{
			sb.Append(kv.Value.name + ": " + kv.Value.text + "\n");
		}
		GameObject view = EngineHost.SceneObjects().FirstOrDefault(o => o != null && o.name == "CameraZoomMove" && o.activeInHierarchy);
		if (view != null)
		{
			Vector3 c = view.transform.position;
			sb.Append(FormattableString.Invariant($"map view: centre {c.x + 0f:0.##} {c.y + 0f:0.##}, size {view.GetComponent<Camera>().orthographicSize:0.##}\n"));
		}
		sceneName = SceneManager.GetActiveScene().name;
		sceneCamera = Camera.main;
		return sb.ToString();
	}

	/// <summary>The texts a player sees now, keyed by their component.</summary>
	public static Dictionary<Component, (string name, string text)> Texts()
	{
		var result = new Dictionary<Component, (string, string)>(ReferenceEqualityComparer.Instance);
		List<Camera> cams = Cameras();
		foreach (GameObject go in EngineHost.SceneObjects())
		{
			if (go == null || !go.activeInHierarchy)
			{
				continue;
			}
			TextMesh tm = go.GetComponent<TextMesh>();
			if (tm != null && !string.IsNullOrEmpty(tm.text) && Seen(go.transform.position, cams) != null)
			{
				result[tm] = (go.name, Clean(tm.text));
			}
			UILabel ul = go.GetComponent<UILabel>();
			if (ul != null && !string.IsNullOrEmpty(ul.text) && Seen(go.transform.position, cams) != null)
			{
				result[ul] = (go.name, Clean(ul.text));
			}
			UnityEngine.UI.Text ut = go.GetComponent<UnityEngine.UI.Text>();
			if (ut != null && !string.IsNullOrEmpty(ut.text))
			{
				// UI.Text lives on a screen-space canvas: always in view.
				result[ut] = (go.name, Clean(ut.text));
			}
		}
		return result;
	}

	static string Clean(string s)
	{
		return s.Replace("\r", "").Replace("\n", " / ");
	}

	/// <summary>Enabled cameras on active objects, highest depth first.</summary>
	public static List<Camera> Cameras()
	{
		List<Camera> cams = new List<Camera>();
		foreach (GameObject go in EngineHost.SceneObjects())
		{
			if (go == null || !go.activeInHierarchy)
			{
				continue;
			}
			Camera c = go.GetComponent<Camera>();
			if (c != null && c.enabled)
			{
				cams.Add(c);
			}
		}
		return cams.OrderByDescending(c => c.depth).ToList();
	}

	/// <summary>The highest-depth camera whose view contains the world point (x, y), or null.</summary>
	public static Camera Seen(Vector3 p, List<Camera> cams = null)
	{
		cams = cams ?? Cameras();
		float aspect = Screen.width / (float)Screen.height;
		foreach (Camera c in cams)
		{
			Vector3 cp = c.transform.position;
			float h = c.orthographicSize;
			float w = h * aspect;
			if (p.x >= cp.x - w && p.x <= cp.x + w && p.y >= cp.y - h && p.y <= cp.y + h)
			{
				return c;
			}
		}
		return null;
	}

	/// <summary>The active scene object named name that has a collider (an enabled one first), or null.</summary>
	public static GameObject FindClickable(string name, out Vector3 point)
	{
		GameObject best = null;
		point = Vector3.zero;
		bool bestEnabled = false;
		foreach (GameObject go in EngineHost.SceneObjects())
		{
			if (go == null || go.name != name || !go.activeInHierarchy)
			{
				continue;
			}
			Vector3 p = go.transform.position;
			bool enabled;
			BoxCollider box = go.GetComponent<BoxCollider>();
			Collider col = go.GetComponent<Collider>();
			Collider2D col2 = go.GetComponent<Collider2D>();
			if (box != null)
			{
				Vector3 s = go.transform.localScale;
				p += new Vector3(box.center.x * s.x, box.center.y * s.y, 0f);
				enabled = box.enabled;
			}
			else if (col != null)
			{
				enabled = col.enabled;
			}
			else if (col2 != null)
			{
				enabled = col2.enabled;
			}
			else
			{
				continue;
			}
			if (best == null || (enabled && !bestEnabled))
			{
				best = go;
				point = p;
				bestEnabled = enabled;
			}
		}
		return best;
	}

	/// <summary>click (to == null) or drag (to = world point): press on the object, move, release.</summary>
	bool Press(string name, Vector2? to, StringBuilder sb)
	{
		GameObject go = FindClickable(name, out Vector3 p);
		if (go == null)
		{
			bool exists = EngineHost.SceneObjects().Any(o => o != null && o.name == name && o.activeInHierarchy);
			sb.Append(exists ? "error: '" + name + "' cannot be clicked (no collider)\n" : "error: no object named '" + name + "' on screen\n");
			return false;
		}
		List<Camera> cams = Cameras();
		Camera cam = Seen(p, cams);
		if (cam == null)
		{
			sb.Append("error: '" + name + "' is off screen\n");
			return false;
		}
		pointer = cam.WorldToScreenPoint(new Vector3(p.x, p.y, 0f));
		pointer.z = 0f;
		Input.SetPointer(pointer);
		Input.SetButton(true);
		RunFrames(1, sb);
		if (to.HasValue)
		{
			Vector3 target = new Vector3(to.Value.x, to.Value.y, 0f);
			// The point is read in the camera that saw NAME when it sees it, else in the highest
			// camera that does (a buy button's gun is dragged onto the map).
			Camera toCam = cam;
			float aspect = Screen.width / (float)Screen.height;
			Vector3 cp = cam.transform.position;
			if (Mathf.Abs(target.x - cp.x) > cam.orthographicSize * aspect || Mathf.Abs(target.y - cp.y) > cam.orthographicSize)
			{
				toCam = Seen(target, Cameras()) ?? cam;
			}
			Vector3 start = pointer;
			Vector3 end = toCam.WorldToScreenPoint(target);
			end.z = 0f;
			for (int i = 1; i <= DragFrames; i++)
			{
				pointer = Vector3.Lerp(start, end, i / (float)DragFrames);
				Input.SetPointer(pointer);
				// The finger lifts on the frame of its last move, still moving, as on a phone.
				Input.SetButton(i < DragFrames);
				RunFrames(1, sb);
			}
		}
		Input.SetButton(false);
		RunFrames((to.HasValue ? 0 : 1) + FramesAfterInput, sb);
		return true;
	}

	static bool TryFloat(string s, out float f)
	{
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
	}

	/// <summary>Runs n frames, noting scene loads, new reports and Application.Quit as they happen.</summary>
	void RunFrames(int n, StringBuilder sb)
	{
		for (int i = 0; i < n; i++)
		{
			try
			{
				EngineHost.Frame();
			}
			catch (Exception e)
			{
				sb.Append("error: " + e.GetType().Name + ": " + e.Message + "\n");
			}
			string scene = SceneManager.GetActiveScene().name;
			Camera cam = Camera.main;
			if (scene != sceneName || (sceneCamera is object && sceneCamera == null))
			{
				sb.Append("scene: " + scene + "\n");
				sceneName = scene;
				sceneLoaded = true;
			}
			sceneCamera = cam;
			while (reportsSeen < EngineHost.Reports.Count)
			{
				sb.Append("* " + EngineHost.Reports[reportsSeen] + "\n");
				reportsSeen++;
			}
			if (EngineHost.quitRequested)
			{
				Quit = true;
				break;
			}
		}
	}

	/// <summary>Appends the texts that appeared, changed or went since the last look.</summary>
	void Diff(StringBuilder sb)
	{
		var now = Texts();
		foreach (var kv in now)
		{
			if (!texts.TryGetValue(kv.Key, out var old))
			{
				sb.Append("+ " + kv.Value.name + ": " + kv.Value.text + "\n");
			}
			else if (old.text != kv.Value.text)
			{
				sb.Append("~ " + kv.Value.name + ": " + old.text + " -> " + kv.Value.text + "\n");
			}
		}
		foreach (var kv in texts)
		{
			if (now.ContainsKey(kv.Key))
			{
				continue;
			}
			// Texts of a scene that was unloaded are not listed one by one.
			if (sceneLoaded && kv.Key == null)
			{
				continue;
			}
			sb.Append("- " + kv.Value.name + ": " + kv.Value.text + "\n");
		}
		texts = now;
		sceneLoaded = false;
	}
}
