/*
 * Keeps this GameObject alive across scene loads once its Start runs.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour 
{
	void Start () 
	{
		DontDestroyOnLoad(gameObject);
	}
}
