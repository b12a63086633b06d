/*
 * Keeps a life counter and a row of pooled heart icons under a UITable in step: each added heart
 * spawns an icon and raises currentLifes, and each lost heart recycles the newest icon and lowers
 * it. Ordinary hearts and protection hearts are kept in separate lists, so losing one kind never
 * removes the other kind.
 */
using UnityEngine;
using System.Collections.Generic;

public class LifeController : MonoBehaviour {

	public static LifeController instance;

	public UITable mTable;

	public int currentLifes;
	public List<GameObject> hearts;
	public List<GameObject> powerup_hearts;

	void Awake () {
		instance = this;
		mTable = GetComponent<UITable>();
		powerup_hearts = new List<GameObject>();
		hearts = new List<GameObject>();
	}

	/// <summary>
	/// Resets only the counter, not the lists, so any icons already present stay; for example,
	/// lifes 3 gives currentLifes 3 and one reposition at the end instead of one per heart.
	/// </summary>
	public void OnCreateHearts(int lifes)
	{
		currentLifes = 0;
		for(int i = 0; i < lifes; i++)
		{
			AddHeart(false);
		}
		mTable.repositionNow = true;
	}

	public void AddHeart( bool update)
	{
		currentLifes++;
		PoolItem heart = PoolManager.Spawn("heart");
		heart.trans.SetParent(mTable.transform);
		heart.trans.localPosition = Vector3.zero;
		heart.trans.localScale = Vector3.one;
		hearts.Add(heart.gameObject);
		if(update)mTable.repositionNow = true;
	}

	public void AddHeartProtection(bool update)
	{
		currentLifes++;
		PoolItem heart = PoolManager.Spawn("heart_protection");
		heart.trans.SetParent(mTable.transform);
		heart.trans.localPosition = Vector3.zero;
		heart.trans.localScale = Vector3.one;
		powerup_hearts.Add(heart.gameObject);
		if(update)mTable.repositionNow = true;
	}

	public void ResetProtectionPowerUp()
	{
		// Subtracts all protection hearts at once; for example, 5 lives with 2 protection hearts
		// leaves 3.
		currentLifes -= powerup_hearts.Count;
		foreach(GameObject heart in powerup_hearts)
		{
			heart.GetComponent<PoolItem>().Recycle();
		}
		powerup_hearts.Clear();
		mTable.repositionNow = true;
	}

	public void OnLostHeart()
	{
		currentLifes--;
		// Takes the newest icon; with an empty list the index is -1 and the list indexer throws.
		hearts[hearts.Count - 1].GetComponent<PoolItem>().Recycle();
		hearts.Remove(hearts[hearts.Count - 1]);
		mTable.repositionNow = true;
	}

	public void OnLostProtectedHeart()
	{
		currentLifes--;
		powerup_hearts[powerup_hearts.Count - 1].GetComponent<PoolItem>().Recycle();
		powerup_hearts.Remove(powerup_hearts[powerup_hearts.Count - 1]);
		mTable.repositionNow = true;
	}
	
}
