/*
 * Loads, at start, the scene named by the LevelToLoadNow player preference.
 */
using UnityEngine;
using System.Collections;

using System;

[Serializable]
public class Loading : MonoBehaviour
{
	private string levelToLoad;
	
	public IEnumerator Start()
	{
	levelToLoad = PlayerPrefs.GetString("LevelToLoadNow");
	AsyncOperation asyncs = Application.LoadLevelAsync(levelToLoad);	
	// Suspends this coroutine until the asynchronous load finishes.
	yield return asyncs;
	}
	
	public void Update()
	{
	}
}
