/*
 * Runs the main game scene. Awake plays the game music, loads the current level's prefabs and
 * requests an interstitial ad. The UI methods toggle the overlay root, the block, and the pause,
 * finish and game-over popups. Other scripts reach this class through GetInstance. The pause
 * button and the countdown timer read endGame, which ShowGameOver sets.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	private static GameManager ins;
	
	public GameObject uiRoot;
	public PopupFinish popupFinish;
	public bool isTesting;
	public GameObject block;
	public GameObject setting;
	public GameObject popupGameover;
	public GameObject timerObj;
	public GameObject life;
	[HideInInspector]
	public bool endGame;
	public GameObject tutorial;
	
	public static GameManager GetInstance
	{
		get
		{
			if (ins == null)
			{
				// Found once by the object name "GameManager" and cached in the static field.
				ins = GameObject.Find("GameManager").GetComponent<GameManager>();
			}
			return ins;
		}
	}
	
	/// <summary>
	/// Counts pause openings; it is static, so Awake resets it for each loaded game.
	/// </summary>
	public static int numberAd = 0;

	void Awake()
	{
		SoundTrackUtils.GetInstance.PlayMusicMainGameScreen();
		
		if (!isTesting)
		{
			var level = GameUtils.GetCurrentLevel();
			// Levels below 10 get a leading zero: level 5 loads "level05" and "TileMap5", and
			// level 12 loads "level12" and "TileMap12".
			GameUtils.LoadPrefab(level < 10 ? "level0" + level : "level" + level, true, false);
			GameUtils.LoadPrefab("TileMap" + level, true, false);
			if (level == 1)
			{
				tutorial.SetActive(true);
			}
		}
		
		numberAd = 0;
		Rooster.Singleton<Rooster.AdmobManager>.Instance.RequestInterstitial();
	}
	
	void Start()
	{
	}
	
	public void FinishGame()
	{
		Rooster.Singleton<Rooster.AdmobManager>.Instance.ShowInterstitial();
		uiRoot.SetActive(true);
		popupFinish.gameObject.SetActive(true);
		popupFinish.Show();
	}
	
	public void ShowBlock()
	{
		block.SetActive(true);
	}
	
	public void HideBlock()
	{
		block.SetActive(false);
	}
	
	public void ShowPauseSetting()
	{
		numberAd++;
		// Every second pause shows an interstitial: the count goes 1, then 2, then resets to 0.
		if (numberAd == 2)
		{
			Rooster.Singleton<Rooster.AdmobManager>.Instance.ShowInterstitial();
			numberAd = 0;
		}
		
		ShowBlock();
		uiRoot.SetActive(true);
		setting.SetActive(true);
	}

	public void HidePauseSetting()
	{
		HideBlock();
		setting.SetActive(false);
		uiRoot.SetActive(false);
		// numberAd is 0 here only right after this class has shown an ad, so a replacement is
		// requested at that point.
		if (numberAd == 0)
		{
			Rooster.Singleton<Rooster.AdmobManager>.Instance.RequestInterstitial();
		}
	}
	
	public void ShowGameOver()
	{
		Rooster.Singleton<Rooster.AdmobManager>.Instance.ShowInterstitial();
		endGame = true;
		uiRoot.SetActive(true);
		// The popup and the lose sound wait 1 s, while the overlay root and endGame change at
		// once.
		LeanTween.delayedCall(1, () => {
			popupGameover.SetActive(true);
			
			SoundTrackUtils.GetInstance.SoundLose();
		});
	}
	
	public void OnClickMenu()
	{
		// Levels 2, 4 and 6 also open the GooglePlus2x prompt before leaving.
		if (GameUtils.GetCurrentLevel() == 2 || GameUtils.GetCurrentLevel() == 4 || GameUtils.GetCurrentLevel() == 6)
		{
			GooglePlus2x.showGooglePlus("com.example.platformgame");
		}
		Rooster.Singleton<Rooster.AdmobManager>.Instance.ShowInterstitial();
		Application.LoadLevel("MenuScene");
	}

	public void OnClicReplay()
	{
		Application.LoadLevel("MainGame");
	}
}
