/*
 * Creates one card from itemPrefab per entry of PowerUpsController.powerUps, parents it under this
 * grid and copies the prefab's scale. Each card is named after its power-up type, e.g.
 * "Jetpack_powerUpItem". repositionNow asks the UIGrid to lay the cards out.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fills the power-up shop grid with one upgrade card per PowerUpsController power-up.
/// </summary>
public class PowerUpsTableController : MonoBehaviour {

	public List<PowerUpMarketItem> items;
	public UIGrid mGrid;
	public GameObject itemPrefab;

	public void Initialize() {
		items = new List<PowerUpMarketItem>();
		foreach (PowerUpConfig config in PowerUpsController.instance.powerUps) {
			GameObject go = (GameObject) Instantiate(itemPrefab);
			go.transform.SetParent(transform);
			go.transform.localScale = itemPrefab.transform.localScale;
			go.name = config.type + "_powerUpItem";
			PowerUpMarketItem item = go.GetComponent<PowerUpMarketItem>();
			item.SetConfig(config);
			items.Add(item);
		}
		mGrid.repositionNow = true;
	}
}
