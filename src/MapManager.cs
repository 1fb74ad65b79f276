/*
 * Keeps per-map state and HUD. Awake counts tagged coins, stars and keys as totals, binds HUD text
 * meshes by object name, sets the first checkpoint at the player, and picks countdown or life
 * mode. Start runs an elapsed-seconds timer and, in countdown mode, a timer that ends the game at
 * zero. The Update and Sub methods each change one counter and rewrite its label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class MapManager : MonoBehaviour
{
	private GateFinish gateFinish;
	private static MapManager ins;
	public GameType gameType;
	
	[HideInInspector]
	public int numberKey;
	[HideInInspector]
	public int numberCoin;
	[HideInInspector]
	public int numberStar;
	/// <summary>
	/// Goes up and down through UpdateBullet and SubBullet; HasBullet is true only above zero.
	/// </summary>
	private int numberBullet;
	[HideInInspector]
	public int _coin;
	[HideInInspector]
	public int _star;
	private int _key;
	[HideInInspector]
	public tk2dTextMesh txtKey;
	[HideInInspector]
	public tk2dTextMesh txtNumberCoin;
	[HideInInspector]
	public tk2dTextMesh txtNumberStar;
	[HideInInspector]
	public tk2dTextMesh txtNumberBullet;
	[HideInInspector]
	public tk2dTextMesh txtTimer;
	[HideInInspector]
	public tk2dTextMesh txtLife;
	[HideInInspector]
	public CharacterAI player;
	
	[HideInInspector]
	public int timer;
	/// <summary>
	/// Seconds remaining in countdown mode, set in the Inspector and decremented once per second.
	/// </summary>
	public int countdownTimer;
	
	/// <summary>
	/// Lives in Normal mode; IsDie becomes true once UpdateLife brings the total to 0 or below,
	/// e.g. 5 plus -5.
	/// </summary>
	private int numberLife = 5;
	
	public enum GameType
	{
		Normal,
		CountDownTimer
	}

	public static MapManager GetInstance
	{
		get
		{
			if (ins == null)
			{
				ins = GameObject.Find("MapManager").GetComponent<MapManager>();
			}
			return ins;
		}
	}

	public Vector3 posCheckPoint { get; set; }

	void Awake()
	{
		txtNumberCoin = GameObject.Find("TxtNumberCoin").GetComponent<tk2dTextMesh>();
		txtNumberStar = GameObject.Find("TxtNumberStar").GetComponent<tk2dTextMesh>();
		txtNumberBullet = GameObject.Find("TxtNumberBullet").GetComponent<tk2dTextMesh>();
		txtKey = GameObject.Find("TxtNumberKey").GetComponent<tk2dTextMesh>();
		// The totals come from tag counts taken in Awake, so tagged objects created later are not
		// counted.
		_coin = GameObject.FindGameObjectsWithTag(Tags.COIN).Length;
		_star = GameObject.FindGameObjectsWithTag(Tags.STAR).Length;
		_key = GameObject.FindGameObjectsWithTag(Tags.KEY).Length;
		gateFinish = FindObjectOfType<GateFinish>();
		player =  FindObjectOfType<CharacterAI>();

		txtKey.text = numberKey + "/" + _key;
		txtNumberCoin.text = numberCoin + "/" + _coin;
		txtNumberStar.text = numberStar + "/" + _star;

		// posCheckPoint defaults to zero, so a player starting at x 0, y 0 leaves it unchanged; no
		// callback is passed.
		CheckPoint(player.transform.position, null);

		if (gameType == GameType.CountDownTimer)
		{
			txtTimer = GameObject.Find("TxtTimer").GetComponent<tk2dTextMesh>();
			GameManager.GetInstance.timerObj.SetActive(true);
		}
		else
		{
			GameManager.GetInstance.timerObj.SetActive(false);
			GameManager.GetInstance.life.SetActive(true);
			txtLife = GameObject.Find("TxtLife").GetComponent<tk2dTextMesh>();
			txtLife.text = this.numberLife.ToString();
		}
	}

	void Start()
	{
		StartCoroutine("CountTimer");
		if (gameType == GameType.CountDownTimer)
		{
			StartCoroutine("CountDownTimer");
		}
	}

	IEnumerator CountTimer()
	{
		while (true)
		{
			yield return new WaitForSeconds(1);
			timer++;
		}
	}

	IEnumerator CountDownTimer()
	{
		while (true)
		{
			yield return new WaitForSeconds(1);
			countdownTimer--;
			txtTimer.text = StringUtils.ConvertSecondToTimer(countdownTimer);
			// At 0 or below, while the game is still running, this blocks input, shows game over
			// and stops both timers; endGame prevents a second game over.
			if (countdownTimer <= 0 && !GameManager.GetInstance.endGame)
			{
				GameManager.GetInstance.ShowBlock();
				GameManager.GetInstance.ShowGameOver();
				StopAllCoroutines();
			}
		}
	}

	public void OpenGateFinish()
	{
		gateFinish.Open();
	}

	public void UpdateKey()
	{
		numberKey++;
		txtKey.text = numberKey + "/" + _key;
	}

	public void UpdateCoin()
	{
		numberCoin++;
		txtNumberCoin.text = numberCoin + "/" + _coin;
	}

	public void UpdateStar()
	{
		numberStar++;
		txtNumberStar.text = numberStar + "/" + _star;
	}

	public void UpdateBullet()
	{
		numberBullet++;
		txtNumberBullet.text = numberBullet.ToString();
	}

	public void SubBullet()
	{
		numberBullet--;
		txtNumberBullet.text = numberBullet.ToString();
	}
	
	public void UpdateLife(int life)
	{
		numberLife += life;
		txtLife.text = numberLife.ToString();
	}
	
	public bool IsDie
	{
		get { return numberLife <= 0; }
	}

	public void CheckPoint(Vector3 pos, Action callback)
	{
		// Compares only x and y; a position that matches the current checkpoint in both is
		// ignored, and its callback does not run.
		if (posCheckPoint.x == pos.x && posCheckPoint.y == pos.y)
			return;
		
		posCheckPoint = pos;
		
		if (callback != null)
		{
			callback();
		}
	}

	public bool IsFinish()
	{
		// True once collected keys equal the number of Key-tagged objects found in Awake; with no
		// keys, both are 0 and this is true immediately.
		return numberKey == _key;
	}

	public bool HasBullet
	{
		get { return numberBullet > 0; }
	}

}
