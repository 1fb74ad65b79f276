/*
 * Waits 3.5 s after Start, then loads the "MainGame" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class LoadingManager : MonoBehaviour
{
	void Awake()
	{
	}

	void Start()
	{
		StartCoroutine("Loading");
	}

	IEnumerator Loading()
	{
		yield return new WaitForSeconds(3.5f);
		Application.LoadLevel("MainGame");
	}
}
