// Stand-in for Photon PUN: one room on this machine with no server; an RPC runs at once on the view's object.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Photon {
	public class MonoBehaviour : UnityEngine.MonoBehaviour {
		public PhotonView photonView => GetComponent<PhotonView>();
	}
}

public class PunRPC : Attribute { }

public enum PhotonTargets { All }

public class PhotonPlayer {
	public bool isMasterClient;
}

public class PhotonMessageInfo {
	public PhotonPlayer sender;
}

public class PhotonView : Photon.MonoBehaviour {
	public int viewID;
	public bool isMine;

	public static PhotonView Find(int viewID) =>
		UnityEngine.Object.FindObjectsOfType<PhotonView>(true).FirstOrDefault(v => v.viewID == viewID);

	/// <summary>
	/// Invokes the method only on this object's components; PUN also sends it to the other clients
	/// in the room.
	/// </summary>
	public void RPC(string methodName, PhotonTargets target, params object[] parameters) {
		foreach (var c in gameObject.components.ToArray()) {
			var method = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null || !method.IsDefined(typeof(PunRPC))) continue;
			var info = method.GetParameters().LastOrDefault()?.ParameterType == typeof(PhotonMessageInfo);
			method.Invoke(c, info ? parameters.Append(new PhotonMessageInfo { sender = PhotonNetwork.player }).ToArray() : parameters);
		}
	}
}

public static class PhotonNetwork {
	// The local player: master client unless set otherwise.
	public static PhotonPlayer player = new PhotonPlayer { isMasterClient = true };

	public static bool isMasterClient => player.isMasterClient;

	/// <summary>
	/// Local game time here, not PUN's server-synced time.
	/// </summary>
	public static double time => Time.time;

	public static void Destroy(GameObject targetGo) => UnityEngine.Object.Destroy(targetGo);
}
