/*
 * Starts loading Level1 in the background on Start; loadOp exposes the load and the coroutine logs
 * when it finishes.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour
{
	public int counter;

	public AsyncOperation loadOp;
	
	void Start () 
	{
		StartCoroutine(LoadGameLevel());
	}
	
	IEnumerator LoadGameLevel()
	{
		loadOp = Application.LoadLevelAsync("Level1");
		yield return loadOp;
		Debug.Log("Loading complete");
	}
}
