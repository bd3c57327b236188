/*
 * Roughly every four seconds, the master client checks each other player's last network activity
 * time. If that time is more than ten seconds old, it sends an RPC to all clients, which destroys
 * that player and its car locally. Offline, the component removes itself in Start.
 */
using UnityEngine;

public class DisconnectedPlayersChecker : Photon.MonoBehaviour
{
		private float counter = 0;
		void Start(){
			if(GameController.isOffline){
				Destroy(this);
				return;
			}
		}
		
		void Update(){

			
			// The counter is reset to zero after passing 4, so any overshoot is dropped and checks
			// land slightly more than four seconds apart.
			counter += Time.deltaTime;	
			
			if (counter > 4)	{
				counter = 0;
				CheckDisconnectedPlayers();	
			}
			
			//DEBUG
			if (Input.GetKeyDown(KeyCode.F) && GameController.instance.OtherPlayers.Count > 1)			{
				PhotonNetwork.Destroy(GameController.instance.OtherPlayers[1].gameObject);
				PhotonNetwork.Destroy(GameController.instance.OtherPlayers[1].myCar.gameObject);
			}
			//END DEBUG		
		}	
		
		private void CheckDisconnectedPlayers(){
			if (PhotonNetwork.isMasterClient) {
					for (int i = GameController.instance.OtherPlayers.Count - 1; i >= 0; i--) {
							if (PhotonNetwork.time - GameController.instance.OtherPlayers [i].lastNetworkActiveTime > 10.0f) {
									Debug.LogWarning ("TRYing destroy");
									// Players are not removed from the list here, so a stale
									// player can be targeted again on later checks.
									photonView.RPC ("DestroyThisPidorgs", PhotonTargets.All, GameController.instance.OtherPlayers [i].photonView.viewID);
							}
					}
			}
		}

		[PunRPC]
		void DestroyThisPidorgs(int viewID, PhotonMessageInfo info){
		// Calls not sent by the master client are ignored, so no other peer can make clients
		// destroy players.
		if (info.sender == null || !info.sender.isMasterClient) {
			return;
		}
		print ("DestroyThisPidorgs");
			PhotonView view = PhotonView.Find (viewID);
			if (view != null) {
					PlayerController player = view.GetComponent<PlayerController> ();
					if (player != null) {
							// Each receiver removes its own copy with plain Destroy, and the car
							// reference is taken from the player before it goes.
							GameObject car = player.myCar.gameObject;
							Destroy (player.gameObject);
							Destroy (car);
					}
			}
		}


}
