/*
 * Runs the rhythm game. InitGame picks a random DanceTrack, which spawns notes through SpawnBeat,
 * and loads its song into a native Android music player; StartGame plays it and resets the miss
 * and streak counters. Each Update measures song time from the DSP clock, pauses and resumes music
 * and notes with the global pause, and ends the game once the clip length is reached. Otherwise
 * UpdateBeats launches notes, animates the dancer and turns overdue notes into misses.
 * OnBeatPressed grades presses by timing and updates score, combo and streaks; OnGameOver turns
 * the counters into quest progress.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Callarix.DanceParty {
    public class DancePartyController : GameController
    {
        [SerializeField] private Animator danceAnimator = null;
        [SerializeField] private Transform canvas = null;

        [Header("Beats")]
        [SerializeField] private Beat beatPrefab = null;
        /// <summary>
        /// Local units per second; a note sits (seconds until its target) * beatSpeed above its
        /// button.
        /// </summary>
        [SerializeField] private float beatSpeed = 0;

        [Header("Targets")]
        [SerializeField] private BeatTrack[] targets = null;
        /// <summary>
        /// A press is perfect under perfectHitTime, otherwise great under greatHitTime, otherwise
        /// good under goodHitTime; at or beyond goodHitTime it is a miss.
        /// </summary>
        [SerializeField] private float goodHitTime = 0;
        [SerializeField] private float greatHitTime = 0;
        [SerializeField] private float perfectHitTime = 0;

        [Header("Scores")]
        [SerializeField] private int goodScore = 0;
        [SerializeField] private int greatScore = 0;
        [SerializeField] private int perfectScore = 0;
        [SerializeField] private int missPenalty = 0;

        [Header("Effects")]
        [SerializeField] private GameObject missEffect = null;
        [SerializeField] private GameObject goodHitEffect = null;
        [SerializeField] private GameObject greatHitEffect = null;
        [SerializeField] private GameObject perfectHitEffect = null;

        [Header("Music")]
        [SerializeField] private AudioSource musicPlayer = null;
        /// <summary>
        /// Song time in seconds, taken from the DSP clock each Update.
        /// </summary>
        [SerializeField] private float timePassed = 0;
        [SerializeField] private DanceTrack[] danceTracks = null;
        private DanceTrack currentTrack = null;

        protected List<Beat> beats = new List<Beat>();

        [Header("Timing")]
        [SerializeField] private float iosBeatDelay;
        [SerializeField] private float androidBeatDelay;

        /// <summary>
        /// DSP time at which the song notionally began; each pause moves it forward by the pause's
        /// length.
        /// </summary>
        private double startTime;
        private double pauseTime;
        private bool musicStarted;
        private bool musicPlaying;

        /// <summary>
        /// Handle returned by ANAMusic.load; it stays int.MinValue until InitGame runs.
        /// </summary>
        int musicId = int.MinValue;

        public static DancePartyController Instance
        {
            get { return Singleton<GameController>.Instance as DancePartyController; }
        }

        protected override void InitGame()
        {
            base.InitGame();

            currentTrack = danceTracks.RandomItem();
            UpdateComboBar();
            currentTrack.SpawnBeats();
            // Places notes using the current timePassed before the music starts.
            UpdateBeats();

            musicPlayer.clip = currentTrack.Song;

            AndroidNativeAudio.makePool(1);
            // Only the native Android player is played, with the track's own song file;
            // musicPlayer.clip supplies the song length for detecting the end of the song.
            musicId = ANAMusic.load(currentTrack.Song.name + ".ogg", applySoundMode: false, useMax: false, forKey: null, haltOnPause: false);
        }

        protected override void StartGame()
        {
            // Music starts before base.StartGame runs.
            StartMusic();

			notesMissed = 0;
			perfectStreak = 0;
			bestStreak = 0;

			base.StartGame();

            // Set after base.StartGame so the flag begins true for this round.
            allGreatOrPerfect = true;
        }

        protected int comboCounter = 0;

        protected void StartMusic()
        {
            musicPlaying = true;
            musicStarted = true;
            ANAMusic.play(musicId);
			startTime = AudioSettings.dspTime;
        }

        protected void PauseMusic()
        {
            musicPlaying = false;
            pauseTime = AudioSettings.dspTime;
            ANAMusic.pause(musicId);
        }

        bool allGreatOrPerfect = true;

        protected override void Deinitialize()
        {
            ANAMusic.release(musicId);
        }

        protected void ResumeMusic()
        {
            musicPlaying = true;
            // For example, starting at DSP 10, pausing at 25 and resuming at 31 moves startTime to
            // 16, so timePassed carries on from 15.
            startTime += (AudioSettings.dspTime - pauseTime);
            ANAMusic.play(musicId);
        }

        protected override void Update()
        {
            base.Update();

            // Nothing runs until StartMusic has been called at least once.
            if(!IsGameRunning || !musicStarted)
            {
                return;
            }

            if(Singleton<MasterController>.Instance.GamePaused)
            {
                if(musicPlaying)
                {
                    PauseMusic();

                    // StopMoving clears Moving, so after the pause the next UpdateBeats restarts
                    // each note from a position recomputed from timePassed.
                    foreach(var beat in beats)
                    {
                        if(beat.Moving)
                        {
                            beat.StopMoving();
                        }
                    }
                }
                return;
            }
            if(!musicPlaying)
            {
                ResumeMusic();
            }

            timePassed = (float)(AudioSettings.dspTime - startTime);
            // The game ends when song time reaches the clip length; musicPlayer is then muted.
            if(musicPlaying && timePassed >= musicPlayer.clip.length)
            {
                OnGameOver();

                musicPlayer.mute = true;
                return;
            }

            UpdateBeats();
        }

        protected void UpdateBeats()
        {
            List<Beat> destroyBeats = new List<Beat>();
            bool danceHit = false;
            foreach (Beat beat in beats)
            {
                // For example, a target at 12 s, timePassed 10 and beatSpeed 300 give yPos 600; a
                // note starts falling once yPos drops under 1500.
                float yPos = (beat.TargetTime - timePassed) * beatSpeed;

                if (yPos < 1500.0f && !beat.Moving)
                {
                    beat.StartMoving(yPos, beatSpeed);
                }

                float dif = Mathf.Abs(beat.TargetTime - timePassed);
                // A note below its button and past the good window is a miss; with goodHitTime
                // 0.2, that is a note 0.25 s late.
                if (yPos < 0 && dif > goodHitTime)
                {
                    destroyBeats.Add(beat);
                }

                // While any note is within 1 s of its time, the dancer gets a random move from 1
                // to 6 each frame; otherwise move 0.
                if (dif < 1)
                {
                    danceHit = true;
                }
            }

            if (danceHit)
            {
                danceAnimator.SetInteger("DanceMove", UnityEngine.Random.Range(1, 7));
            }
            else
            {
                danceAnimator.SetInteger("DanceMove", 0);
            }

            // Misses are removed after the loop, since removing while iterating beats would throw.
            // The missed note's GameObject is destroyed here as well.
            foreach (Beat beat in destroyBeats)
            {
                OnBeatMiss(beat, beat.Track);
                beats.Remove(beat);
                Destroy(beat.gameObject);
            }
        }

        protected override void OnGameOver()
        {
            base.OnGameOver();

            if(allGreatOrPerfect)
            {
                // Quest progress is added separately for each threshold met, so a round with no
                // misses counts for all four miss quests.
                Singleton<QuestController>.Instance.AddProgress(ObjectiveType.DanceParty_AllGreatOrPerfect, Scenes.DanceParty, 1);
            }
            if(notesMissed < 5)
            {
                Singleton<QuestController>.Instance.AddProgress(ObjectiveType.DanceParty_MissLessThan5, Scenes.DanceParty, 1);
            }
            if(notesMissed < 10)
            {
                Singleton<QuestController>.Instance.AddProgress(ObjectiveType.DanceParty_MissLessThan10, Scenes.DanceParty, 1);
            }
            if(notesMissed == 0)
            {
                Singleton<QuestController>.Instance.AddProgress(ObjectiveType.DanceParty_NoMiss, Scenes.DanceParty, 1);
            }

            // bestStreak is updated when a streak breaks, so a streak still running at the
            // end is folded in here.
            if (perfectStreak > bestStreak)
            {
                bestStreak = perfectStreak;
            }
            // Reports the longest perfect run as the progress amount.
            Singleton<QuestController>.Instance.AddProgress(ObjectiveType.DanceParty_PerfectInARow, Scenes.DanceParty, bestStreak);
        }

        public void SpawnBeat(int track, float targetTime, bool custom)
        {
            // track must be a valid index into targets.
            BeatTrack beatTrack = targets[track];
            // Parented under the lane button without keeping world position, so localPosition.y is
            // the height above the button.
            Beat beat = Instantiate(beatPrefab, beatTrack.button, false);
            if(Application.platform == RuntimePlatform.Android)
            {
                targetTime += androidBeatDelay;
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                targetTime += iosBeatDelay;
            }

            beat.Configure(targetTime, beatTrack);
            beats.Add(beat);
            beat.customNote = custom;
        }

        protected int notesMissed = 0;
		protected int perfectStreak = 0;
		protected int bestStreak = 0;

        public void OnBeatPressed(Beat beat, BeatTrack track)
        {
            float dif = float.MaxValue;

            if (beat != null)
            {
                dif = Mathf.Abs(beat.TargetTime - timePassed);
            }

            // A press on an empty lane, or one outside the good window, counts as a miss.
            if (beat == null || dif >= goodHitTime)
            {
                OnBeatMiss(beat, track);
                return;
            }

            if (dif < perfectHitTime)
            {
                OnBeatHit(perfectScore, beat, perfectHitEffect);
				perfectStreak++;
				// Each perfect also adds one to the per-perfect quest.
				Singleton<QuestController>.Instance.AddProgress(ObjectiveType.DanceParty_Perfect, Scenes.DanceParty, 1);
			}
            else if (dif < greatHitTime)
            {
                if(perfectStreak > bestStreak)
                {
                    bestStreak = perfectStreak;
                }
                perfectStreak = 0;
                OnBeatHit(greatScore, beat, greatHitEffect);
            }
            else
            {
                // A good hit keeps the score but breaks the all-great-or-perfect quest.
                allGreatOrPerfect = false;
                if (perfectStreak > bestStreak)
                {
                    bestStreak = perfectStreak;
                }
                perfectStreak = 0;
                OnBeatHit(goodScore, beat, goodHitEffect);
            }

            // A hit note is removed from the list before it is destroyed, so UpdateBeats never
            // sees it again.
            beats.Remove(beat);
            Destroy(beat.gameObject);

            SetScore(score);
        }

        protected void OnBeatHit(int points, Beat beat, GameObject effectPrefab)
        {
            comboCounter++;
            score += points;
            UpdateComboBar();

            // The hit effect spawns at the note under the canvas.
            GameObject go = Instantiate(effectPrefab, beat.transform.position, Quaternion.identity, canvas);
        }

        protected void OnBeatMiss(Beat beat, BeatTrack track)
        {
            notesMissed++;
            allGreatOrPerfect = false;
            if (perfectStreak > bestStreak)
            {
                bestStreak = perfectStreak;
            }
            perfectStreak = 0;
            danceAnimator.SetTrigger("Stumble");
            // A miss resets the combo and takes missPenalty off the score, clamped at 0 below.
            comboCounter = 0;
            score -= missPenalty;

            GameObject go = Instantiate(missEffect, track.button.transform.position, Quaternion.identity, canvas);

            if (score < 0)
            {
                score = 0;
            }

            SetScore(score);
            UpdateComboBar();
        }

        [Header("Combo Meter")]
        [SerializeField] private Image comboBar = null;
        [SerializeField] private TextMeshProUGUI comboCounterText = null;
        [Header("Coin ")]
        [SerializeField] private int coinRewardComboThreshold;

        protected void UpdateComboBar()
        {
            comboCounterText.text = "x" + comboCounter;
            // Fill is the combo's position within the current threshold; with a threshold of 10
            // and a combo of 23 it is 0.3. coinRewardComboThreshold must be nonzero for the
            // modulo.
            comboBar.fillAmount = (float)(comboCounter % coinRewardComboThreshold) / (float)coinRewardComboThreshold;

            // Every threshold-th combo, while the player's coins are below the blind bag unlock
            // threshold minus 1, the coin object is moved to the counter and shown, and the combo
            // quest advances.
            if (comboCounter != 0 && comboCounter % coinRewardComboThreshold == 0 && PlayerController.Instance.TotalCoins < Singleton<MasterController>.Instance.GlobalSettings.BlindBagUnlockThreshold - 1)
            {
                coinPrefab.transform.position = comboCounterText.transform.position;
                coinPrefab.SetActive(true);

                Singleton<QuestController>.Instance.AddProgress(ObjectiveType.DanceParty_FillCombo, Scenes.DanceParty, 1);
            }
        }
    }
}
