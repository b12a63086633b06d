/*
 * Writes the inventory as one PlayerPrefs string and reads it back. SaveItems joins each owned
 * item as its ID, a dot, and 1 or 0 for equipped, with commas between, e.g. "p0.1,p2.0". LoadItems
 * splits that string and hands each pair to InventoryController.AddInventoryItem.
 */
using UnityEngine;

/// <summary>
/// Saves the owned pieces as "ID.equipped" pairs joined by commas under "inventory".
/// </summary>
public class DiamondRobotDataManager : MonoBehaviour {

	public static DiamondRobotDataManager instance;

	void Awake() {
		instance = this;
	}

	public void SaveItems() {
		string data = string.Empty;
		foreach (InventoryItemInfo iii in InventoryController.instance.mItems) {
			if (data.Length > 0) data += ",";
			data += iii.info.ID + "." + (iii.info.equipped ? "1" : "0");
		}
		PlayerPrefs.SetString("inventory", data);
	}

	public void LoadItems() {
		string data = PlayerPrefs.GetString("inventory", string.Empty);
		// An absent or empty key adds nothing.
		if (data.Length == 0) return;
		foreach (string pair in data.Split(',')) {
			string[] parts = pair.Split('.');
			InventoryController.instance.AddInventoryItem(parts[0], parts[1] == "1", true);
		}
	}
}
