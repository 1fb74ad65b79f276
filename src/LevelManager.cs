/*
 * Builds the level-select screen: Awake calls GameUtils.PassBeginLevel and shows a banner ad, and
 * Start fills the grid with one item per level plus a final "Comming soon..." item. The items
 * start at zero scale. Half a second later they spring to full size, and the first
 * GameUtils.GetLevel() of them are opened.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
	public ItemLevel level;
	public UIGrid gridLevel;
	private int numberLevel = 16;
	public List<ItemLevel> list = new List<ItemLevel>();
	 
	private static LevelManager ins;
	
	public static LevelManager GetInstance
	{
		get
		{
			if (ins == null)
			{
				ins = FindObjectOfType<LevelManager>();
			}
			return ins;
		}
	}


	void Awake()
	{
		GameUtils.PassBeginLevel();
		Rooster.Singleton<Rooster.AdmobManager>.Instance.ShowBanner();
	}

	void Start()
	{
		// Runs numberLevel + 1 times: with 16 this builds ids 1 to 17, and id 17 is the
		// placeholder.
		for (int i = 0; i < numberLevel + 1; i++)
		{
			var obj = NGUITools.AddChild(gridLevel.gameObject, level.gameObject);
			var itemLevel = obj.GetComponent<ItemLevel>();
			itemLevel.levelId = i + 1;
			itemLevel.txtLevel.text = "Level " + itemLevel.levelId;
            itemLevel.txtTimer.text = StringUtils.ConvertSecondToTimer((int) GameUtils.GetTimer(itemLevel.levelId)) + "s";
			list.Add(itemLevel);
			obj.transform.localScale = Vector3.zero;
			if (i == numberLevel)
			{
				itemLevel.isCommingSoon = true;
				itemLevel.txtTimer.text = "Comming soon...";
			}
		}
		gridLevel.repositionNow = true;

		LeanTween.delayedCall(0.5f, () => {
			foreach (var l in list)
			{
				LeanTween.scale(l.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeSpring);
			}
			for (int i = 0; i < GameUtils.GetLevel(); i++)
			{
				// GetLevel acts as a count here: a value of 3 opens the items with ids 1, 2 and 3.
				list.ElementAt(i).Open();
			}
		});
		 
	}

	public void OnClickBack()
	{
		Application.LoadLevel("MenuScene");
	}
}
