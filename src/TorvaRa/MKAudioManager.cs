/*
 * Plays the game's music and sound effects on AudioSources kept on one object that survives scene
 * loads. Sounds play on a pool of sources, each on its own child object so it can be placed, and a
 * source is handed out again once its sound has had time to end. Music plays on sources of its own
 * and changes track with a fade. The player's music and sound settings are saved: with music off
 * the track keeps running muted, so turning music back on resumes it; with sound effects off the
 * sound sources are stopped and disabled, so new sounds stay silent.
 */
using System.Collections;
using System.Collections.Generic;
using TorvaRa.Audio;
using UnityEngine;

namespace TorvaRa
{
    public static class MKAudioManager
    {
        /// <summary>
        /// How PlayMusic changes from the playing track to the new one.
        /// </summary>
        public enum FadeTypes
        {
            /// <summary>The old track fades out first, then the new one fades in.</summary>
            FadeOutFadeIn,
            /// <summary>The old track fades out while the new one fades in.</summary>
            CrossFade
        }

        /// <summary>
        /// Sound sources made at most; past this the sound closest to its end gives up its source.
        /// </summary>
        private const int MaxSoundSources = 24;

        private static GameObject root;

        private static List<AudioSource> soundSources = new List<AudioSource>();
        /// <summary>
        /// Unscaled time at which a source's sound has ended, so the source may be handed out again.
        /// </summary>
        private static Dictionary<AudioSource, float> soundEndTimes = new Dictionary<AudioSource, float>();

        private static List<AudioSource> musicSources = new List<AudioSource>();
        private static AudioSource currentMusic;
        private static float currentMusicVolume = 1f;
        private static bool currentMusicAutoDestroy = true;
        /// <summary>
        /// Tracks played with autoDestroy false and then replaced: paused, to resume where they were.
        /// </summary>
        private static List<AudioSource> keptMusic = new List<AudioSource>();
        private static Coroutine musicStart;

        private static List<PausedAudio> pausedAudio = new List<PausedAudio>();

        private static ObservablePrefBool musicEnabled;
        private static ObservablePrefBool soundEffectsEnabled;

        /// <summary>
        /// The player's music setting, saved; on until turned off.
        /// </summary>
        public static Observable<bool> MusicEnabled
        {
            get
            {
                LoadSettings();
                return musicEnabled;
            }
        }

        /// <summary>
        /// The player's sound effects setting, saved; on until turned off.
        /// </summary>
        public static Observable<bool> SoundEffectsEnabled
        {
            get
            {
                LoadSettings();
                return soundEffectsEnabled;
            }
        }

        public static void Init ()
        {
            EnsureRoot();
            ApplyMusicEnabled();
            ApplySoundEffectsEnabled();
            MKLog.Log("Audio ready, music " + (musicEnabled.Value ? "on" : "off") + ", sounds " + (soundEffectsEnabled.Value ? "on" : "off"));
        }

        /// <summary>
        /// Plays a sound effect and returns the source it plays on, which the caller may adjust or
        /// stop. A pitch of zero or less keeps the normal pitch of 1. A looping sound keeps its
        /// source until it is stopped through StopSounds or StopAll.
        /// </summary>
        public static AudioSource Play (AudioClip clip, bool loop = false, float volume = 1f, float pitch = -1f, Vector3 position = default(Vector3))
        {
            EnsureRoot();
            AudioSource source = TakeSoundSource();
            source.Stop();
            source.clip = clip;
            source.loop = loop;
            source.volume = volume;
            source.pitch = pitch > 0f ? pitch : 1f;
            source.mute = false;
            source.transform.position = position;
            source.enabled = soundEffectsEnabled.Value;

            float length = clip == null ? 0f : clip.length / source.pitch;
            soundEndTimes[source] = Time.unscaledTime + length;

            if (clip != null && soundEffectsEnabled.Value)
                source.Play();
            return source;
        }

        /// <summary>
        /// Changes the music to the clip, fading over fadeTime seconds to the volume. The same clip
        /// already playing only changes its volume. autoDestroy false keeps the track paused when it
        /// is replaced or stopped, and playing its clip again resumes it where it was.
        /// </summary>
        public static void PlayMusic (AudioClip clip, float fadeTime = 0.5f, float volume = 1f, bool autoDestroy = true, FadeTypes fadeType = FadeTypes.CrossFade)
        {
            EnsureRoot();
            if (clip == null)
            {
                StopMusic(fadeTime);
                return;
            }

            if (currentMusic != null && currentMusic.clip == clip && currentMusic.isPlaying)
            {
                currentMusicVolume = volume;
                currentMusicAutoDestroy = autoDestroy;
                currentMusic.FadeTo(volume, fadeTime);
                return;
            }

            AudioSource previous = currentMusic;
            bool previousAutoDestroy = currentMusicAutoDestroy;
            CancelMusicStart();

            AudioSource next = TakeKeptMusic(clip);
            bool resume = next != null;
            if (next == null)
            {
                next = TakeMusicSource();
                next.Stop();
                next.clip = clip;
                next.loop = true;
                next.pitch = 1f;
            }
            next.volume = 0f;
            next.mute = !musicEnabled.Value;

            currentMusic = next;
            currentMusicVolume = volume;
            currentMusicAutoDestroy = autoDestroy;

            float delay = 0f;
            if (previous != null && previous != next)
            {
                // A track that never started needs no fade.
                if (previous.isPlaying && fadeType == FadeTypes.FadeOutFadeIn)
                    delay = fadeTime;
                FadeOutMusic(previous, fadeTime, previousAutoDestroy);
            }

            if (delay > 0f)
                musicStart = CoroutineHelper.Instance.StartCoroutine(StartMusicAfter(next, resume, delay, fadeTime));
            else
                StartMusic(next, resume, fadeTime);
        }

        /// <summary>
        /// Fades the music out over fadeTime seconds and stops it.
        /// </summary>
        public static void StopMusic (float fadeTime)
        {
            CancelMusicStart();
            if (currentMusic != null)
                FadeOutMusic(currentMusic, fadeTime, currentMusicAutoDestroy);
            currentMusic = null;
        }

        /// <summary>
        /// Stops every sound effect, looping ones too, fading them out over fadeTime seconds; their
        /// sources are then free again. Music is left playing.
        /// </summary>
        public static void StopSounds (float fadeTime = 0f)
        {
            foreach (AudioSource source in soundSources)
            {
                if (source == null)
                    continue;
                ForgetPaused(source);
                source.loop = false;
                if (fadeTime > 0f && source.isPlaying)
                    source.FadeTo(0f, fadeTime, AfterFadeAction.Stop);
                else
                    source.FadeTo(source.volume, 0f, AfterFadeAction.Stop);
                soundEndTimes[source] = Time.unscaledTime + Mathf.Max(fadeTime, 0f);
            }
        }

        /// <summary>
        /// Stops the music and every sound effect, fading over fadeTime seconds.
        /// </summary>
        public static void StopAll (float fadeTime = 0f)
        {
            StopMusic(fadeTime);
            StopSounds(fadeTime);
        }

        /// <summary>
        /// Fades out and pauses everything playing, remembering each volume for ResumeAll. Fades run
        /// on unscaled time, so they finish while the game is paused.
        /// </summary>
        public static void PauseAll (float fadeTime)
        {
            PauseSources(musicSources, fadeTime);
            PauseSources(soundSources, fadeTime);
        }

        /// <summary>
        /// Resumes what PauseAll paused, fading each back to its volume over fadeTime seconds.
        /// </summary>
        public static void ResumeAll (float fadeTime)
        {
            List<PausedAudio> paused = pausedAudio;
            pausedAudio = new List<PausedAudio>();
            foreach (PausedAudio entry in paused)
            {
                if (entry.audioSource == null)
                    continue;
                entry.audioSource.UnPause();
                entry.audioSource.FadeTo(entry.startVolume, fadeTime);
            }
        }

        private static void PauseSources (List<AudioSource> sources, float fadeTime)
        {
            foreach (AudioSource source in sources)
            {
                if (source == null || !source.isPlaying || IsPaused(source))
                    continue;
                PausedAudio entry = new PausedAudio();
                entry.audioSource = source;
                // The current track may be mid fade-in; it comes back at its full volume.
                entry.startVolume = source == currentMusic ? currentMusicVolume : source.volume;
                pausedAudio.Add(entry);
                source.FadeTo(0f, fadeTime, AfterFadeAction.Pause);
            }
        }

        private static bool IsPaused (AudioSource source)
        {
            foreach (PausedAudio entry in pausedAudio)
            {
                if (entry.audioSource == source)
                    return true;
            }
            return false;
        }

        private static void ForgetPaused (AudioSource source)
        {
            pausedAudio.RemoveAll(entry => entry.audioSource == source);
        }

        private static IEnumerator StartMusicAfter (AudioSource source, bool resume, float delay, float fadeTime)
        {
            yield return new WaitForSecondsRealtime(delay);
            musicStart = null;
            StartMusic(source, resume, fadeTime);
        }

        private static void StartMusic (AudioSource source, bool resume, float fadeTime)
        {
            if (resume)
                source.UnPause();
            else
                source.Play();
            source.FadeTo(currentMusicVolume, fadeTime);
        }

        private static void CancelMusicStart ()
        {
            if (musicStart != null)
            {
                CoroutineHelper.Instance.StopCoroutine(musicStart);
                musicStart = null;
            }
        }

        private static void FadeOutMusic (AudioSource source, float fadeTime, bool autoDestroy)
        {
            ForgetPaused(source);
            if (!source.isPlaying)
            {
                // Never started (its fade-in was still waiting): nothing to fade or keep.
                source.Stop();
                return;
            }
            if (autoDestroy)
            {
                source.FadeTo(0f, fadeTime, AfterFadeAction.Stop);
            }
            else
            {
                if (!keptMusic.Contains(source))
                    keptMusic.Add(source);
                source.FadeTo(0f, fadeTime, AfterFadeAction.Pause);
            }
        }

        private static AudioSource TakeKeptMusic (AudioClip clip)
        {
            foreach (AudioSource source in keptMusic)
            {
                if (source != null && source.clip == clip)
                {
                    keptMusic.Remove(source);
                    return source;
                }
            }
            return null;
        }

        /// <summary>
        /// A music source that is not the current track, not kept and not still fading out.
        /// </summary>
        private static AudioSource TakeMusicSource ()
        {
            foreach (AudioSource source in musicSources)
            {
                if (source != null && source != currentMusic && !keptMusic.Contains(source) && !source.isPlaying)
                    return source;
            }
            AudioSource made = MakeSource("Music");
            musicSources.Add(made);
            return made;
        }

        private static AudioSource TakeSoundSource ()
        {
            float now = Time.unscaledTime;
            AudioSource soonest = null;
            foreach (AudioSource source in soundSources)
            {
                if (source == null || source.loop || IsPaused(source))
                    continue;
                if (now >= soundEndTimes[source])
                    return source;
                if (soonest == null || soundEndTimes[source] < soundEndTimes[soonest])
                    soonest = source;
            }

            if (soundSources.Count >= MaxSoundSources && soonest != null)
                return soonest;

            AudioSource made = MakeSource("Sound");
            soundSources.Add(made);
            soundEndTimes[made] = 0f;
            return made;
        }

        private static AudioSource MakeSource (string name)
        {
            GameObject holder = new GameObject(name);
            holder.transform.parent = root.transform;
            AudioSource source = holder.AddComponent<AudioSource>();
            return source;
        }

        /// <summary>
        /// Makes the object holding the sources, again after it was destroyed (all its sources go
        /// with it).
        /// </summary>
        private static void EnsureRoot ()
        {
            LoadSettings();
            if (root != null)
                return;

            root = new GameObject("MKAudioManager");
            Object.DontDestroyOnLoad(root);
            soundSources.Clear();
            soundEndTimes.Clear();
            musicSources.Clear();
            keptMusic.Clear();
            pausedAudio.Clear();
            currentMusic = null;
            musicStart = null;

            // A new root means a fresh start (or a reset, after which storage may hold other
            // values): the settings are read again, keeping the same observables for their
            // observers.
            musicEnabled.Value = MKPlayerPrefs.GetBool(PlayerPrefsKeys.MUSIC_ON_STATUS, true);
            soundEffectsEnabled.Value = MKPlayerPrefs.GetBool(PlayerPrefsKeys.SFX_ON_STATUS, true);
        }

        private static void LoadSettings ()
        {
            if (musicEnabled != null)
                return;

            musicEnabled = new ObservablePrefBool(PlayerPrefsKeys.MUSIC_ON_STATUS, true);
            soundEffectsEnabled = new ObservablePrefBool(PlayerPrefsKeys.SFX_ON_STATUS, true);
            musicEnabled.AddObserver(ApplyMusicEnabled);
            soundEffectsEnabled.AddObserver(ApplySoundEffectsEnabled);
        }

        private static void ApplyMusicEnabled ()
        {
            foreach (AudioSource source in musicSources)
            {
                if (source != null)
                    source.mute = !musicEnabled.Value;
            }
        }

        private static void ApplySoundEffectsEnabled ()
        {
            bool on = soundEffectsEnabled.Value;
            foreach (AudioSource source in soundSources)
            {
                if (source == null)
                    continue;
                if (!on)
                {
                    ForgetPaused(source);
                    source.Stop();
                    source.loop = false;
                    soundEndTimes[source] = 0f;
                }
                source.enabled = on;
            }
        }
    }
}
