/*
 * Holds the robot pieces the player has collected (mItems) and the number of bought slots, which
 * is kept in PlayerPrefs under "slots". Opening moves the robot model under robotInvRef with unlit
 * materials and disables its movement controller. The first opening also builds one slot widget
 * per slot plus a purchase slot, then fills them with items in list order. Closing returns the
 * model to the scene with its normal material. Piece configs come from RobotController; saving and
 * loading go through DiamondRobotDataManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryController : MonoBehaviour {

	public static InventoryController instance;
	public List<InventoryItemInfo> mItems;

	public List<InventoryItem> invItems;

	public GameObject invItem_prefab;
	public UIGrid inventoryTable;
	public Transform robotInvRef;


	public int slotsAvailable;
	public Material normalMaterial;

	public GameObject tipMessage;

	public MarketTabItem marketTab;

	/// <summary>
	/// Equals the index of the last item: -1 when the list is empty, 2 with three items.
	/// </summary>
	public int firstSlotAvailable {
		get {
			return mItems.Count - 1;
		}
	}

	void Awake () {
		instance = this;
		mItems = new List<InventoryItemInfo>();
	}

	void Start () {
		 
		// On the first run one slot is granted and written at once, so later runs load it.
		if (PlayerPrefs.HasKey("slots")) {
			LoadSlotsAvailable ();
		} else {
			slotsAvailable = 1;
			SaveSlots ();
		}

	}

	void LoadSlotsAvailable () {
		slotsAvailable = PlayerPrefs.GetInt("slots");
 	}

	public void SaveSlots () {
		PlayerPrefs.SetInt("slots", slotsAvailable);
	}

	public bool OnTakeInventoryItem (string itemName) {
		// A piece name already held is refused with false. Otherwise the piece is added with
		// initialize false, which leaves its config's equipped flag as it is, and the list is
		// saved.
		if (mItems.Exists(iii => iii.pieceName.Equals(itemName))) return false;
		else {
			AddInventoryItem(RobotController.instance.GetPieceByName(itemName).ID, false, false);
			takenItems++;

			AudioManager.instance.PlayClip("Effects", "robotPiece");

			DiamondRobotDataManager.instance.SaveItems();
			return true;
		}
	}

	public bool OnTakePowerUpItem (string itemName) {
		return true;
	}

	public void AddInventoryItem(string id, bool equipped, bool initialize) {
		mItems.Add(new InventoryItemInfo(id, equipped, initialize));
	}
	
	public bool opened = false;

	public void OnOpenInventory() {
		opened = true;
	
		HUDController.instance.ShowStartCollider(false);

		NGUITools.SetActive(tipMessage, false);
		CrossyDirectionController.instance.swipeState = CrossyDirectionController.SwipeState.none;
		// OnCloseInventory undoes each change made to this model below.
		Transform r = RobotPartsController.instance.robotCharacter.transform;

		foreach (MeshRenderer mr in r.GetComponentsInChildren<MeshRenderer>()) {
			if (mr.sharedMaterial != MarketController.instance.unlitMaterial) mr.sharedMaterial = MarketController.instance.unlitMaterial;
		}

		r.GetComponent<CrossyDirectionController>().enabled = false;

		r.SetParent(robotInvRef);
		r.localPosition = Vector3.zero;
		r.localScale = Vector3.one;
		r.transform.rotation = Quaternion.identity;
		r.transform.localRotation = Quaternion.identity;
		// The rotation is reset to identity and then turned half round about Y inside robotInvRef.
		r.transform.localRotation *= Quaternion.Euler(0f, 180f, 0f);

		// Widgets are built only once per initialized cycle; ClearSelected clears the flag.
		if (!initialized) {
			invItems = new List<InventoryItem>();
			
			for (int i = 0; i < slotsAvailable; i++) {
				AddItem();
			}

			// The purchase slot goes last, after slotsAvailable regular slots.
			AddItem(true);

			int j = 0;

			// Items fill widgets in list order, so mItems may hold at most as many entries as
			// widgets built. With one slot there are two widgets.
			foreach (InventoryItemInfo iii in mItems) {
				invItems[j].OnEnableItem(iii);
				j++;
			}

			initialized = true;
		}

		inventoryTable.repositionNow = true;
	}

	/// <summary>
	/// The new widget keeps the prefab's scale under the grid; add marks it as the purchase slot.
	/// </summary>
	public void AddItem(bool add = false) {
		GameObject newItem = (GameObject) Instantiate(invItem_prefab);
		InventoryItem iItem = newItem.GetComponent<InventoryItem>();
		invItems.Add(iItem);
		newItem.transform.SetParent(inventoryTable.transform);
		newItem.transform.localPosition = Vector3.zero;
		newItem.transform.localScale = invItem_prefab.transform.localScale;

		if (add) iItem.CanAdd();
	}

	private bool initialized = false;

	public void ClearSelected() {
		// Walks backwards so that RemoveAt doesn't shift entries not yet visited.
		for (int i = mItems.Count - 1; i >= 0; i--) {
			if (mItems[i].info.equipped) 
				mItems.RemoveAt(i);
		}
		// The slot widgets go with the flag, so the next opening builds them anew.
		foreach (InventoryItem ii in invItems) {
			Destroy(ii.gameObject);
		}
		invItems.Clear();
		initialized = false;
	}

	public void ShowInventoryTip() {
		// The tip shows when lives are one or fewer and at least one piece is held. Example: one
		// life and two pieces shows it.
		bool show = RobotController.instance.GetLifes() <= 1 && !(instance.mItems.Count < 1);
		NGUITools.SetActive(tipMessage, show);
	}

	public void OnCloseInventory(bool definitely) {
		HUDController.instance.ShowStartCollider(true);


		opened = false;
		// Only a definite close destroys the widgets; a normal close keeps them for reopening and
		// refreshes the tip.
		if (definitely) {
			foreach (InventoryItem ii in invItems) {
				Destroy(ii.gameObject);
			}
			invItems.Clear();

		} else {
			ShowInventoryTip();
		}

		RobotController.instance.SetWorldPosition();

		Transform r = RobotPartsController.instance.robotCharacter.transform;
		foreach (MeshRenderer mr in r.GetComponentsInChildren<MeshRenderer>()) {
			if (mr.sharedMaterial != normalMaterial) mr.sharedMaterial = normalMaterial;
		}

		r.SetParent(null);
		r.localScale = Vector3.one;
		r.rotation = Quaternion.identity;
		// Facing is forced to world +Z after leaving the preview rotation.
		r.transform.forward = Vector3.forward;

		r.GetComponent<CrossyDirectionController>().enabled = true;
	}

	public void LoadInventory() {
		DiamondRobotDataManager.instance.LoadItems();

		foreach (InventoryItemInfo ii in instance.mItems) {
			// After loading, equipped pieces that are not initial robot parts are equipped again.
			if (ii.info.equipped && !ii.info.initRobotPart) {
				RobotPartsController.instance.OnEquipPiece(true, ii.pieceName, true);
			}
		}

		ShowInventoryTip();
	}

	public int takenItems = 0;
}

[System.Serializable]
public class InventoryItemInfo {
	public string pieceName;
	public RobotPieceConfig info;
	
	public InventoryItemInfo (string id, bool eq, bool initialize) {
		// Resolves the config by ID and takes the name from its prefab name. The equipped flag is
		// overwritten only when initialize is true.
		info = RobotController.instance.GetPieceByID(id);
		pieceName = info.prefabName;

		if (initialize) {
			info.equipped = eq;
		}
	}
}
