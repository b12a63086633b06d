using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player's robot: its piece configs, the cube it stands on, its steps, portals and stairs.
/// </summary>
public class RobotController : MonoBehaviour {

	public static RobotController instance;
	public List<RobotPieceConfig> robotPieces;
	public bool damaged;
	public int currentHeight;
	public CubeObjectInfo currentCube;
	public GameObject jetpack;
	public float climbStepTime = 0.1f;
	bool climbing;

	void Awake() {
		instance = this;
	}

	void Start() {
		currentCube = TerrainBuilder.instance.floors[0].downStairs;
		SetWorldPosition();
	}

	public RobotPieceConfig GetPieceByID(string id) {
		return robotPieces.Find(p => p.ID == id);
	}

	public RobotPieceConfig GetPieceByName(string pieceName) {
		return robotPieces.Find(p => p.prefabName == pieceName);
	}

	public int GetLifes() {
		return LifeController.instance.currentLifes;
	}

	public void SetWorldPosition() {
		transform.position = currentCube.transform.position + Vector3.up * 0.5f;
	}

	/// <summary>
	/// Steps one cube along the floor grid; a step off the grid or during a climb is ignored.
	/// </summary>
	public void Move(int dx, int dz) {
		int x = currentCube.posX + dx;
		int z = currentCube.posY + dz;
		TerrainBuilder tb = TerrainBuilder.instance;
		if (climbing || x < 0 || z < 0 || x >= tb.floorWidth || z >= tb.floorHeight) return;
		FloorCubeInfo floor = tb.floors[currentHeight];
		damaged = false;
		transform.forward = new Vector3(dx, 0, dz);
		currentCube = floor.rowCubes[x, z];
		SetWorldPosition();

		// A piece is taken only while a slot is free for it.
		InventoryController inventory = InventoryController.instance;
		if (currentCube.piece != null && inventory.mItems.Count < inventory.slotsAvailable && inventory.OnTakeInventoryItem(currentCube.pieceName)) {
			// Floors two or more below the robot are recycled; their cubes now belong to newer floors.
			for (int k = System.Math.Max(0, currentHeight - 1); k < tb.floors.Count; k++) tb.floors[k].UpdateFloorItems();
		}

		if (currentCube.cubeType == TerrainBuilder.CubeTypes.portal) {
			CubeObjectInfo other = floor.GetNextPortal(currentCube);
			if (other != null) {
				currentCube = other;
				SetWorldPosition();
			}
		} else if (currentCube.cubeType == TerrainBuilder.CubeTypes.stairs) {
			StartCoroutine("ClimbStairs");
		}
	}

	public IEnumerator ClimbStairs() {
		climbing = true;
		FloorCubeInfo floor = TerrainBuilder.instance.floors[currentHeight];
		foreach (CubeObjectInfo step in new CubeObjectInfo[] {floor.stairsMiddle, floor.stairsLast}) {
			yield return new WaitForSeconds(climbStepTime);
			transform.position = step.transform.position + Vector3.up * 0.5f;
		}
		yield return new WaitForSeconds(climbStepTime);
		currentHeight++;
		currentCube = TerrainBuilder.instance.floors[currentHeight].downStairs;
		SetWorldPosition();
		Camera.main.transform.position += Vector3.up * TerrainBuilder.instance.floorTamY;
		climbing = false;
		ScoreManager.instance.OnFloorReached();
		TerrainBuilder.instance.OnFloorReached(currentHeight);
	}

	public void OnEquipJetpack() {
		StopCoroutine("FinishedJetpack");
		NGUITools.SetActive(jetpack, true);
	}

	public IEnumerator FinishedJetpack(float delay) {
		yield return new WaitForSeconds(delay);
		NGUITools.SetActive(jetpack, false);
	}
}
