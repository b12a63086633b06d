/*
 * Serializable data for one robot piece: armor, unlocked and equipped flags, and its behaviour.
 */
using UnityEngine;

[System.Serializable]
public class RobotPiece
{
	public int armorValue;
	public bool unlocked;
	public bool equipped;
	public RobotPieceBehaviour piece;
}
