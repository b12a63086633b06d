/*
 * Holds one built floor of the tower: a width-by-height grid of pooled cubes, the stair pieces,
 * the wall renderer, and the laser traps and robots spawned on it. Every grid method walks the
 * cells using TerrainBuilder.instance's floorWidth and floorHeight rather than the array's own
 * size, so the grid must have been built with those values and filled in every cell. Recycle
 * returns the grid cubes, lasers and robots to the pool and empties both lists. The wall and the
 * two extra stair steps are recycled by the builder.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FloorCubeInfo
{
	public int floorHeight;
	public CubeObjectInfo[,] rowCubes;
	public CubeObjectInfo stairsMiddle;
	public CubeObjectInfo stairsBase;
	public CubeObjectInfo stairsLast;
	public CubeObjectInfo downStairs;

	public List<LaserTrap_Behaviour> laserTraps;
	public List<RobotEnemieBehaviour> robots;

	public MeshRenderer floorwall;

	public FloorCubeInfo(int width, int height, int currentHeight)
	{
		rowCubes = new CubeObjectInfo[width, height];
		floorHeight = currentHeight;
		laserTraps = new List<LaserTrap_Behaviour>();
		robots = new List<RobotEnemieBehaviour>();
	}

	public void UpdateFloorItems()
	{
		for (int i = 0; i < TerrainBuilder.instance.floorWidth; i++) {
			for (int j = 0; j < TerrainBuilder.instance.floorHeight; j++) {
				rowCubes [i, j].UpdateOnItemTaken ();
			}
		}
	}

	/// <summary>
	/// Toggles visibility of every cube, the wall, each laser and each robot together, so floorwall
	/// must be set before the first call.
	/// </summary>
	public void ShowFloor(bool t)
	{
		for (int i = 0; i < TerrainBuilder.instance.floorWidth; i++) {
			for (int j = 0; j < TerrainBuilder.instance.floorHeight; j++) {
				rowCubes [i, j].ShowCube (t);
			}
		}
		floorwall.enabled = t;
		foreach (LaserTrap_Behaviour lz in laserTraps)
        {
			lz.Show (t);
        }
		foreach (RobotEnemieBehaviour rz in robots)
        {
			rz.Show (t);
        }
	}

	public void SilentFloor(bool t)
	{
		foreach (LaserTrap_Behaviour lz in laserTraps)
		{
			lz.silent = t;
		}
	}

	public void Recycle()
	{
		for (int i = 0; i < TerrainBuilder.instance.floorWidth; i++) {
			for (int j = 0; j < TerrainBuilder.instance.floorHeight; j++) {
				rowCubes [i, j].Recycle ();
			}
		}

		foreach (LaserTrap_Behaviour lz in laserTraps)
		{
			lz.Recycle ();
		}

		foreach (RobotEnemieBehaviour rz in robots)
		{
			rz.Recycle ();
		}

		robots.Clear ();
		laserTraps.Clear ();
	}

	public void RecycleItems()
	{
		for (int i = 0; i < TerrainBuilder.instance.floorWidth; i++) {
			for (int j = 0; j < TerrainBuilder.instance.floorHeight; j++) {
				rowCubes [i, j].RecycleItem ();
			}
		}
	}

	/// <summary>
	/// Scans column by column and returns the first portal cube that is not mPortal, or null. A
	/// floor built with two portals thus yields the partner of the one passed in.
	/// </summary>
	public CubeObjectInfo GetNextPortal(CubeObjectInfo mPortal)
	{
		for (int i = 0; i < TerrainBuilder.instance.floorWidth; i++) {
			for (int j = 0; j < TerrainBuilder.instance.floorHeight; j++) {
				if (rowCubes [i, j].cubeType == TerrainBuilder.CubeTypes.portal && rowCubes [i, j] != mPortal)
					return rowCubes [i, j];
			}
		}

		return null;
	}
}
