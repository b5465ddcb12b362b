/*
 * Runs an endless, randomly timed fireworks show. Each launcher gets its own coroutine loop, which
 * fires it at a random position, plays a random explosion sound after a delay, and repeats while
 * the launcher's object is active.
 */
using System.Collections;
using System.Collections.Generic;
using TorvaRa;
using UnityEngine;

public class FireWorksManager : MonoBehaviour
{
    [SerializeField]
    private Vector2 delayOnFire;

    [SerializeField]
    private float delayAfterFire;

    [SerializeField]
    private float delayOnSound;

    [SerializeField]
    private AudioClip[] fireworkExplosions;

    [SerializeField]
    private AudioSource audioSource;

    [SerializeField]
    private Transform[] fireworksPositions;

    [SerializeField]
    private ParticleSystem[] fireworkLaunchers;

    public void Awake()
    {
        foreach (var firework in fireworkLaunchers)
        {
            // Autoplay, looping and start delay are cleared, so only the coroutine decides when
            // each launcher fires.
            firework.playOnAwake = false;
            firework.loop = false;
            firework.startDelay = 0f;
            firework.Stop();
            StartCoroutine(LaunchFireWork(firework));
        }
    }

    private void Update()
    {
        // The audio source follows the sound-effects setting only once a MasterController exists.
        if (Singleton<MasterController>.Instance != null)
        {
            audioSource.enabled = MKAudioManager.SoundEffectsEnabled;
        }
    }

    private IEnumerator LaunchFireWork(ParticleSystem firework)
    {
        // Float Random.Range includes both ends, so with delayOnFire set to (1, 3) the wait is
        // anywhere from 1 to 3 seconds.
        yield return new WaitForSeconds(Random.Range(delayOnFire.x, delayOnFire.y));
        
        firework.transform.position = fireworksPositions[Random.Range(0, fireworksPositions.Length)].position;
        firework.Play();
        yield return new WaitForSeconds(firework.startLifetime);

        // The sound runs in its own coroutine, so delayOnSound does not lengthen the launch loop.
        StartCoroutine(PlaySoundAfterDelay(fireworkExplosions[Random.Range(0, fireworkExplosions.Length)], delayOnSound));

        yield return new WaitForSeconds(delayAfterFire);
        
        if (firework.gameObject.activeSelf)
        {
            StartCoroutine(LaunchFireWork(firework));
        }
    }

    private IEnumerator PlaySoundAfterDelay(AudioClip sound, float delay)
    {
        yield return new WaitForSeconds(delay);

        audioSource.PlayOneShot(sound);
    }
}
