/*
 * A Hidden table starts at zero scale and grows to full size over speed seconds when Show is
 * called; a None table ignores Show.
 */
using UnityEngine;
public class GravityTableMain : MonoBehaviour
{
	public enum GravityType
	{
		None,
		Hidden
	}

	public float speed;
	public Vector3 posMove;
	public GravityType gravityType;
	private Transform trans;

	void Awake()
	{
		trans = transform;
		if (gravityType == GravityType.Hidden)
		{
			trans.localScale = Vector3.zero;
		}
	}

	public void Show()
	{
		if (gravityType == GravityType.Hidden)
		{
			ShowTable();
		}
	}

	void ShowTable()
	{
		LeanTween.scale(gameObject, Vector3.one, speed).setEase(LeanTweenType.linear);
	}
}
