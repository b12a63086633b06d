using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Puts armour pieces on the robot and takes them off; pieces other than the initial parts absorb hits.
/// </summary>
public class RobotPartsController : MonoBehaviour {

	public static RobotPartsController instance;
	public GameObject robotCharacter;
	public int currentPiecesCount;
	public List<RobotPieceBehaviour> pieces = new List<RobotPieceBehaviour>();

	void Awake() {
		instance = this;
	}

	void Start() {
		foreach (RobotPieceConfig config in RobotController.instance.robotPieces) {
			if (config.initRobotPart) OnEquipPiece(true, config.prefabName, true);
		}
	}

	public void OnEquipPiece(bool equip, string pieceName, bool loading) {
		RobotPieceConfig config = RobotController.instance.GetPieceByName(pieceName);
		config.equipped = equip;
		if (equip) {
			PoolItem p = PoolManager.Spawn(pieceName);
			p.trans.SetParent(robotCharacter.transform);
			p.trans.localPosition = Vector3.zero;
			p.trans.localRotation = Quaternion.identity;
			RobotPieceBehaviour rpb = p.GetComponent<RobotPieceBehaviour>();
			rpb.currentArmor = config.armor;
			rpb.pieceConfig = config;
			pieces.Add(rpb);
		} else {
			RemovePiece(pieces.Find(rpb => rpb.pieceConfig == config));
		}
		currentPiecesCount = pieces.FindAll(rpb => !rpb.pieceConfig.initRobotPart).Count;
		if (!loading) DiamondRobotDataManager.instance.SaveItems();
	}

	/// <summary>
	/// The last piece put on loses force armour and falls off at zero; it stays equipped, so the run spends it.
	/// </summary>
	public void BreakRobotPiece(int force) {
		RobotPieceBehaviour rpb = pieces.FindLast(p => !p.pieceConfig.initRobotPart);
		rpb.currentArmor -= force;
		if (rpb.currentArmor <= 0) {
			RemovePiece(rpb);
			currentPiecesCount--;
		}
	}

	void RemovePiece(RobotPieceBehaviour rpb) {
		rpb.GetComponent<PoolItem>().Recycle();
		pieces.Remove(rpb);
	}
}
