using UnityEngine;

/// <summary>
/// Holds the game's current mode and the look sensitivity that DCWController reads.
/// </summary>
public class GameManager : MonoBehaviour
{
	public enum GameMode { Running, Paused }

	public GameMode currentMode = GameMode.Running;
	public float lookSensativity = 1.0f;
}
