/*
 * Shows the power-ups picked up during a run as a UI table of pooled items, one item per type,
 * with the count kept in that type's PowerUpConfig.amount. Picking up a type either spawns its
 * item or raises its count. Using an item activates it through PowerUpsController and recycles the
 * item when the count reaches zero. OnStartGame recycles every item for a new run.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerUpsInGame : MonoBehaviour 
{	
	public static PowerUpsInGame instance;

	public UITable mTable;
	public List<PowerUpInGameItem> powerUps;
	public int takenPowerUpsCount;

	private void Awake()
	{
		instance = this;
		mTable = GetComponent<UITable>();
	}

	public void AddPowerUp(PowerUpsController.PowerUpType type,bool update)
	{
		takenPowerUpsCount++;
		// A type with no item yet gets a pooled one, and its count starts at 1 whatever amount
		// held before.
		if(!powerUps.Exists(pu=>pu.powerupType == type))
		{
			PoolItem p = PoolManager.Spawn("powerup_ingame_item");
			p.trans.parent = mTable.transform;
			p.trans.localPosition = Vector3.zero;
			p.trans.localScale = Vector3.one;
			PowerUpConfig data = PowerUpsController.instance.GetPowerUpByType(type);
			p.gameObject.GetComponent<PowerUpInGameItem>().powerupType = type;
			p.gameObject.GetComponent<PowerUpInGameItem>().powerupIcon.spriteName = data.spriteName;
			data.amount = 1;
			p.gameObject.GetComponent<PowerUpInGameItem>().UpdateAmountLabel(1);
			powerUps.Add(p.gameObject.GetComponent<PowerUpInGameItem>());
			if(update)
				mTable.repositionNow = true;
		}
		else
		{
			PowerUpsController.instance.GetPowerUpByType(type).amount++;
			powerUps.Find(pu=>pu.powerupType == type).UpdateAmountLabel(PowerUpsController.instance.GetPowerUpByType(type).amount);
		}
	}

	public void OnUsePowerUp(PowerUpInGameItem item)
	{
		// The power-up is activated before the count drops. A count going from 1 to 0 removes the
		// item and repositions the table.
		PowerUpsController.instance.OnUsePowerUp(item.powerupType);
		PowerUpsController.instance.GetPowerUpByType(item.powerupType).amount--;
		if(PowerUpsController.instance.GetPowerUpByType(item.powerupType).amount == 0)
		{
			item.GetComponent<PoolItem>().ReParent();
			item.GetComponent<PoolItem>().Recycle();
			powerUps.Remove(item);
			mTable.repositionNow = true;
		}
		else
		{
			item.UpdateAmountLabel(PowerUpsController.instance.GetPowerUpByType(item.powerupType).amount);
		}
	}

	public void OnStartGame()
	{
		takenPowerUpsCount = 0;
		// Only the UI items are cleared here; the config amounts are zeroed by
		// PowerUpsController.Reset.
		foreach(PowerUpInGameItem item in powerUps)
		{
			item.GetComponent<PoolItem>().ReParent();
			item.GetComponent<PoolItem>().Recycle();
		}
		powerUps.Clear();
	}
}
