/*
 * Component storing a piece's current armor and its RobotPieceConfig.
 */
using UnityEngine;

public class RobotPieceBehaviour : MonoBehaviour
{
	public int currentArmor;
	public RobotPieceConfig pieceConfig;
}
