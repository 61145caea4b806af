// Stand-in for the rest of the Unity engine that the scripts call: input, application, logging,
// audio, textures, events and analytics. A plain stand-in; what it reports goes to standard output.
namespace UnityEngine
{
	using System.Collections.Generic;
	using System.IO;
	using StbImageWriteSharp;

	public static class Random
	{
		static System.Random random = new System.Random ();

		/// <summary>
		/// NextDouble never gives 1, unlike Unity's Random.value, which can return 1.
		/// </summary>
		public static float value { get { return (float) random.NextDouble (); } }

		public static void InitState (int seed) { random = new System.Random (seed); }
	}

	public enum KeyCode { Escape }

	// The host's part sets the held keys through Host.SetKey.
	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode> ();
		internal static HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode> ();

		public static bool GetKey (KeyCode key) { return held.Contains (key); }

		public static bool GetKeyDown (KeyCode key) { return held.Contains (key) && !heldLastFrame.Contains (key); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		/// <summary>
		/// Settable here so the host can pick a platform. In Unity this property is read-only.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory (Path.Combine (Path.GetTempPath (), "persistentDataPath")).FullName; }
		}

		public static void OpenURL (string url) { Debug.Log ("OpenURL: " + url); }

		/// <summary>
		/// Only sends OnApplicationQuit and returns, whereas Unity's Quit also ends a built player.
		/// </summary>
		public static void Quit ()
		{
			foreach (Behaviour b in Host.Behaviours ()) b.Send ("OnApplicationQuit");
		}
	}

	public static class Screen
	{
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log (object message) { System.Console.WriteLine (message); }

		public static void LogWarning (object message) { System.Console.WriteLine ("Warning: " + message); }

		public static void LogError (object message) { System.Console.WriteLine ("Error: " + message); }
	}

	public static class Resources
	{
		// The stand-in has no asset database, so nothing is found.
		public static Object Load (string path) { return null; }
	}

	public struct Keyframe
	{
		public float time, value;

		public Keyframe (float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve (params Keyframe[] keys) { this.keys = keys; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float) lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		float playedTime;

		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			playedTime = 0f;
			isPlaying = clip != null;
		}

		public void Stop () { isPlaying = false; }

		// Plays on each frame until the clip's length has played.
		void Update ()
		{
			playedTime += Time.deltaTime;
			if (isPlaying && playedTime >= clip.length) isPlaying = false;
		}
	}

	public class Texture2D : Object
	{
		byte[] pixels;

		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D (int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 4];
		}

		public byte[] EncodeToPNG ()
		{
			using (MemoryStream png = new MemoryStream ())
			{
				new ImageWriter ().WritePng (pixels, width, height, ColorComponents.RedGreenBlueAlpha, png);
				return png.ToArray ();
			}
		}
	}

	public class UnityException : System.Exception
	{
		public UnityException (string message) : base (message) {}
	}

	public class SerializeField : System.Attribute {}

	public class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu (string menuName, int order) {}
	}
}

namespace UnityEngine.Serialization
{
	public class FormerlySerializedAs : System.Attribute
	{
		public FormerlySerializedAs (string oldName) {}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		event UnityAction listeners;

		public void AddListener (UnityAction call) { listeners += call; }

		public void Invoke () { listeners?.Invoke (); }
	}
}

namespace UnityEngine.Analytics
{
	using System.Collections.Generic;

	public static class Analytics
	{
		public static void CustomEvent (string customEventName) { Debug.Log ("Analytics.CustomEvent: " + customEventName); }

		public static void CustomEvent (string customEventName, IDictionary<string, object> eventData)
		{
			Debug.Log ("Analytics.CustomEvent: " + customEventName + " " + string.Join (", ", eventData));
		}
	}
}
