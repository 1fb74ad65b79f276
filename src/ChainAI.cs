/*
 * Shrinks a Hidden chain to zero scale at start until Show grows it to full size over half a
 * second; None chains stay as placed and ignore Show.
 */
using UnityEngine;

public class ChainAI : MonoBehaviour
{
	public ChainType type;

	void Start()
	{
		if (type == ChainType.Hidden)
		{
			transform.localScale = Vector3.zero;
		}
	}

	public void Show()
	{
		if (type == ChainType.Hidden)
		{
			LeanTween.scale(gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.linear);
		}
	}

	public enum ChainType
	{
		None,
		Hidden
	}
}
