/*
 * The luggage stack sounds: a piece moving, turning, landing and rows clearing. A sound left
 * unset is skipped.
 */
using TorvaRa;
using UnityEngine;

namespace Callarix.Tetris
{
    public class AudioManager : MonoBehaviour
    {
        [SerializeField] private AudioClip moveSound;
        [SerializeField] private AudioClip rotateSound;
        [SerializeField] private AudioClip landSound;
        [SerializeField] private AudioClip clearRowSound;

        public void PlayMove()
        {
            Play(moveSound);
        }

        public void PlayRotate()
        {
            Play(rotateSound);
        }

        public void PlayLand()
        {
            Play(landSound);
        }

        public void PlayClearRow()
        {
            Play(clearRowSound);
        }

        private void Play(AudioClip clip)
        {
            if (clip != null)
                MKAudioManager.Play(clip);
        }
    }
}
