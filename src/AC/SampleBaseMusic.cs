/*
 * Plays music as a chain of tracks: one start track, then middle tracks picked one after another
 * by weight, each found by ID among the settings manager's music storages. PlayMusic plays the
 * start track and moves to the middle stage. From then on, Update starts the next middle track
 * chosen by the ValueSelector whenever the audio source falls silent. Tracks are registered with
 * AddTrack before PlayMusic, ClearTraks resets them, and StopMusic halts both the clip and the
 * chaining.
 */
namespace AC
{
    using UnityEngine;

    public enum SampleBaseMusicState
    {
        Start = 0,
        Middle = 1,
        End = 2,
    }

    public class SampleBaseMusic : Sound
    {
        #region MonoBehaviour

        /// <summary>
        /// Sets the base Sound up as music that survives scene loads. Start and end IDs of -1 mean
        /// unset; HandlePlay warns and plays nothing if no storage has that ID.
        /// </summary>
        void Awake()
        {
            playWhilePaused = KickStarter.settingsManager.playMusicWhilePaused;
            surviveSceneChange = true;
            soundType = SoundType.Music;
            Initialise();

            this.startTrakID = -1;
            this.middleTrakID = new ValueSelector<int>();
            this.endTrakID = -1;

            this.state = StageState.Start;
        }

        /// <summary>
        /// Nothing is queued ahead, so a new track starts only on a frame where the source has
        /// stopped playing. While the game is paused it returns early unless music may play during
        /// pause.
        /// </summary>
        public void Update()
        {
            float deltaTime = Time.deltaTime;
            if (KickStarter.stateHandler.gameState == GameState.Paused)
            {
                if (KickStarter.settingsManager.playMusicWhilePaused) deltaTime = Time.fixedDeltaTime;
                else return;
            }
            if (audioSource.isPlaying) return;
            if (!this.isPlayingSamples) return;

            switch (this.state)
            {
                case StageState.Middle:
                    // With no middle tracks registered, the music stays silent after the start
                    // track.
                    if (this.middleTrakID.Count() == 0) break;

                    // SelectNext reweights the entries on each call, so later picks depend on
                    // earlier ones.
                    int id = this.middleTrakID.SelectNext();
                    this.HandlePlay(id);
                    break;
                case StageState.End:
                    this.HandlePlay(this.endTrakID);
                    break;
            }
        }
        #endregion

        #region public functions

        /// <summary>
        /// Добавить трек
        /// </summary>
        public float AddTrack(int trackID, SampleBaseMusicState state, float probability = 1, float probabilityReplay = 1)
        {
            // Start and End hold one ID each, so a later call replaces the earlier one. Middle
            // entries accumulate with their weights, and the two probabilities are used only for
            // Middle.
            switch (state)
            {
                case SampleBaseMusicState.Start:
                    this.startTrakID = trackID;
                    break;
                case SampleBaseMusicState.Middle:
                    this.middleTrakID.AddValue(trackID, probability, probabilityReplay);
                    break;
                case SampleBaseMusicState.End:
                    this.endTrakID = trackID;
                    break;
            }

            return 0f;
        }

        /// <summary>
        /// Очистить все треки
        /// </summary>
        public void ClearTraks()
        {
            this.startTrakID = -1;
            this.middleTrakID.Clear();
            this.endTrakID = -1;

           // Update has no Start case, so it stays idle until PlayMusic moves the state to Middle.
           this.state = StageState.Start;
        }

        /// <summary>
        /// Проиграть музку
        /// </summary>
        public float PlayMusic()
        {
            this.isPlayingSamples = true;
            // Middle is set before the start track plays, so Update moves on to middle tracks once
            // that clip ends. If the start ID is unset, HandlePlay only warns and middle tracks
            // begin on the next unpaused frame.
            this.state = StageState.Middle;
            this.HandlePlay(this.startTrakID);

            return 0f;
        }

        /// <summary>
        /// Остановить музыку
        /// </summary>
        public float StopMusic()
        {
            // Clearing the flag first keeps Update from starting another track after the source
            // stops.
            this.isPlayingSamples = false;
            this.Stop();

            return 0;
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Applies the track's relative volume, then plays its clip. A NullReferenceException from
        /// Play turns chaining off, so Update starts no further tracks.
        /// </summary>
        private float HandlePlay(int trackID)
        {
            MusicStorage track = this.GetMusic(trackID);
            if (track == null || track.audioClip == null)
            {
                ACDebug.LogWarning("Cannot play music - no AudioClip assigned!");
                return 0;
            }

            this.SetRelativeVolume(track.relativeVolume);
            
            try { 
                this.Play(track.audioClip);
            } catch (System.NullReferenceException) {
                if (this.isPlayingSamples) {
                    this.isPlayingSamples = false;
                }
            }

            return 0;
          
        }

        private MusicStorage GetMusic(int ID)
        {
            foreach(MusicStorage music in  KickStarter.settingsManager.musicStorages)
            {
                if (music.ID == ID) return music;
            }

            return null;
        }

        /// <summary>
        /// The value is stored before SetMaxVolume, so it stays set even when that call throws
        /// NullReferenceException and the exception is ignored.
        /// </summary>
        private void SetRelativeVolume(float _relativeVolume)
        {

            this.relativeVolume = _relativeVolume;
            try { 
                this.SetMaxVolume();
            } catch (System.NullReferenceException) {
            }
        }
        #endregion

        private enum StageState
        {
            Start = 0,
            Middle = 1,
            End = 2,
            None = 3
        }

        /// <summary>
        /// Set from PlayMusic until StopMusic or a failed Play; Update chains tracks only while it
        /// is true.
        /// </summary>
        private bool isPlayingSamples;
        private int startTrakID;
        private ValueSelector<int> middleTrakID;
        private int endTrakID;

        private StageState state;
    }
}
