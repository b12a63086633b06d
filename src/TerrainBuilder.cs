using UnityEngine;

[System.Serializable]
public class TerrainObstacle
{
	public GameObject obstacleObject;
}

/// <summary>
/// Maps a cube type to the pool name it is spawned from.
/// </summary>
[System.Serializable]
public class TypeName
{
	public TerrainBuilder.CubeTypes type;
	public string poolName;
}

[System.Serializable]
public class ObstacleTypeName
{
	public TerrainBuilder.ObstacleTypes type;
	public string poolName;
}

[System.Serializable]
public class DetailTypeName
{
	public TerrainBuilder.DetailTypes type;
	public string poolName;
}
