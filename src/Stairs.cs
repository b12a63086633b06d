/*
 * Groups the cubes of one stair run with the direction that run was built in.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stairs {

	public List<CubeObjectInfo> cubes;

	public TerrainBuilder.StairsDirection direction;

	public Stairs(TerrainBuilder.StairsDirection dir)
	{
		direction = dir;
		cubes = new List<CubeObjectInfo>();
	}
}
