/*
 * Holds camera mode, main camera and other players; each Awake makes that object the static
 * instance, so the latest one wins.
 */
using System.Collections.Generic;
using UnityEngine;

public enum CameraMode { FPS, TPS }

public class GameController : MonoBehaviour {
	public static GameController instance;
	public static bool isOffline;

	public CameraMode cameraMode;
	public Camera mainCamera;
	public List<PlayerController> OtherPlayers = new List<PlayerController>();

	void Awake () {
		instance = this;
	}
}
