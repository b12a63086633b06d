/*
 * Backs one inventory slot widget. A filled slot shows the piece name, one pooled heart per armor
 * point and a 3D preview, and clicking it toggles whether the piece is equipped on the robot. A
 * purchase slot shows the add sprite. Clicking it with enough currency spends the slot price,
 * raises and saves the slot count, and appends a new purchase slot.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class InventoryItem : MonoBehaviour {
	[HideInInspector]
	public InventoryItemInfo currentInfo;
	public bool selected;
	public Transform piecePosition;
	public GameObject piece;
	public UISprite selectedIcon;
	public UILabel pieceName;
	public GameObject addSprite;
	public bool canAdd;
	public UITable heartsTable;

	private int slotPrice = 100;

	void Awake () {
		// A null currentInfo marks an empty slot, which SelectItem ignores.
		currentInfo = null;
	}

	public void OnCreateHearts (int lifes) {
		// Example: armor 3 spawns three hearts, then the table lays them out again.
		for (int i = 0; i < lifes; i++) {
			AddHeart();
		}
		heartsTable.repositionNow = true;
	}

	public void AddHeart () {
		PoolItem ph = PoolManager.Spawn("heart_armor");
		ph.trans.SetParent(heartsTable.transform);
		ph.trans.localPosition = Vector3.zero;
		ph.trans.localScale = Vector3.one;
	}
	
	//Usar el primer slot disponible
	public void OnEnableItem (InventoryItemInfo info) {
		currentInfo = info;
		pieceName.text = info.info.displayName;
		NGUITools.SetActive(addSprite, false);

		// Selection is only switched on here; an unequipped piece keeps whatever value selected
		// already holds.
		if (currentInfo.info.equipped) {
			selected = true;
			NGUITools.SetActive(selectedIcon.gameObject, selected);
		}
		OnCreateHearts(currentInfo.info.armor);
		SetPiece();
	}

	public void CanAdd() {
		canAdd = true;
		NGUITools.SetActive(addSprite, true);
		NGUITools.SetActive(selectedIcon.gameObject, false);
	}

	public void OnBought() {
		// This widget turns into an empty slot, while the appended widget becomes the next
		// purchase slot. Example: 150 currency and 1 slot leave 50 currency and 2 slots.
		canAdd = false;
		NGUITools.SetActive(addSprite, false);
		VirtualCurrency.instance.OnSpent(slotPrice);
		InventoryController.instance.slotsAvailable += 1;
		InventoryController.instance.SaveSlots();
		InventoryController.instance.AddItem(true);
		InventoryController.instance.inventoryTable.repositionNow = true;

		Analytics.CustomEvent("Slot Added", new System.Collections.Generic.Dictionary<string, object> {});
		OneSignal.SendTag("SlotAmount", InventoryController.instance.slotsAvailable.ToString());
	}

	public void Deselect() {
		selected = false;
		NGUITools.SetActive(selectedIcon.gameObject, selected);
	}

	//Si esta crossyequipped lo ponemos en robot o al revez y configuramos el botón.
	public void SelectItem () {
		if (canAdd) {
			// With too little currency nothing happens.
			if (VirtualCurrency.instance.currency >= slotPrice) OnBought();
		}
		else if (currentInfo != null) {
			// Toggles the selection and passes the new state to RobotPartsController as equip or
			// unequip.
			selected = !selected;

			RobotPartsController.instance.OnEquipPiece(selected, currentInfo.pieceName, false);

			NGUITools.SetActive(selectedIcon.gameObject, selected);
		}

	}

	public void SetPiece () {
		RobotPieceConfig robotConfig = RobotController.instance.GetPieceByID(currentInfo.info.ID);
		piece = (GameObject) Instantiate(robotConfig.shopPrefab);
		piece.transform.SetParent(piecePosition);
		piece.transform.localPosition = Vector3.zero;
		piece.transform.localScale = robotConfig.shopPrefab.transform.localScale;
		piece.transform.localRotation = Quaternion.identity;
	    piece.transform.localRotation *= Quaternion.Euler(0f, 180f, 0f);
		// The prefab root needs a Renderer; its material is replaced with the market's unlit one.
		piece.GetComponent<Renderer>().material = MarketController.instance.unlitMaterial;
	}
}
