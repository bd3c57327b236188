/*
 * Exposes the game window's canvas through a static instance set in Awake.
 */
using UnityEngine;

public class GameWindow : MonoBehaviour {
	public static GameWindow instance;
	public Canvas gameWindowCanvas;

	void Awake () {
		instance = this;
	}
}
