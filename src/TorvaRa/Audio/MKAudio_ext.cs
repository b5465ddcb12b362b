/*
 * Adds a FadeTo extension to AudioSource that moves its volume to a target over time on a
 * coroutine run by CoroutineHelper, then optionally stops or pauses the source. A static map
 * allows at most one fade per source. Starting a new fade stops the running one, and the new fade
 * starts from whatever volume the source has at that moment.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TorvaRa.Audio
{
    // an (extension) class to add extensions to AudioSource
    public static class MKAudioExtensions
    {
        /// <summary>
        /// An entry is added on a source's first fade and never removed. A null value means no fade
        /// is currently running for that source.
        /// </summary>
        private static Dictionary<AudioSource, Coroutine> coroutines = new Dictionary<AudioSource, Coroutine>();

        /// <summary>
        /// Method that fades an audio source to a set volume over a set amount of time
        /// </summary>
        /// <param name="audioSource">The target audio source.</param>
        /// <param name="targetVolume">The target volume.</param>
        /// <param name="time">The time over which to achieve the target volume.</param>
        /// <param name="action">The action to perform after the fade</param>
        /// <example> <code>  this.audioSource.FadeTo(0, 3.0f, AfterFadeAction.Pause);  </code> </example>
        public static void FadeTo(this AudioSource audioSource, float targetVolume, float time, AfterFadeAction action = AfterFadeAction.Nothing)
        {
            if (coroutines.ContainsKey(audioSource))
            {
                if (coroutines[audioSource] != null)
                {
                    CoroutineHelper.Instance.StopCoroutine(coroutines[audioSource]);
                }
            }
            else
            {
                coroutines.Add(audioSource, null);
            }
            // The fade started last owns the slot. A stopped fade never reaches its own clearing
            // step, but this assignment replaces its handle anyway.
            coroutines[audioSource] = CoroutineHelper.Instance.StartCoroutine(FadeToRoutine(audioSource, targetVolume, time, action));
        }

        private static IEnumerator FadeToRoutine(AudioSource audioSource, float targetVolume, float fadeTime, AfterFadeAction action)
        {
            float startVolume = audioSource.volume;
            float time = 0;

            // A fadeTime of zero or less skips the loop, so the volume jumps straight to the
            // target and no division by zero happens.
            while (time < fadeTime)
            {
                // Unscaled time keeps fades running while Time.timeScale is zero. Example: fading
                // from 1 to 0 over 2 seconds, after 0.5 seconds t is 0.25 and the volume is 0.75;
                // Mathf.Lerp clamps t at 1 on an overshooting last frame.
                time += Time.unscaledDeltaTime;
                audioSource.volume = Mathf.Lerp(startVolume, targetVolume, time / fadeTime);
                yield return 0;
            }

            // Sets the exact target so that frame-step rounding cannot leave the volume slightly
            // off.
            audioSource.volume = targetVolume;

            switch (action)
            {
                case AfterFadeAction.Stop:
                    audioSource.Stop();
                    break;
                case AfterFadeAction.Pause:
                    audioSource.Pause();
                    break;
                case AfterFadeAction.Nothing:
                    //Do nothing
                    break;
            }

            if (coroutines.ContainsKey(audioSource))
            {
                coroutines[audioSource] = null;
            }
        }
    }
}
