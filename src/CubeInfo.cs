/// <summary>
/// Per-cell plan for one floor cube. The builder rolls it before spawning and then links the
/// spawned cube into cubeObject.
/// </summary>
[System.Serializable]
public class CubeInfo
{
	public TerrainBuilder.CubeTypes cubeType;
	
	public TerrainBuilder.ObstacleTypes obstacleType;

	public TerrainBuilder.DetailTypes detailType;

	/// <summary>
	/// The obstacle and detail types are only used when these flags are set.
	/// </summary>
	public bool hasObstacle;
	public bool hasDetail;

	public float velocity;

	public CubeObjectInfo cubeObject;

	public CubeInfo(TerrainBuilder.CubeTypes type, TerrainBuilder.ObstacleTypes obsType, TerrainBuilder.DetailTypes detType)
	{
		cubeType = type;
		obstacleType = obsType;
		detailType = detType;
	}
}
