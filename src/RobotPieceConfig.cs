using UnityEngine;

/// <summary>
/// One armour piece of the robot as configured in the scene; prefabName is also its pool name.
/// </summary>
[System.Serializable]
public class RobotPieceConfig {
	public string ID;
	public string prefabName;
	public string displayName;
	public int armor;
	public int price;
	public int template;
	public bool initRobotPart;
	public bool unlocked;
	public bool equipped;
	public GameObject shopPrefab;
}
