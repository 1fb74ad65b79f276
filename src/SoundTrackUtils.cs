/*
 * A single SoundManager instance that persists across scenes and holds the game's music sources
 * and effect clips, with one call per effect or screen track. Awake claims the static instance and
 * makes the menu track the current music. Any later copy finds a different instance in Start and
 * destroys itself. GetInstance searches the scene when no instance has registered yet.
 */
using UnityEngine;

public class SoundTrackUtils : SoundManager
{

    private static SoundTrackUtils ins;

    /// <summary>
    /// Returns null when no such object exists in the scene.
    /// </summary>
    public static SoundTrackUtils GetInstance
    {
        get
        {
            if (ins == null)
            {
                ins = FindObjectOfType<SoundTrackUtils>();
            }

            return ins;
        }
    }

    public AudioSource mainPlayMusic;

    public AudioSource menuMusic;

    public AudioClip clickButton;

    public AudioClip collectCoin;

    public AudioClip collectStar;

    public AudioClip fire;

    public AudioClip playerJump;

    public AudioClip playerWalk;
    public AudioClip bulletReward;
    public AudioClip checkpoint;
    public AudioClip win;
    public AudioClip jump, soundLose;

    void Awake()
    {
        // Survives scene loads; a scene carrying its own copy destroys that copy in Start.
        DontDestroyOnLoad(gameObject);
        if (ins == null) ins = this;
        // Only assigns the source and does not play it, so InitMusic or ChangeMusic decides
        // whether it starts.
        music = menuMusic;
    }

    void Start()
    {
        // A copy that is not the kept instance destroys itself.
        if (GetInstance != this)
        {
            Destroy(gameObject);
        }
    }

    #region sound effect

    public void PlayCollectCoin()
    {
        PlaySound(collectCoin);
    }

    public void PlayCollectStar()
    {
        PlaySound(collectStar);
    }

    public void BulletReward()
    {
        PlaySound(bulletReward);
    }

    public void PlayFire()
    {
        PlaySound(fire);
    }

    public void PlayCheckPoint()
    {
        PlaySound(checkpoint);
    }
    public void PlayButtonClick()
    {
        PlaySound(clickButton);
    }
    #endregion

    #region music
    public void PlayMusicMenuScreen()
    {
        ChangeMusic(menuMusic);
    }

    public void PlayMusicMainGameScreen()
    {
        ChangeMusic(mainPlayMusic);
    }

    /// <summary>
    /// Pauses the track under the win clip at half volume. PauseMusic does nothing while music is
    /// disabled.
    /// </summary>
    public void PlayWin()
    {
        PauseMusic();
        PlaySound(win, 0.5f);
    }

    public void SoundLose()
    {
        PlaySound(soundLose, .6f);
    }
    #endregion


    /// <summary>
    /// Only writes the flag; nothing starts playing here.
    /// </summary>
    public void MusicOn()
    {
        PlayerPrefs.SetInt(SoundManager.MUSIC_KEY, 1);
        PlayerPrefs.Save();
    }

    public void SoundOn()
    {
        PlayerPrefs.SetInt(SoundManager.SOUND_KEY, 1);
        PlayerPrefs.Save();
    }
}
