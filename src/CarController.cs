/*
 * Gives each car object a CarInfo, created with it, that holds the car's id.
 */
using System;
using UnityEngine;

[Serializable]
public class CarInfo {
	public string id;
}

public class CarController : MonoBehaviour {
	public CarInfo carInfo = new CarInfo();
}
