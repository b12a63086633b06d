/*
 * Builds the shop catalogue from every robot piece not flagged as an initial part, keeps each
 * piece's unlocked flag in PlayerPrefs under "items", and handles purchases. Start needs
 * RobotController's piece list to be filled first. It loads the saved flags if the key exists and
 * otherwise writes the current ones, then shows the market tab just long enough for the table to
 * build its widgets. A purchase unlocks both the catalogue entry and the matching robot piece,
 * reports it, places the piece in a free inventory slot if there is one, and saves.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
using System.Linq;

public class MarketController : MonoBehaviour {

	public static MarketController instance;
	public List<MarketItemInfo> items;

	public MarketTableController mContent;

	public string vcName = "tornillos";

	public Shader greyScaleShader;
	[HideInInspector]
	public Shader colorShader;
	public Material unlitMaterial;
	public enum MarketType{Inventory, Shop, PowerUps};

	public MarketTabItem selectedMarket;
	public MarketTabItem marketTab;

	void Awake()
	{
		instance = this;
		colorShader = Shader.Find("Unlit/Texture");
	}

	void Start () {
		foreach(RobotPieceConfig item in RobotController.instance.robotPieces)
		{
			if(!item.initRobotPart)
			{
				MarketItemInfo mi = new MarketItemInfo();
				mi.id = item.ID;
				mi.cost = item.price;
				mi.name = item.displayName;
				items.Add(mi);
			}
		}
		if(PlayerPrefs.HasKey("items"))
		{
			LoadData();
		}
		else
		{
			SaveData();
		}

		// Initialize runs between showing and hiding the tab, so the table builds its widgets
		// while the window is active.
		marketTab.ShowWindow(true);
		mContent.Initialize();
		marketTab.ShowWindow(false);
	}

	public void OnBuyItem(MarketItemInfo item)
	{
		item.unlocked = true;
		RobotController.instance.robotPieces.Find(rpc => rpc.ID == item.id).unlocked = true;
		AudioManager.instance.PlayClip("Effects","tuerca");
		Analytics.CustomEvent("BuyPiece", new Dictionary<string, object>
		{
		    { "name", item.name}
		});

		// Counts the unlocked pieces that are not initial parts, which are the ones the shop
		// offers.
		var unlockedPieces = RobotController.instance.robotPieces.Count(rpc => rpc.unlocked && !rpc.initRobotPart);
		OneSignal.SendTag("PieceAmount", unlockedPieces.ToString());

		// The piece goes into the inventory only when a slot is free; otherwise it stays unlocked
		// in the shop alone. Its slot widget is filled now only while the inventory is open;
		// otherwise the next opening builds the slots from mItems.
		if(InventoryController.instance.slotsAvailable - InventoryController.instance.mItems.Count > 0)
		{
			Debug.Log("Add item");
			InventoryController.instance.AddInventoryItem(item.id,false,false);
			var inventory_item = InventoryController.instance.mItems[InventoryController.instance.mItems.Count - 1];
			if(InventoryController.instance.opened)
				InventoryController.instance.invItems[InventoryController.instance.firstSlotAvailable].OnEnableItem(inventory_item);
			DiamondRobotDataManager.instance.SaveItems();
		}
		SaveData();
	}

	public void LoadData()
	{
		string data = PlayerPrefs.GetString("items");
		string[] pairs = data.Split(',');

		for(int i = 0; i < pairs.Length; i++)
		{
			// Each pair has the form "id.flag"; for example, "arm.1" gives id "arm" and unlocked
			// true. If a saved id matches no item, Find returns null and the next line throws.
			string[] item = pairs[i].Split('.');
			string id = item[0];
			int u = int.Parse(item[1]);
			var mii = items.Find(info => info.id == id);
			mii.unlocked = u == 1;
			RobotController.instance.robotPieces.Find(rpc => rpc.ID == mii.id).unlocked = mii.unlocked;
		}
	}

	public void SaveData()
	{
		string data = string.Empty;
		var counter = 0;
		foreach(MarketItemInfo it in items)
		{
			// The flag is read from the robot piece, not from it.unlocked. Commas go only between
			// entries, so two items give "a.1,b.0".
			data += it.id + "." + (RobotController.instance.robotPieces.Find(rpc => rpc.ID == it.id).unlocked ? "1":"0");
			if(counter < items.Count - 1)
			{
				data += ",";
			}
			counter++;
		}
		PlayerPrefs.SetString("items",data);
	}
	
}

[System.Serializable]
public class MarketItemInfo
{
	public string name;
	public string id;
	public int cost;
	public bool unlocked;
	public Vector3 scale = Vector3.one;
	public Material unlockMaterial;
}
