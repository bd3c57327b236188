/*
 * Marks a gun object with its id.
 */
using UnityEngine;

public class GunController : MonoBehaviour {
	public string gunID;
}
