// Part of the stand-in for the Unity engine: Application, scenes (SceneManager), PlayerPrefs, Debug, WWW and the
// Android bridge (AndroidJavaClass/AndroidJavaObject) - the outside world, reported or kept in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Unity's enum also has ReachableViaCarrierDataNetwork (1); this stub has only the no-network
	/// and local-network values.
	/// </summary>
	public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

	/// <summary>
	/// Here the host can set internetReachability; in Unity it is read-only and reflects the
	/// device's actual network.
	/// </summary>
	public static class Application
	{
		/// <summary>The online switch (set by the host); read by WWW and the ad stand-in.</summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>Queues the scene's load at frame end.</summary>
		public static void LoadLevel(string name)
		{
			int i = EngineHost.SceneIndexOf(name);
			if (i < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			else EngineHost.QueueLoad(i);
		}
		public static void LoadLevel(int index) { EngineHost.QueueLoad(index); }
		public static int loadedLevel { get { return EngineHost.sceneIndex; } }

		/// <summary>
		/// OpenURL only adds a report; Unity opens the address in the browser or app that handles
		/// it.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.Report("OpenURL: " + url); }
		/// <summary>
		/// Quit only reports and sets quitRequested, and frames keep running; in a built player
		/// Unity's Quit ends the application.
		/// </summary>
		public static void Quit()
		{
			EngineHost.Report("Quit");
			EngineHost.quitRequested = true;
		}
	}

	/// <summary>Key-value settings kept in memory; the host loads and saves them in a text file (one key a line).</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }

		internal static void ResetAll() { values.Clear(); }

		/// <summary>Replaces the settings with the file's (none when it does not exist). Lines: "int|float|string TAB key TAB value".</summary>
		public static void LoadFile(string path)
		{
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				if (line.Length == 0 || line[0] == '#') continue;
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), value = Unescape(parts[2]);
				switch (parts[0])
				{
					case "int": if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) values[key] = i; break;
					case "float": if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) values[key] = f; break;
					case "string": values[key] = value; break;
				}
			}
		}

		public static void SaveFile(string path)
		{
			var sb = new StringBuilder("# PlayerPrefs: type TAB key TAB value\n");
			var keys = new List<string>(values.Keys);
			keys.Sort(StringComparer.Ordinal);
			foreach (string key in keys)
			{
				object v = values[key];
				string type = v is int ? "int" : v is float ? "float" : "string";
				string text = v is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			File.WriteAllText(path, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}

	/// <summary>Debug.Log and friends go to EngineHost.Log.</summary>
	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
		public static void Log(object message) { EngineHost.Log?.Invoke(Text(message)); }
		public static void LogError(object message) { EngineHost.Log?.Invoke("Error: " + Text(message)); }
	}

	/// <summary>A web request that goes nowhere: done one frame after it was made; error "no internet" when offline.</summary>
	public class WWW : IDisposable
	{
		readonly long made = EngineHost.step;
		readonly string failure;
		/// <summary>
		/// The url is ignored and nothing is downloaded, unlike Unity's WWW, which fetches it; the
		/// error depends only on the online switch when the request is made.
		/// </summary>
		public WWW(string url)
		{
			failure = Application.internetReachability == NetworkReachability.NotReachable ? "no internet" : null;
		}
		public bool isDone { get { return EngineHost.step > made; } }
		public string error { get { return isDone ? failure : null; } }
		public void Dispose() { }
	}

	/// <summary>A Java object on a phone whose installed apps are AndroidJavaClass.installedPackages: enough for the
	/// UnityPlayer.currentActivity -> getPackageManager -> getInstalledPackages -> size/get -> packageName chain.</summary>
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string className;
		internal object payload;

		/// <summary>
		/// The constructor arguments are ignored, unlike Unity, which passes them to the Java
		/// constructor.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		static AndroidJavaObject Make(string className, object payload) { return new AndroidJavaObject(className) { payload = payload }; }

		public T Call<T>(string methodName, params object[] args) { return As<T>(Answer(methodName, args)); }
		public T Get<T>(string fieldName) { return As<T>(Field(fieldName)); }
		public T GetStatic<T>(string fieldName) { return As<T>(Field(fieldName)); }
		public void Dispose() { }

		static T As<T>(object v)
		{
			if (v == null) return default(T);
			if (v is T t) return t;
			return (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
		}

		object Field(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return Make("android.app.Activity", null);
			if (className == "android.content.pm.PackageInfo" && fieldName == "packageName") return payload;
			return null;
		}

		object Answer(string methodName, object[] args)
		{
			List<string> apps = AndroidJavaClass.installedPackages;
			string first = args != null && args.Length > 0 ? args[0] as string : null;
			switch (className + "." + methodName)
			{
				case "android.app.Activity.getPackageManager":
					return Make("android.content.pm.PackageManager", null);
				case "android.content.pm.PackageManager.getInstalledPackages":
					return Make("java.util.List", apps.ConvertAll(n => (object)Make("android.content.pm.PackageInfo", n)));
				case "android.content.pm.PackageManager.getPackageInfo":
					return apps.Contains(first) ? Make("android.content.pm.PackageInfo", first) : null;
				case "android.content.pm.PackageManager.getLaunchIntentForPackage":
					return apps.Contains(first) ? Make("android.content.Intent", first) : null;
				case "java.util.List.size":
					return ((List<object>)payload).Count;
				case "java.util.List.get":
					return ((List<object>)payload)[Convert.ToInt32(args[0], CultureInfo.InvariantCulture)];
				default:
					return null;
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		/// <summary>The phone's installed apps (package names); empty by default.</summary>
		public static readonly List<string> installedPackages = new List<string>();
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene(string name) { this.name = name; }
		public string name { get; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene(EngineHost.sceneName); }
	}
}
