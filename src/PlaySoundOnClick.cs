/*
 * Plays the assigned clip through MKAudioManager whenever PlaySound is called.
 */
using UnityEngine;
using TorvaRa;

public class PlaySoundOnClick : MonoBehaviour 
{
    public AudioClip sound;

    public void PlaySound()
    {
        MKAudioManager.Play(sound);
    }
}
