/*
 * Keeps recycled instances in one stack per pool name. Spawn pops the latest one, or, when none is
 * waiting, instantiates the prefab of that name, names it after the pool and parents it here. In
 * both cases it then activates the instance. PoolItem.Recycle deactivates an item and calls
 * Recycle, which pushes it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps recycled instances of its prefabs by prefab name and hands them out again.
/// </summary>
public class PoolManager : MonoBehaviour {

	public static PoolManager instance;
	public List<GameObject> prefabs;
	Dictionary<string, Stack<PoolItem>> recycled = new Dictionary<string, Stack<PoolItem>>();

	void Awake() {
		instance = this;
	}

	public static PoolItem Spawn(string poolName) {
		Stack<PoolItem> stack;
		PoolItem item = null;
		if (instance.recycled.TryGetValue(poolName, out stack) && stack.Count > 0) {
			item = stack.Pop();
		} else {
			GameObject go = (GameObject) Instantiate(instance.prefabs.Find(p => p.name == poolName));
			go.name = poolName;
			go.transform.SetParent(instance.transform);
			item = go.GetComponent<PoolItem>();
			if (item == null) item = go.AddComponent<PoolItem>();
			item.poolName = poolName;
		}
		item.gameObject.SetActive(true);
		return item;
	}

	public static PoolItem Spawn(string poolName, Vector3 position) {
		PoolItem item = Spawn(poolName);
		item.trans.position = position;
		return item;
	}

	public void Recycle(PoolItem item) {
		if (!recycled.ContainsKey(item.poolName)) recycled[item.poolName] = new Stack<PoolItem>();
		// The Contains check keeps a second Recycle of the same item from stacking it twice, which
		// would let Spawn hand it to two callers.
		if (!recycled[item.poolName].Contains(item)) recycled[item.poolName].Push(item);
	}
}
