/*
 * Creates one MarketItem widget per catalogue entry in MarketController, parented under this
 * transform at the prefab's local position and scale. It then asks the grid to reposition once all
 * of them exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class MarketTableController : MonoBehaviour {

	public List<MarketItem> items;
	public Transform mTrans;
	public UIGrid mGrid;
	public GameObject itemPrefab;

	void Awake()
	{
		mTrans = transform;
		items = new List<MarketItem>();
	}

	public void Initialize ()
	{
		mTrans = transform;
		CreateItems();
	}
	
	public void CreateItems()
	{
		foreach(MarketItemInfo itemInfo in MarketController.instance.items)
		{
			GameObject go = Instantiate(itemPrefab) as GameObject;
			go.transform.parent = mTrans;
			go.transform.localPosition = itemPrefab.transform.localPosition;
			go.transform.localScale = itemPrefab.transform.localScale;
			// The name is the piece template's numeric value plus "_marketItem"; for example,
			// template value 3 gives "3_marketItem".
			go.name = ((int)RobotController.instance.robotPieces.Find(piece => piece.ID.Equals(itemInfo.id)).template).ToString() + "_marketItem";
			
			MarketItem mi = go.GetComponent<MarketItem>();
			mi.EnableMarketItem(itemInfo);
			items.Add(mi);
		}
		mGrid.repositionNow = true;
	}
}
