/*
 * Owns the scene's audio. It applies the saved isSoundOff mute state to every source in
 * _AudioSources, starts and stops the looping sources for the engines, car crusher and crane, and
 * plays one-shot clips on the camera's source. The engine, crusher and crane methods all route
 * through PlaySound, so repeated calls with true do not restart a source.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public GameObject Camera;
    public AudioSource[] _AudioSources;

    public AudioSource CarEngineAudioSource;
    public AudioSource TruckEngineAudioSource;
    public AudioSource CarCrushingAudioSource;
    public AudioSource CraneOperatingAudioSource;

    [HideInInspector]
    public AudioSource _AudioSource;

    public AudioClip AchievementSound;
    public AudioClip LevelCompleteClip;
    public AudioClip CarCrusherOn;
    public AudioClip CraneMove;
       

   
	// Use this for initialization
	void Start () {
		
        // Script to be attached to game object
        _AudioSource = Camera.GetComponent<AudioSource>();

        if (PlayerPrefs.GetInt("isSoundOff") == 0)
        {
            MuteSounds(false);
        }
        else if (PlayerPrefs.GetInt("isSoundOff") == 1)
        {
            MuteSounds(true);
        }
    }

    public void MuteSounds(bool shouldMute)
    {
        // Only sources listed in _AudioSources are affected.
        for (int i = 0; i < _AudioSources.Length; i++)
        {
            _AudioSources[i].mute = shouldMute;
        }
    }


    /// <summary>
    /// Sets _source to shouldMute and every other listed source to the opposite, so MuteSound(x,
    /// false) unmutes x and mutes the rest.
    /// </summary>
    public void MuteSound(AudioSource _source, bool shouldMute)
    {
        for (int i = 0; i < _AudioSources.Length; i++)
        {
            if (_source == _AudioSources[i])
            {
                _AudioSources[i].mute = shouldMute;
            }
            else
            {
                _AudioSources[i].mute = !shouldMute;
            }
        }
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void PlayCraneOperateSound(bool shouldPlay)
    {
        Debug.Log("hujdjdjdxyxyxyxyxyxyx:" +shouldPlay);
        PlaySound(CraneOperatingAudioSource, shouldPlay);
    }

    public void PlayCarEngineSound(bool shouldPlay)
    {
        PlaySound(CarEngineAudioSource, shouldPlay);
    }

    public void PlayTruckEngineSound(bool shouldPlay)
    {
        PlaySound(TruckEngineAudioSource, shouldPlay);
    }

    public void CarCrusherSound(bool shouldPlay)
    {
        PlaySound(CarCrushingAudioSource, shouldPlay);
    }

    public void SetAchievementSound()
    {
        SetClip(AchievementSound);
    }

    public void SetLevelCompleteSound()
    {
        Debug.Log("More no: " + LevelCompleteClip.name);

        // set initial clip
        SetClip1(LevelCompleteClip);
        // Leaves only the camera source audible while the level-complete clip plays, provided that
        // source is in _AudioSources.
        MuteSound(_AudioSource, false);
    }


    public void SetClip(AudioClip _clip)
    {
        _AudioSource.PlayOneShot(_clip);
    }

    public void SetClip1(AudioClip _clip)
    {
        // The clip is also assigned, so a later Play on this source would replay it.
        _AudioSource.clip = _clip;
        _AudioSource.PlayOneShot(_clip);
    }

    public void PlaySound(AudioSource _source, bool shouldPlay)
    {
        Debug.Log("hujdjdjd:" + shouldPlay);
        Debug.Log("hujdjdjd:" + _source);
        if (shouldPlay)
        {
            // Skipping Play while already playing keeps a per-frame caller from restarting the
            // sound each frame.
            if (!_source.isPlaying)
            {
                _source.Play();
            }
        }
        else
        {
            _source.Stop();
        }
    }
    
}
