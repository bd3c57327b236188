/*
 * A static device-strength flag, with isWeak as its plain negation.
 */
using UnityEngine;

public class DeviceFilter : MonoBehaviour {

	public static bool IsStrong;

	public static bool isWeak{
		get { return !IsStrong; }
	}

}
