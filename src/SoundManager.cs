/*
 * Base control for music and sound effects that stores on/off settings in PlayerPrefs as 1 or 0
 * under two keys. Music goes through a single AudioSource that subclasses assign, and effects play
 * as one-shot clips at the origin. MusicEnable and SoundEnable read the stored flags, so a key
 * that was never set counts as off.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public const string MUSIC_KEY = "castle_music";
	public const string SOUND_KEY = "castle_sound";
	protected AudioSource music;
	
	void Awake()
	{
	}
    /// <summary>
    /// Starting music also saves music as enabled, and StopMusic saves it as disabled.
    /// </summary>
    public void PlayMusic()
    {
        if (music == null)
        {
            return;
        }
        music.Play();
        music.loop = true;
        PlayerPrefs.SetInt(MUSIC_KEY, 1);
        PlayerPrefs.Save();
    }
    public void StopMusic()
    {
        if (music == null)
        {
            return;
        }
        music.Stop();
        PlayerPrefs.SetInt(MUSIC_KEY, 0);
        PlayerPrefs.Save();
    }
    public void PauseMusic()
    {
        if (!MusicEnable)
        {
            return;
        }
        music.Pause();
    }
    /// <summary>
    /// When music is disabled, the new source is only stored, so a later PlayMusic starts it.
    /// </summary>
    public void ChangeMusic(AudioSource audio)
    {
        if (!MusicEnable)
        {
            music = audio;
            return;
        }
        music.Stop();
        music = audio;
        music.Play();
        music.loop = true;
    }
    public void InitMusic()
    {
        if (MusicEnable)
        {
            PlayMusic();
        }
        else
        {
            StopMusic();
        }
    }
    /// <summary>
    /// Acts as a toggle: enabled music is stopped and disabled music is started, and each path
    /// saves the new flag.
    /// </summary>
    public void SaveMusic()
    {
        if (MusicEnable)
        {
            StopMusic();
        }
        else
        {
            PlayMusic();
        }
    }
    /// <summary>
    /// Flips the stored sound flag without calling PlayerPrefs.Save.
    /// </summary>
    public void SaveSound()
    {
        if (SoundEnable)
            PlayerPrefs.SetInt(SOUND_KEY, 0);
        else
            PlayerPrefs.SetInt(SOUND_KEY, 1);
    }
		public void PlaySound(AudioClip clip)
		{			
			if (!SoundEnable) {
				return;				
			}
			PlaySound(clip, 1);
		}
	
		public void PlaySound(AudioClip clip, float volume)
		{
			if (!SoundEnable) {
				return;
				
			}
			AudioSource.PlayClipAtPoint(clip, Vector3.zero, volume);
		}
    public bool MusicEnable
    {
        get
        {
            return PlayerPrefs.GetInt(MUSIC_KEY) == 1;
        }
    }
    public bool SoundEnable
    {
        get
        {
            return PlayerPrefs.GetInt(SOUND_KEY) == 1;
        }
    }
}
