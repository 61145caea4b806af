/*
 *
 *  "ActionSampleMusic.cs"
 * 
 */

using UnityEngine;
using System.Collections.Generic;

namespace AC
{
	/// <summary>
	/// An Action that drives a SampleBaseMusic component: it uses one already in the scene or,
	/// failing that, instantiates the "SampleMusicEngine" prefab from Resources, then adds a track,
	/// clears tracks, plays or stops according to musicAction. AssignValues lets action parameters
	/// override trackID and both probabilities before Run, which does the work on its first call
	/// and finishes immediately.
	/// </summary>
	[System.Serializable]
	public class ActionSampleMusic : Action
	{
		public enum MusicSampleAction {AddTrak, ClearTraks, Play, Stop};
		public int trackID;
		public float probability;
		public float probabilityReplay;
		public MusicSampleAction musicAction;

		public SampleBaseMusicState stage;

		/// <summary>
		/// These pair with trackID, probability and probabilityReplay; AssignValues passes each one
		/// along with the field's current value as the fallback.
		/// </summary>
		public int trackIDParameterID = -1;
		public int probabilityParameterID = -1;
		public int probabilityReplayParameterID = -1;

		public ActionSampleMusic ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Sound;
			title = "Sample based music";
			description = "Plays or queues sample based music clips.";
		}
		
		public override void AssignValues ( List<ActionParameter> parameters )
		{
			this.trackID = AssignInteger (parameters, trackIDParameterID, this.trackID);
			this.probability = AssignFloat (parameters, probabilityParameterID, this.probability);
			this.probabilityReplay = AssignFloat (parameters, probabilityReplayParameterID, this.probabilityReplay);
		}
		
		public override float Run ()
		{
			// The first call performs the action and returns 0, so nothing waits on the music; a
			// later call just resets isRunning.
			if (!isRunning)
			{
				isRunning = true;
				Perform ();

				return 0f;
			}
			else
			{
				isRunning = false;
				return 0;
			}
		}
		
		
		public override void Skip ()
		{
			// Skipping does the same work as running, so the music state still changes when a
			// cutscene is skipped.
			Perform();
		}
		
		
		private float Perform ()
		{
			SampleBaseMusic baseMusic = FindObjectOfType<SampleBaseMusic>();
			
			if (baseMusic == null)
			{
				Object prefab = Resources.Load("SampleMusicEngine");
				GameObject engineObject = (prefab != null) ? (GameObject) Instantiate (prefab) : null;
				if (engineObject != null)
				{
					engineObject.name = AdvGame.GetName ("SampleMusicEngine");
			
					// The engine is parented only to a root-level "_Sound" object; otherwise it
					// stays at the scene root.
					if (GameObject.Find ("_Sound") && GameObject.Find ("_Sound").transform.parent == null)
					{
						engineObject.transform.parent = GameObject.Find ("_Sound").transform;
					}
					
					baseMusic = engineObject.GetComponent <SampleBaseMusic>();
				}
				else
				{
					ACDebug.LogError ("Cannot find SampleMusicEngine prefab in /AdventureCreator/Resources - did you import AC completely?");
				}
			}

			// This is reached when the prefab is missing or has no SampleBaseMusic component.
			if (baseMusic == null)
			{
				return 0f;
			}


			switch (musicAction)
			{
			case MusicSampleAction.AddTrak:
				// Only AddTrak uses stage and the two probabilities.
				baseMusic.AddTrack(trackID, stage, probability, probabilityReplay);
				break;
			case MusicSampleAction.ClearTraks:
				baseMusic.ClearTraks();
				break;
			case MusicSampleAction.Play:
				baseMusic.PlayMusic();
				break;
			case MusicSampleAction.Stop:
				baseMusic.StopMusic();
				break;
			}
			
			return 0f;
		}
	}
	
}
