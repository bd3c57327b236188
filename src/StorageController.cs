/*
 * Reads and writes the player's saved selections, unlock flags and coins through PlayerPrefs. The
 * selection properties pass no key to Get and Set, so CallerMemberName supplies the property's
 * name: setting SelectedHat = "hat1" stores "hat1" under "SelectedHat".
 */
using System.Runtime.CompilerServices;
using UnityEngine;

// Kept in PlayerPrefs, each selection under its property's name.
public static class StorageController {
	public static bool IsFirstLaunch {
		// Defaults to 1, so a store without the key reads as a first launch.
		get { return PlayerPrefs.GetInt("IsFirstLaunch", 1) == 1; }
		set { PlayerPrefs.SetInt("IsFirstLaunch", value ? 1 : 0); }
	}

	public static string CurrentPlayerCar { get { return Get(); } set { Set(value); } }
	public static string SelectedPlayerGun { get { return Get(); } set { Set(value); } }
	public static string SelectedCarGun { get { return Get(); } set { Set(value); } }
	public static string SelectedSkin { get { return Get(); } set { Set(value); } }
	public static string SelectedHat { get { return Get(); } set { Set(value); } }
	public static string SelectedShoes { get { return Get(); } set { Set(value); } }
	public static string SelectedEyes { get { return Get(); } set { Set(value); } }
	public static string SelectedSmile { get { return Get(); } set { Set(value); } }

	public static void UnlockGood (string id) {
		PlayerPrefs.SetInt("Unlocked" + id, 1);
	}

	public static bool IsGunUnlocked (string id) {
		// Reads the "Unlocked" key that UnlockGood writes, for any id; a missing key reads 0, so
		// the result is false.
		return PlayerPrefs.GetInt("Unlocked" + id) == 1;
	}

	public static void GiveMoney (int amount) {
		// A missing total reads 0, so GiveMoney(10) on a new store leaves 10.
		PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + amount);
	}

	static string Get ([CallerMemberName] string key = null) {
		return PlayerPrefs.GetString(key);
	}

	static void Set (string value, [CallerMemberName] string key = null) {
		PlayerPrefs.SetString(key, value);
	}
}
