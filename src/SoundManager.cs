/*
 * Central audio player reached through a static Instance. One AudioSource plays short button and
 * event clips, another plays background music, and the mute state persists in PlayerPrefs under
 * "Mute". When _autoPlaySoundFx is set, Awake restores the saved mute state to both sources and
 * every listed sound button, then optionally starts music. Music runs as a chain: a coroutine
 * waits, picks a random clip and plays it, then schedules the next pick after that clip's length,
 * so tracks follow one another indefinitely.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
    private static SoundManager _instance;
    [SerializeField]
    private AudioClip _normalButtonAudioClip;
    [SerializeField]
    private AudioClip _backButtonAudioClip;
    [SerializeField]
    private AudioClip _buyButtonAudioClip;
    [SerializeField]
    private AudioClip _pointsReceivedAudioClip;
    [SerializeField]
    private AudioClip _selectPlayerAudioClip;
    [SerializeField]
    private AudioClip _cantSelectPlayerAudioClip;
    [SerializeField]
    private AudioSource _buttonAudioSource;
    [SerializeField]
    private AudioClip[] _backgroundMusicAudioClips;
    [SerializeField]
    private AudioSource _backgroundMusicAudioSource;
    [SerializeField]
    private SoundButton[] _soundButtons;
    private bool _isMuted;
    [SerializeField]
    private bool _autoPlayBackgroundMusic;
    [SerializeField]
    private bool _autoPlaySoundFx;

    public static SoundManager Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // Each new SoundManager replaces the instance, so the one that woke last wins.
        _instance = this;
        if (_autoPlaySoundFx)
        {
            // Any nonzero stored value means muted; a missing key reads as 0, so a first run
            // starts unmuted.
            _isMuted = PlayerPrefs.GetInt("Mute") == 0 ? false : true;
            SetMuteState(_isMuted);
            if (_autoPlayBackgroundMusic)
            {
                // With a zero delay, the first random track starts almost immediately.
                PlayBackgroundMusic(0);
            }
        }
    }

    void PlayButtonSound(AudioClip audioClip)
    {
        if (_instance == null)
            return;

        if (_buttonAudioSource.isPlaying)
            _buttonAudioSource.Stop();

        _buttonAudioSource.PlayOneShot(audioClip);
    }

    void PlayBackgroundMusicRand(int rand)
    {
        _backgroundMusicAudioSource.clip = _backgroundMusicAudioClips[rand];
        _backgroundMusicAudioSource.Play();
        // Waits the clip's length in seconds before picking again; the same clip can be picked
        // twice in a row.
        PlayBackgroundMusic(_backgroundMusicAudioClips[rand].length);
    }

    private void PlayBackgroundMusic(float delay)
    {
        StartCoroutine(_PlayBackgroundMusic(delay));
    }

    private IEnumerator _PlayBackgroundMusic(float delay)
    {
        yield return new WaitForSeconds(delay);
        // The int overload excludes the upper bound, so every array index is possible.
        var rand = Random.Range(0, _backgroundMusicAudioClips.Length);

        PlayBackgroundMusicRand(rand);
    }

    public void MuteOrUnmuteSound()
    {
        if (_isMuted)
        {
            _isMuted = false;
            PlayerPrefs.SetInt("Mute", 0);
        }
        else
        {
            _isMuted = true;
            PlayerPrefs.SetInt("Mute", 1);
        }

        SetMuteState(_isMuted);

        // Saving right away keeps the toggle even if the app closes before PlayerPrefs would
        // otherwise be written.
        PlayerPrefs.Save();
    }

    private void SetMuteState(bool state)
    {
        for (int i = 0; i < _soundButtons.Length; i++)
        {
            if (state)
            {
                _soundButtons[i].MuteIcon();
            }
            else
            {
                _soundButtons[i].UnMuteIcon();
            }
        }

        // Muting leaves the music running silently, so unmuting resumes mid-track instead of
        // restarting it.
        _backgroundMusicAudioSource.mute = state;
        _buttonAudioSource.mute = state;
    }

    public void PlaySelectPlayerButtonSound()
    {
        PlayButtonSound(_selectPlayerAudioClip);
    }

    public void PlayCantSelectPlayerButtonSound()
    {
        PlayButtonSound(_cantSelectPlayerAudioClip);
    }

    public void PlayNormalButtonSound()
    {
        PlayButtonSound(_normalButtonAudioClip);
    }

    public void PlayBackButtonSound()
    {
        PlayButtonSound(_backButtonAudioClip);
    }

    public void PlayBuyButtonSound()
    {
        PlayButtonSound(_buyButtonAudioClip);
    }

    public void PlayPointsReceivedSound()
    {
        PlayButtonSound(_pointsReceivedAudioClip);
    }
}
