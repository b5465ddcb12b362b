/*
 * Plays the serialized countdown tick and completion clips through MKAudioManager, with one public
 * method per clip.
 */
using TorvaRa;
using UnityEngine;

public class UI_InGame_Countdown : MonoBehaviour
{
    [SerializeField]
    private AudioClip audioCountdownBoop;
    [SerializeField]
    private AudioClip audioCountdownComplete;

    public void PlayCountdownBoop()
    {
        MKAudioManager.Play(audioCountdownBoop);
    }

    public void PlayCountdownComplete()
    {
        MKAudioManager.Play(audioCountdownComplete);
    }
}
