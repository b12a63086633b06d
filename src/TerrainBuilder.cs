/*
 * The small serializable classes map each cube, obstacle and detail enum value to a pool name,
 * which TerrainBuilder's lookup helpers read. BuildFloor first rolls a CubeInfo plan for the whole
 * grid, then spawns cubes, lasers, stairs and the wall from the pool and appends the FloorCubeInfo
 * to floors. Because currentFloor starts at -1 and rises once per build, a floor's index in floors
 * equals its height. Start builds floors 0 and 1, and each OnFloorReached builds one more above.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TerrainObstacle
{
	public GameObject obstacleObject;
}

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

/// <summary>
/// Builds the tower floor by floor from pooled cubes, keeping one floor built above the robot; floors
/// left below are silenced and hidden, then recycled.
/// </summary>
public class TerrainBuilder : MonoBehaviour
{
	public static TerrainBuilder instance;

	public enum CubeTypes {normal, trapdoor, portal, stairs};
	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so Random.Range(0, 3) can yield each
	/// of the three members.
	/// </summary>
	public enum ObstacleTypes {spikes, laser, robot};
	public enum DetailTypes {powerUp, piece};
	public enum StairsDirection {left, forward, right};

	public int floorWidth = 5;
	public int floorHeight = 6;
	/// <summary>
	/// Vertical distance between floors: floor n's cubes sit at y = n * floorTamY.
	/// </summary>
	public int floorTamY = 10;
	public int currentFloor = -1;
	public float obstacleChance = 0.2f;
	public float detailChance = 0.15f;
	public float portalChance = 0.3f;
	public string floorwallPool = "floorwall";

	public List<TypeName> typeNames;
	public List<ObstacleTypeName> obstacleTypeNames;
	public List<DetailTypeName> detailTypeNames;
	public List<FloorCubeInfo> floors = new List<FloorCubeInfo>();

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		// Floor 0 is entered at the middle column (5 / 2 = 2). Floor 1 is entered at the column of
		// floor 0's stairs.
		BuildFloor(floorWidth / 2);
		BuildFloor(floors[0].stairsBase.posX);
	}

	/// <summary>
	/// height must be the last built floor and at least 1. For example, height 2 builds floor 3
	/// from floor 2's stairs column, silences and hides floor 1, and recycles floor 0.
	/// </summary>
	public void OnFloorReached(int height)
	{
		BuildFloor(floors[height].stairsBase.posX);
		floors[height - 1].SilentFloor(true);
		floors[height - 1].ShowFloor(false);
		if (height >= 2) {
			floors[height - 2].Recycle();
			// The wall and the two extra stair steps are not in rowCubes, so they go back to the
			// pool separately.
			floors[height - 2].floorwall.GetComponent<PoolItem>().Recycle();
			floors[height - 2].stairsMiddle.Recycle();
			floors[height - 2].stairsLast.Recycle();
		}
	}

	/// <summary>
	/// Builds the next floor; the robot comes in on row 0 at entryX, and the stairs leave from the last row.
	/// </summary>
	void BuildFloor(int entryX)
	{
		currentFloor++;
		FloorCubeInfo f = new FloorCubeInfo(floorWidth, floorHeight, currentFloor);
		int stairsX = Random.Range(0, floorWidth);
		CubeInfo[,] plan = new CubeInfo[floorWidth, floorHeight];
		for (int i = 0; i < floorWidth; i++) {
			for (int j = 0; j < floorHeight; j++) {
				// Obstacle and detail types are rolled for every cell but only matter once the
				// flags are set below.
				CubeInfo ci = new CubeInfo(CubeTypes.normal, (ObstacleTypes) Random.Range(0, 3), (DetailTypes) Random.Range(0, 2));
				ci.velocity = Random.Range(1f, 3f);
				// The stairs cell and the entry row 0 never get an obstacle or detail.
				if (j == floorHeight - 1 && i == stairsX) ci.cubeType = CubeTypes.stairs;
				else if (j > 0) {
					ci.hasObstacle = Random.value < obstacleChance;
					// A cell holds at most one of the two. With the defaults, a detail appears on
					// (1 - 0.2) * 0.15 = 12% of eligible cells.
					ci.hasDetail = !ci.hasObstacle && Random.value < detailChance;
				}
				// A cell with a robot becomes a trapdoor cube.
				if (ci.hasObstacle && ci.obstacleType == ObstacleTypes.robot) ci.cubeType = CubeTypes.trapdoor;
				plan[i, j] = ci;
			}
		}
		// The two portals go in rows 1 and floorHeight - 2. With floorHeight 6, that is rows 1 and
		// 4, both between the entry row and the stairs row. A portal cell clears any obstacle or
		// detail.
		if (floorHeight > 3 && Random.value < portalChance) {
			for (int p = 0; p < 2; p++) {
				CubeInfo ci = plan[Random.Range(0, floorWidth), 1 + p * (floorHeight - 3)];
				ci.cubeType = CubeTypes.portal;
				ci.hasObstacle = ci.hasDetail = false;
			}
		}

		for (int i = 0; i < floorWidth; i++) {
			for (int j = 0; j < floorHeight; j++) {
				f.rowCubes[i, j] = CreateCube(plan[i, j], i, j, f);
			}
		}
		// At most one laser per row is spawned (break), spanning from column 0 to the last column.
		// Any further laser rolls in that row spawn nothing.
		for (int j = 0; j < floorHeight; j++) {
			for (int i = 0; i < floorWidth; i++) {
				if (plan[i, j].hasObstacle && plan[i, j].obstacleType == ObstacleTypes.laser) {
					LaserTrap_Behaviour laser = PoolManager.Spawn(ObstacleTypeName(ObstacleTypes.laser)).GetComponent<LaserTrap_Behaviour>();
					laser.Init(f.rowCubes[0, j], f.rowCubes[floorWidth - 1, j]);
					f.laserTraps.Add(laser);
					break;
				}
			}
		}

		f.downStairs = f.rowCubes[entryX, 0];
		f.stairsBase = f.rowCubes[stairsX, floorHeight - 1];
		Stairs stairs = new Stairs((StairsDirection) Random.Range(0, 3));
		stairs.cubes.Add(f.stairsBase);
		// left gives (-1,0,0), forward gives (0,0,1) and right gives (1,0,0), from the enum's int
		// values 0, 1 and 2.
		Vector3 side = new Vector3((int) stairs.direction - 1, 0, stairs.direction == StairsDirection.forward ? 1 : 0);
		for (int s = 1; s <= 2; s++) {
			CubeObjectInfo step = PoolManager.Spawn(TypeName(CubeTypes.stairs)).GetComponent<CubeObjectInfo>();
			// Step s moves s units sideways and s/3 of a floor up: with floorTamY 10, that is 3.33
			// and then 6.67. Dividing by 3f keeps the fraction.
			step.transform.position = f.stairsBase.transform.position + side * s + Vector3.up * (floorTamY * s / 3f);
			stairs.cubes.Add(step);
		}
		// cubes[0] is stairsBase, so these are the two spawned steps.
		f.stairsMiddle = stairs.cubes[1];
		f.stairsLast = stairs.cubes[2];

		// The wall sits at z = floorHeight, just past the last row of cubes.
		f.floorwall = PoolManager.Spawn(floorwallPool, new Vector3(0, currentFloor * floorTamY, floorHeight)).GetComponent<MeshRenderer>();
		f.ShowFloor(true);
		floors.Add(f);
		DetailsManager.instance.OnGenerateDetailForNextHeight();
	}

	/// <summary>
	/// Places the cube at (i, currentFloor * floorTamY, j), so this must run while currentFloor is
	/// the floor being built. Robots join f.robots so the floor's Recycle returns them.
	/// </summary>
	CubeObjectInfo CreateCube(CubeInfo ci, int i, int j, FloorCubeInfo f)
	{
		CubeObjectInfo cube = PoolManager.Spawn(TypeName(ci.cubeType), new Vector3(i, currentFloor * floorTamY, j)).GetComponent<CubeObjectInfo>();
		ci.cubeObject = cube;
		cube.cubeType = ci.cubeType;
		cube.height = currentFloor;
		cube.posX = i;
		cube.posY = j;
		Vector3 top = cube.transform.position + Vector3.up * 0.5f;
		if (ci.hasObstacle && ci.obstacleType == ObstacleTypes.spikes) {
			cube.trap = PoolManager.Spawn(ObstacleTypeName(ObstacleTypes.spikes), top).GetComponent<TrapBehaviour>();
			cube.trap.Init(Random.Range(1f, 3f), 1f);
		} else if (ci.hasObstacle && ci.obstacleType == ObstacleTypes.robot) {
			RobotEnemieBehaviour robot = PoolManager.Spawn(ObstacleTypeName(ObstacleTypes.robot)).GetComponent<RobotEnemieBehaviour>();
			robot.Init(ci.velocity, cube);
			f.robots.Add(robot);
		}
		if (ci.hasDetail && ci.detailType == DetailTypes.powerUp) {
			cube.powerUp = PoolManager.Spawn(DetailTypeName(DetailTypes.powerUp), top).GetComponentInChildren<PickUp_PowerUp>();
			cube.powerUp.currentCube = cube;
			var powerUps = PowerUpsController.instance.powerUps;
			// PowerUpsController's list must be non-empty here.
			cube.powerUp.SetPowerUp(powerUps[Random.Range(0, powerUps.Count)].type);
		} else if (ci.hasDetail) {
			// Only a piece the player does not own yet lies on a floor.
			var pieces = RobotController.instance.robotPieces.FindAll(p => !p.initRobotPart && !InventoryController.instance.mItems.Exists(it => it.pieceName == p.prefabName));
			// If every eligible piece is already owned, the cell is left without a detail.
			if (pieces.Count > 0) {
				cube.pieceName = pieces[Random.Range(0, pieces.Count)].prefabName;
				cube.piece = PoolManager.Spawn(cube.pieceName, top);
			}
		}
		return cube;
	}

	/// <summary>
	/// Find returns null when the list has no entry for t, so every value spawned needs an entry;
	/// the other two lookups work the same way.
	/// </summary>
	string TypeName(CubeTypes t)
	{
		return typeNames.Find(tn => tn.type == t).poolName;
	}

	string ObstacleTypeName(ObstacleTypes t)
	{
		return obstacleTypeNames.Find(tn => tn.type == t).poolName;
	}

	string DetailTypeName(DetailTypes t)
	{
		return detailTypeNames.Find(tn => tn.type == t).poolName;
	}
}
