// Stand-in for the AC adventure framework's sound, settings and state: a plain stand-in with only
// what the scripts call.
namespace AC
{
	using System.Collections.Generic;
	using UnityEngine;

	public enum SoundType { Music }

	public class Sound : MonoBehaviour
	{
		public bool playWhilePaused;
		public bool surviveSceneChange;
		public SoundType soundType;
		public float relativeVolume = 1f;
		public AudioSource audioSource;

		public void Initialise ()
		{
			audioSource = GetComponent<AudioSource> ();
			if (!audioSource) audioSource = gameObject.AddComponent<AudioSource> ();
		}

		public void Play (AudioClip clip)
		{
			audioSource.clip = clip;
			audioSource.Play ();
		}

		public void Stop () { audioSource.Stop (); }

		public void SetMaxVolume () { audioSource.volume = relativeVolume; }
	}

	public class MusicStorage
	{
		public int ID;
		public AudioClip audioClip;
		public float relativeVolume = 1f;
	}

	public class SettingsManager
	{
		public bool playMusicWhilePaused;
		public List<MusicStorage> musicStorages = new List<MusicStorage> ();
	}

	public enum GameState { Normal, Paused }

	public class StateHandler
	{
		public GameState gameState;
	}

	public static class KickStarter
	{
		public static SettingsManager settingsManager = new SettingsManager ();
		public static StateHandler stateHandler = new StateHandler ();
	}

	public static class ACDebug
	{
		public static void LogWarning (object message) { Debug.LogWarning (message); }

		public static void LogError (object message) { Debug.LogError (message); }
	}

	public static class AdvGame
	{
		public static string GetName (string name) { return name; }
	}
}
