/*
 * Sets up the menu scene: initialises RenbeDorMain, turns music and sound on at first launch,
 * plays menu music, shows the banner ad and wires the Facebook button. It also shows or hides the
 * help popup and quits the app on Escape.
 */
using UnityEngine;
using Facebook;

public class MenuManager : MonoBehaviour
{
    private static MenuManager ins;

    public static MenuManager GetInstance
    {
        get
        {
            if (ins == null)
            {
                ins = FindObjectOfType<MenuManager>();
            }

            return ins;
        }
    }

    public tk2dButton btnFacebook;

    void Awake () {
        RenbeDorMain.Instance.Init();

        // Only the first launch forces audio on; later launches leave the audio settings untouched
        // here.
        if (GameUtils.IsFirstRun() == true)
        {
            SoundTrackUtils.GetInstance.MusicOn();
            SoundTrackUtils.GetInstance.SoundOn();

            GameUtils.SetFirstRun();
        }

        SoundTrackUtils.GetInstance.PlayMusicMenuScreen();

        Rooster.AdmobManager.Instance.ShowBanner();

		btnFacebook.ButtonDownEvent += FacebookLogin;
	}

	public void FacebookLogin(tk2dButton btnFacebook)
	{
        Application.LoadLevel("MoreGameLandscape");
	}

    public GameObject popupHelp;

    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void ShowHelp()
    {
        popupHelp.SetActive(true);
    }

    public void HideHelp()
    {
        popupHelp.SetActive(false);
    }
}
