using UnityEngine;

public class PlayerController : Photon.MonoBehaviour {
	public CarController myCar;
	// PhotonNetwork.time when this player was last heard from.
	public double lastNetworkActiveTime;

	void Start () {
		lastNetworkActiveTime = PhotonNetwork.time;
		if (!photonView.isMine) {
			GameController.instance.OtherPlayers.Add(this);
		}
	}

	void OnDestroy () {
		GameController.instance.OtherPlayers.Remove(this);
	}
}
