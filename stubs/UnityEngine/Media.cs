// Part of the stand-in for the Unity engine: blank placeholders for art and sound (Sprite, Texture, AudioClip,
// AudioSource, renderers, TextMesh, UI.Text, UI.Image) and the Animator, whose clip events the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture : Object
	{
		internal int w, h;
		public virtual int width { get { return w; } }
		public virtual int height { get { return h; } }
	}

	/// <summary>A blank texture of a given size; ReadPixels and Apply keep the size.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { w = width; h = height; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class Sprite : Object
	{
	}

	/// <summary>A silent clip: name and length (samples / frequency).</summary>
	public sealed class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	/// <summary>Plays nothing; isPlaying = played, not stopped, active and enabled, with a clip, and
	/// less than the clip's length of real seconds ago.</summary>
	public class AudioSource : Behaviour
	{
		bool playing;
		double started;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;

		public void Play() { playing = true; started = Time.realD; }
		public void Stop() { playing = false; }
		public bool isPlaying
		{
			get { return playing && isActiveAndEnabled && clip != null && (clip.length <= 0f || Time.realD - started < clip.length); }
		}
		internal override void OnCloned() { playing = false; }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}

	/// <summary>Parameters only. The host's AddEvent stands for a clip's event: when parameter takes value, after delay
	/// scaled seconds, gameObject.SendMessage(message); parameter null: when the object becomes active.</summary>
	public class Animator : Behaviour
	{
		sealed class ClipEvent { public string parameter; public object value; public float delay; public string message; }
		sealed class Pending { public ClipEvent ev; public bool cancelled; }

		Dictionary<string, object> parameters = new Dictionary<string, object>();
		List<ClipEvent> events = new List<ClipEvent>();
		List<Pending> pending = new List<Pending>();

		public void SetBool(string name, bool value) { Set(name, value); }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetInteger(string name, int value) { Set(name, value); }

		/// <summary>Host: a clip event (see the class summary).</summary>
		public void AddEvent(string parameter, object value, float delay, string message)
		{
			var ev = new ClipEvent { parameter = parameter, value = value, delay = delay, message = message };
			events.Add(ev);
			if (parameter == null && !EngineHost.Building && go is not null && !go.isAsset && !go.destroyed && go.activeInHierarchy) Schedule(ev);
		}

		void Set(string name, object value)
		{
			object old = parameters.TryGetValue(name, out object o) ? o : (value is bool ? (object)false : value is int ? (object)0 : 0f);
			parameters[name] = value;
			if (Same(old, value)) return;
			foreach (Pending p in pending) if (p.ev.parameter == name && !Same(p.ev.value, value)) p.cancelled = true;
			Fire(name, value);
		}

		void Fire(string name, object value)
		{
			foreach (ClipEvent ev in events.ToArray())
				if (ev.parameter == name && Same(ev.value, value)) Schedule(ev);
		}

		void Schedule(ClipEvent ev)
		{
			if (go is null || go.isAsset || destroyed) return;
			var p = new Pending { ev = ev };
			pending.Add(p);
			EngineHost.AddTimer(this, null, ev.delay, 0f, false, () =>
			{
				pending.Remove(p);
				if (!p.cancelled && !destroyed && !go.destroyed) go.SendMessage(ev.message);
			});
		}

		internal void OnBecameActive()
		{
			foreach (ClipEvent ev in events.ToArray()) if (ev.parameter == null) Schedule(ev);
		}

		static bool Same(object a, object b)
		{
			if (a is bool || b is bool) return a is bool ab && b is bool bb && ab == bb;
			if ((a is int || a is float || a is double) && (b is int || b is float || b is double))
				return System.Convert.ToDouble(a) == System.Convert.ToDouble(b);
			return Equals(a, b);
		}

		internal override void OnCloned()
		{
			parameters = new Dictionary<string, object>(parameters);
			events = new List<ClipEvent>(events);
			pending = new List<Pending>();
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Image : Graphic
	{
	}
}
