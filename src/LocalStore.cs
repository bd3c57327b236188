using UnityEngine;

// How many of each item the player holds, kept in PlayerPrefs.
public static class LocalStore {
	public static void GiveItem (string id, int amount) {
		PlayerPrefs.SetInt("Item" + id, PlayerPrefs.GetInt("Item" + id) + amount);
	}
}
