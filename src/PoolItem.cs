using UnityEngine;

/// <summary>
/// One pooled instance; Recycle hides it and hands it back to PoolManager.
/// </summary>
public class PoolItem : MonoBehaviour {

	public Transform trans;
	public string poolName;

	void Awake() {
		trans = transform;
	}

	public void Recycle() {
		gameObject.SetActive(false);
		PoolManager.instance.Recycle(this);
	}

	public void ReParent() {
		trans.SetParent(PoolManager.instance.transform);
	}
}
