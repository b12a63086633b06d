using UnityEngine;

/// <summary>
/// On every cube of a floor: its type, floor, grid place, and what lies on it (a piece, a power-up
/// pickup, a spike trap).
/// </summary>
public class CubeObjectInfo : MonoBehaviour {

	public TerrainBuilder.CubeTypes cubeType;
	public int height;
	public int posX;
	public int posY;
	public PoolItem piece;
	public string pieceName;
	public PickUp_PowerUp powerUp;
	public TrapBehaviour trap;

	/// <summary>
	/// Drops the piece lying here once the player owns one of that name.
	/// </summary>
	public void UpdateOnItemTaken() {
		if (piece != null && InventoryController.instance.mItems.Exists(i => i.pieceName == pieceName))
			RecycleItem();
	}

	public void ShowCube(bool t) {
		GetComponent<Renderer>().enabled = t;
		if (piece != null) piece.GetComponent<Renderer>().enabled = t;
		if (powerUp != null) powerUp.Show(t);
		if (trap != null) trap.GetComponent<Renderer>().enabled = t;
	}

	public void Recycle() {
		RecycleItem();
		if (trap != null) trap.GetComponent<PoolItem>().Recycle();
		trap = null;
		GetComponent<PoolItem>().Recycle();
	}

	public void RecycleItem() {
		if (piece != null) piece.Recycle();
		if (powerUp != null) powerUp.Recycle();
		piece = null;
		pieceName = null;
		powerUp = null;
	}

	public void OnPowerUpTaken() {
		RecycleItem();
	}
}
