/*
 * Plays background music on two looping sources, so a new track can cross-fade over the old one.
 * Sound effects play from a growing pool of sources that are reused once idle. Music and effects
 * go through separate mixer groups, whose exposed volume parameters the mute flags set. Pause
 * moves playing effects out of the pool into a paused list so they are not reused, and UnPause
 * returns them. Awake must run before any play method, since it creates the sources and lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Class that controls the background music and sound effects in the Cafe
/// </summary>
public class AudioController : MonoBehaviour
{
    // Singleton variable
    private static AudioController _instance;
    
    AudioSource _prevSource;                    //!< Previous music audio source
    AudioSource _currSource;                    //!< Current music audio source
    List<AudioSource> _sfxSources;              //!< One-shot sound effect audio sources
    List<AudioSource> _sfxPausedSources;        //!< List of paused sound effects

    bool _isPaused;                               //!< True if currently paused, False otherwise

    [SerializeField] AudioMixer _mixer;         //!< Singleton audio mixer
    AudioMixerGroup _musicGroup;                //!< Audio mixer group for all music
    AudioMixerGroup _sfxGroup;                  //!< Audio mixer group for all sound effects

    bool musicOn = true;
    public bool isMusicOn
    {
        get
        {
            return musicOn;
        }
        set
        {
            // The setter pushes the level to the exposed mixer parameter at once, so setting the
            // flag mutes or restores the whole music group.
            float decibel = NO_MUTE_DB;
            if (!value)
            {
                decibel = MUTE_CUTOFF_DB;   // Smaller than -80dB completely turns volume off
            }
            _mixer.SetFloat(MUSIC_VOLUME_PARAM, decibel);
            musicOn = value;
        }
    }

    bool sfxOn = true;
    public bool isSfxOn
    {
        get
        {
            return sfxOn;
        }
        set
        {
            float decibel = NO_MUTE_DB;
            if (!value)
            {
                decibel = MUTE_CUTOFF_DB;   // Smaller than -80dB completely turns volume off
            }
            _mixer.SetFloat(SOUND_EFFECT_VOLUME_PARAM, decibel);
            sfxOn = value;
        }
    }

    static readonly float MUTE_CUTOFF_DB = -80.0f;
    static readonly string MUSIC_VOLUME_PARAM = "Music Volume";
    static readonly string SOUND_EFFECT_VOLUME_PARAM = "Sound Effects Volume";
    static readonly float NO_MUTE_DB = 0.0f;

    public static AudioController Instance
    {
        get
        {
            // Found by scene search on first use and cached; it stays null if no instance exists
            // in the scene.
            if (_instance == null)
            {
                _instance = FindObjectOfType<AudioController>();
            }

            return _instance;
        }
    }

    // Unity methods
    protected virtual void Awake()
    {
        _isPaused = false;
        
        // Subscribe to the mixer's music group
        var musicGroups = _mixer.FindMatchingGroups("Music");
        // Takes the first group whose path matches; the mixer must contain Music and Sound Effects
        // groups, or indexing the empty result throws.
        _musicGroup = musicGroups[0];
        var sfxGroups = _mixer.FindMatchingGroups("Sound Effects");
        _sfxGroup = sfxGroups[0];
        
        // Create the audio sources
        GameObject src1 = new GameObject("AudioSource1");
        // Sources live on MasterController's object, so that singleton must be available when
        // Awake runs.
        src1.transform.parent = Singleton<MasterController>.Instance.gameObject.transform;

        _prevSource = src1.AddComponent<AudioSource>();
        _prevSource.loop = true;
        _prevSource.outputAudioMixerGroup = _musicGroup;

        GameObject src2 = new GameObject("AudioSource2");
        src2.transform.parent = Singleton<MasterController>.Instance.gameObject.transform;

        _currSource = src2.AddComponent<AudioSource>();
        _currSource.loop = true;
        _currSource.outputAudioMixerGroup = _musicGroup;

        _sfxSources = new List<AudioSource>();
        _sfxPausedSources = new List<AudioSource>();
    }

    void Start()
    {
        // Re-assigning the flags pushes their current values into the mixer, since the fields
        // alone do not touch it.
        isSfxOn = sfxOn;
        isMusicOn = musicOn;
    }
    
    // Interface methods
    /// <summary>
    /// Plays a continuous clip
    /// </summary>
    /// <param name="clip">Clip to play</param>
    /// <param name="fadeTime">Seconds to cross-fade between existing playing clip</param>
    /// <param name="matchTime">Set to true to match play time between this clip and the existing one</param>
    /// <param name="loop">True for a looping clip</param>
    /// <param name="volume">Volume amount to play this clip</param>
    public void PlayClip(AudioClip clip, float fadeTime = 1f, bool matchTime = false, bool loop = false, float volume = 0.5f)
    {
        // Existing clip hasn't been played yet, just start to play
        if (_currSource.clip == null)
        {
            // First play after startup, or after StopAudio with no fade: the clip is assigned at
            // the requested volume without a fade and played at once unless audio is paused.
            _currSource.clip = clip;
            _currSource.volume = volume;
            if (!_isPaused)
            {
                _currSource.Play();
            }
        }
        // Clip is already playing, restart it
        else if (_currSource.clip == clip && _currSource.isPlaying && _currSource.volume != 0)
        {
            // Same clip already audible: it restarts from the beginning instead of cross-fading to
            // itself. A zero volume, as after a faded StopAudio, falls through to the cross-fade
            // branch instead.
            Debug.Log("instaplay "+_currSource.clip.name);
            _currSource.Stop();
            _currSource.Play();
            _currSource.volume = volume;
        }
        // A different clip playing, perform cross-fade
        else
        {
            // Stops running tweens first, so an unfinished fade cannot keep changing either
            // source's volume after the swap.
            iTween.Stop(_prevSource.gameObject);
            iTween.Stop(_currSource.gameObject);

            // Swaps roles so the playing track becomes the previous source; the two sources
            // alternate on every cross-fade.
            AudioSource temp = _prevSource;
            _prevSource = _currSource;
            _currSource = temp;

            // The outgoing track always fades from 0.3 to 0 over fadeTime, whatever its volume
            // was.
            _prevSource.volume = 0.3f;
            iTween.AudioTo(_prevSource.gameObject, 0, _prevSource.pitch, fadeTime);

            _currSource.Stop();
            _currSource.clip = clip;
            _currSource.loop = loop;

            // Match play time of existing playing clip
            if (matchTime)
            {
                _currSource.time = _prevSource.time;
            }

            if (!_isPaused && _currSource != null)
            {
                if (!matchTime)
                {
                    _currSource.time = 0;
                }
                _currSource.Play();
            }

            // The incoming track starts silent and rises to the requested volume over the same
            // fadeTime; with fadeTime 1 and volume 0.5, the tracks trade levels in one second.
            _currSource.volume = 0;
            iTween.AudioTo(_currSource.gameObject, volume, _currSource.pitch, fadeTime);
        }

    }

    /// <summary>
    /// Stop both background music
    /// </summary>
    /// <param name="fadeTime">Time to cross-fade to 0 volume</param>
    public void StopAudio(float fadeTime = 1.0f)
    {
        // No fade option
        if (fadeTime == 0)
        {
            iTween.Stop(_prevSource.gameObject);
            iTween.Stop(_currSource.gameObject);

            // Clearing both clips makes the next PlayClip take the first branch and start without
            // a fade.
            _currSource.clip = null;
            _prevSource.clip = null;
            _currSource.volume = 0;
            _prevSource.volume = 0;
            _currSource.Stop();
            _prevSource.Stop();
        }
        // Fade out both tracks to 0 volume
        else
        {
            // Fading leaves both clips assigned and the sources playing at zero volume.
            iTween.AudioTo(_currSource.gameObject, 0, _currSource.pitch, fadeTime);
            iTween.AudioTo(_prevSource.gameObject, 0, _prevSource.pitch, fadeTime);
        }

    }

    /// <summary>
    /// Stop any one shot clips that are playing
    /// One shot SFX usually don't have cause a big issue is not stopped. This is more here for music.
    /// </summary>
    /// <param name="clip">Clip to stop</param>
    /// <param name="fadeTime">Time to cross-fade to 0 volume</param>
    public void StopOneShot(AudioClip clip, float fadeTime = 0.0f)
    {
        for (int i = 0; i < _sfxSources.Count; i++)
        {
            // Matches by clip reference; paused sources are outside the pool and are skipped.
            if (_sfxSources[i].clip == clip)
            {
                iTween.Stop(_sfxSources[i].gameObject);
                
                // No fade option
                if (fadeTime == 0)
                {
                    // Silences the source rather than stopping it, so it keeps playing and is not
                    // reused until its clip ends.
                    _sfxSources[i].volume = 0;
                }
                // Fade out to 0 volume
                else
                {
                    iTween.AudioTo(_sfxSources[i].gameObject, 0, _sfxSources[i].pitch, fadeTime);
                }
            }
        }
    }

    /// <summary>
    /// Pauses all audio sources
    /// </summary>
    public void Pause()
    {
        _currSource.Pause();
        _prevSource.Pause();

        // Add only the paused one shot sources to the separate containter
        foreach (var src in _sfxSources)
        {
            if (src.isPlaying)
            {
                _sfxPausedSources.Add(src);
            }
        }

        // Pause them
        foreach (var src in _sfxPausedSources)
        {
            // Removal happens in a second loop because changing _sfxSources while enumerating it
            // would throw. Taking paused sources out keeps PlayOneShotClip from reusing them,
            // since a paused source reports not playing.
            src.Pause();
            _sfxSources.Remove(src);
        }

        _isPaused = true;
    }

    /// <summary>
    /// Unpauses all audio sources
    /// </summary>
    public void UnPause()
    {
        _currSource.UnPause();
        _prevSource.UnPause();

        foreach (var src in _sfxPausedSources)
        {
            src.UnPause();
            // Paused sources return to the pool, so they can be reused and stopped again.
            _sfxSources.Add(src);
        }

        _sfxPausedSources.Clear();

        _isPaused = false;
    }

    /// <summary>
    /// Play a one shot audio clip
    /// </summary>
    /// <param name="clip">Clip to play</param>
    /// <param name="isLooping">Sets where to loop this clip</param>
    /// <param name="volume">Volume of the clip</param>
    /// <param name="minOverlapTime">Skips overlapping of same sfx until new sfx reaches this time limit</param>
    /// <returns>AudioSource that clip is playing from</returns>
    public AudioSource PlayOneShotClip(AudioClip clip, bool isLooping = false, float volume = 1.0f, float minOverlapTime = 0)
    {
        // With a positive minOverlapTime, a source playing the same clip whose playback position
        // is below that time is returned instead; with 0.2, a copy at 0.1 seconds blocks the new
        // one and a copy at 0.3 does not.
        if( minOverlapTime > 0 )
        {
            foreach( var src in _sfxSources )
            {
                if( src.isPlaying && src.clip == clip && src.time < minOverlapTime )
                {
                    Debug.Log( "Don't overlap SFX " + clip.name );
                    return src;
                }
            }
        }
        
        // Check if any SFX source is open and plays
        foreach (var src in _sfxSources)
        {
            // Reuses the first idle pooled source, overwriting its clip, volume and loop setting.
            if (!src.isPlaying)
            {
                src.clip = clip;
                src.volume = volume;
                src.loop = isLooping;
                src.Play();
                return src;
            }
        }
        
        
        // No SFX source open or playing, create a new one
        GameObject src1 = new GameObject("AudioOneShot");
        // The pool only grows: each new source is added and kept for later reuse.
        src1.transform.parent = Singleton<MasterController>.Instance.gameObject.transform;

        AudioSource newSrc = src1.AddComponent<AudioSource>();
        newSrc.loop = isLooping;
        newSrc.clip = clip;
        newSrc.volume = volume;
        newSrc.Play();
        // Only newly created sources get the effects group assigned here; reused ones already
        // carry it.
        newSrc.outputAudioMixerGroup = _sfxGroup;

        _sfxSources.Add(newSrc);

        return newSrc;
    }

    /// <summary>
    /// Stops the playing of all one shot clips
    /// </summary>
    public void StopOneShotClips()
    {
        // Stop all one shot playing sources
        foreach (var src in _sfxSources)
        {
            // Only pooled sources stop; effects paused by Pause are outside the pool and stay
            // paused.
            src.Stop();
        }
    }

    /// <summary>
    /// Stop all playing audio
    /// </summary>
    public void StopAllAudio()
    {
        _currSource.Stop();
        _prevSource.Stop();
        StopOneShotClips();
    }
}
