/*
 * Keeps the scene-assigned catalog of cars, guns, cosmetics and wheels as one persistent
 * singleton, with lookups by id. Awake replaces each car and car-gun id with the id read from its
 * prefab's component. On first launch it then gives the player the first entry of several
 * categories through LocalStore and StorageController. It also hands out bot names from a pool,
 * marking each one taken until ResetBotNames frees them all.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One catalog entry. Its id is the key used by every lookup and every storage call.
/// </summary>
[Serializable]
public class GoodItem {
	public string id;
	public string name;
	public GameObject prefab;
	public int price;
	public Sprite icon;
}

public class DataModel : MonoBehaviour {
	public static DataModel instance;

	public GoodItem[] Cars;
	public GoodItem[] CarGuns;
	public GoodItem[] PlayerGuns;

	public GoodItem[] Skins;
	public GoodItem[] Hats;
	public GoodItem[] Shoes;
	public GoodItem[] Eyes;
	public GoodItem[] Smiles;

	public GoodItem[] Wheels;

	public BotName[] BotPlayerNames;
	public bool isDevBuild;

	void Awake ()
	{
		// Any later copy destroys its own GameObject, so only the first instance's arrays are ever
		// used.
		if (instance == null) {
			instance = this;
			// Prefab ids overwrite whatever id was set in the inspector. This happens before any
			// lookup or first-launch grant reads them.
			foreach (var carGunItem in CarGuns) {
				carGunItem.id = carGunItem.prefab.GetComponent<GunController>().gunID;
			}
			for (int i = 0; i < Cars.Length; i++) {
				Cars[i].id = Cars[i].prefab.GetComponent<CarController>().carInfo.id;
			}
			// Runs after the id rewrite, so the granted car and car gun are stored under their
			// prefab ids.
			if (StorageController.IsFirstLaunch) {
				ApplyFirstLaunchValues();
			}
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Each category array used here needs at least one element, or indexing [0] throws.
	/// </summary>
	private void ApplyFirstLaunchValues ()
	{
			print("ApplyFirstLaunchValues");
			LocalStore.GiveItem(PlayerGuns[0].id, 1);
			LocalStore.GiveItem(Skins[0].id, 1);
			LocalStore.GiveItem(Hats[0].id, 1);
			LocalStore.GiveItem(Shoes[0].id, 1);
			LocalStore.GiveItem(Eyes[0].id, 1);
			LocalStore.GiveItem(Smiles[0].id, 1);

			StorageController.CurrentPlayerCar = Cars[0].id;
			StorageController.SelectedPlayerGun = PlayerGuns[0].id;
			StorageController.SelectedSkin = Skins[0].id;
			print("SKIN = " + StorageController.SelectedSkin);
			StorageController.SelectedEyes = Eyes[0].id;
			StorageController.SelectedHat = Hats[0].id;
			StorageController.SelectedSmile = Smiles[0].id;
			StorageController.SelectedShoes = Shoes[0].id;
			StorageController.IsFirstLaunch = false;
			StorageController.SelectedCarGun = CarGuns[0].id;

			StorageController.UnlockGood(Cars[0].id);
			StorageController.UnlockGood(PlayerGuns[0].id);
			StorageController.UnlockGood(CarGuns[0].id);

			StorageController.GiveMoney(10);
	}

	/// <summary>
	/// A linear scan that returns null when no id matches.
	/// </summary>
	public GoodItem GetCarById (string carID)
	{
		foreach (var car in Cars) {
			if (car.id.Equals (carID)) {
				return car;
			}
		}
		return null;
	}

	public GoodItem GetRandomCar ()
	{
		// The integer Random.Range excludes its maximum, so the index runs from 0 to Length-1. An
		// empty Cars array throws.
		return Cars[UnityEngine.Random.Range (0, Cars.Length)];
	}

	/// <summary>
	/// Method to getting free botsters name
	/// </summary>
	/// <returns>botsters name.</returns>
	public string GetFreeRandomBotName(){
		// Tries one random slot first. If that slot is taken, it takes the first free name in
		// order: with three names and slot 1 taken, a roll of 1 returns name 0. When every name is
		// taken, several bots can end up named "Botster".
		int index = UnityEngine.Random.Range(0, BotPlayerNames.Length);
		if( BotPlayerNames[index].isFree ){
			BotPlayerNames[index].isFree = false;
			return BotPlayerNames[index].name;
		}
		
		for (int i =0; i < BotPlayerNames.Length; i++){
			if( BotPlayerNames[i].isFree ){
				BotPlayerNames[i].isFree = false;
				return BotPlayerNames[i].name;
			}
		}
		return "Botster";
	}

	public void ResetBotNames(){
		for (int i =0; i < BotPlayerNames.Length; i++){
			BotPlayerNames[i].isFree = true;
		}
	}


	public GoodItem GetCarGunById (string id)
	{
		foreach (var gun in CarGuns) {
			if (gun.id == id) {
				return gun;
			}
		}
		return null;
	}

	public GoodItem GetPlayerGunById (string id)
	{
		foreach (var gun in PlayerGuns) {
			if (gun.id == id) {
				return gun;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns GunController components from unlocked prefabs, kept in catalog order.
	/// </summary>
	public List<GunController> GetBoughtCarGuns()
	{
		var items = new List<GunController>();

		foreach (var item in CarGuns) {
			if (StorageController.IsGunUnlocked(item.id)) {
				items.Add(item.prefab.GetComponent<GunController>());
			}
		}
		return items;
	}

	public List<GunController> GetBoughtPlayerGuns()
	{
		var items = new List<GunController>();
		
		foreach (var item in PlayerGuns) {
			if (StorageController.IsGunUnlocked(item.id)) {
				items.Add(item.prefab.GetComponent<GunController>());
			}
		}
		return items;
	}

	public GoodItem GetSkinById (string id)
	{
		// Array.Find returns null when nothing matches, like the loop-based lookups above.
		return Array.Find (Skins, x => x.id == id);
	}

	public GoodItem GetHatById (string id)
	{
		return Array.Find (Hats, x => x.id == id);
	}

	public GoodItem GetShoesById (string id)
	{
		return Array.Find (Shoes, x => x.id == id);
	}

	public GoodItem GetEyeById (string id)
	{
		return Array.Find (Eyes, x => x.id == id);
	}

	public GoodItem GetSmileById (string id)
	{
		return Array.Find (Smiles, x => x.id == id);
	}

	public GoodItem GetWheelById(string id) {
		return Array.Find (Wheels, x => x.id == id);
	}

	/// <summary>
	/// settings
	/// </summary>
	public static int MaxFragsForReward = 5;     //maximum frags for reward
	public static int RewardForMakingNfragas = 5000;	//reward for killing nFrags
	public static float CarSpeedIncreaseK = 5f;		//car speed multiply
}
