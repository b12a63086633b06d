/*
 * Keeps track of the single active power-up, applies its effect to the robot and the life counter,
 * ends it when its uses or time run out, and stores upgrade levels in PlayerPrefs. OnUsePowerUp
 * first ends any active power-up. It then sets the use count from the upgrade level and starts
 * either the shield (a spawned object plus protected hearts) or the jetpack (a timer coroutine).
 * OnPowerUpFinished undoes the effect, clears powerUpInUse and schedules the spawned object for
 * recycling. Shield uses are spent by reading isProtected, so that getter changes state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PowerUpsController : MonoBehaviour 
{
	public static PowerUpsController instance;
	public List<PowerUpConfig> powerUps;
	public MarketTabItem marketTab;

	[System.NonSerialized]public PowerUpConfig powerUpInUse;
	public PowerUpsTableController mContent;

	public int usedPowerUpsCount;

	/// <summary>
	/// Reading this is not side-effect free: while a shield is active, each read tells
	/// LifeController a protected heart was lost and spends one use. For example, with usesAmount
	/// 2, the second read finishes the power-up.
	/// </summary>
	public bool isProtected
	{
		get
		{
			bool prot = false;
			if(powerUpInUse!=null && powerUpInUse.type==PowerUpType.Protect)
			{
				prot = true;
				LifeController.instance.OnLostProtectedHeart();
				powerUpInUse.usesAmount--;
				if(powerUpInUse.usesAmount == 0)
					OnPowerUpFinished();
			}
			return prot;
		}
	}
	public bool usingJetpack
	{
		get
		{
			bool jetpack = false;
			if(powerUpInUse!=null && powerUpInUse.type==PowerUpType.Jetpack)
			{
				jetpack = true;
			}
			return jetpack;
		}
	}

	private void Awake()
	{
		instance = this;
		powerUpInUse = null;
	}

	// Use this for initialization
	void Start ()
	{
		// On first run, the current upgrade levels are written so the key exists for later loads.
		if(PlayerPrefs.HasKey("powerups"))
			LoadData();
		else
		{
			SaveData();
		}
		marketTab.ShowWindow(true);
		mContent.Initialize();
		marketTab.ShowWindow(false);
	}

	public PowerUpConfig GetPowerUpByType(PowerUpType t)
	{
		return powerUps.Find(pu=>pu.type == t);
	}

	public void OnUsePowerUp(PowerUpType t)
	{
		if(powerUpInUse!=null)
		{
			OnPowerUpFinished();
		}
		// The uses formula below means upgrade 2 with multiplier 3 gives 9 uses. The shield reads
		// this as a count of protected hearts, the jetpack as seconds.
		usedPowerUpsCount++;
		powerUpInUse = GetPowerUpByType(t);
		powerUpInUse.inUse = true;
		powerUpInUse.usesAmount = (powerUpInUse.currentUpgrade+1) * powerUpInUse.multiplier;
		AudioManager.instance.PlayClip("Effects","usePowerup");
		// Stops an earlier jetpack timer, so it cannot end the power-up that is starting now.
		StopCoroutine("PowerUpInUse");
		switch(t)
		{
			case PowerUpType.Protect:
				PoolItem p = PoolManager.Spawn(powerUpInUse.powerupName);
				powerUpInUse.powerupObject = p.gameObject;
				p.transform.SetParent(RobotController.instance.transform);
				p.transform.localPosition = Vector3.zero;
				p.transform.localPosition += Vector3.up * 0.5f;
				LifeController.instance.ResetProtectionPowerUp();
				for (int i = 0; i < powerUpInUse.usesAmount; i++)
				{
					LifeController.instance.AddHeartProtection(true);
				}
			break;
			case PowerUpType.Jetpack:
				StartCoroutine("PowerUpInUse",t);
				RobotController.instance.OnEquipJetpack();
			break;
		}
	}

	public IEnumerator PowerUpInUse(PowerUpType t)
	{
		powerUpInUse = GetPowerUpByType(t);
		powerUpInUse.inUse = true;
		// For the jetpack, usesAmount is a duration in seconds.
		yield return new WaitForSeconds(powerUpInUse.usesAmount);
		OnPowerUpFinished();
	}

	public void OnPowerUpFinished()
	{
		powerUpInUse.inUse = false;
		if(powerUpInUse.type == PowerUpType.Protect)
		{
			LifeController.instance.ResetProtectionPowerUp();
		}
		else if(powerUpInUse.type == PowerUpType.Jetpack)
		{
			// The jetpack's own wind-down runs on the robot, and the object recycle is delayed by
			// the same finishDelayTime.
			RobotController.instance.StartCoroutine("FinishedJetpack",powerUpInUse.finishDelayTime);
		}
		StartCoroutine("RecyclePowerUp",powerUpInUse.finishDelayTime);
		// RecyclePowerUp has already read powerUpInUse by this point, because StartCoroutine runs
		// it up to its first yield.
		powerUpInUse = null;
	}
	/// <summary>
	/// Recycles the finished power-up's object after the delay; a power-up used during the delay
	/// keeps its own.
	/// </summary>
	public IEnumerator RecyclePowerUp(float delay)
	{
		// The object is taken into a local and the field cleared at once, before the delay, so a
		// later power-up's object is never recycled here.
		GameObject powerupObject = powerUpInUse.powerupObject;
		powerUpInUse.powerupObject = null;
		if(delay>0)
			yield return new WaitForSeconds(delay);
		if(powerupObject!=null)
		{
			powerupObject.GetComponent<PoolItem>().Recycle();
		}
		yield return null;
	}

	public void Reset()
	{
		usedPowerUpsCount = 0;
		// The timer is stopped first, so it cannot call OnPowerUpFinished again once powerUpInUse
		// is null.
		if(powerUpInUse!=null)
		{
			StopCoroutine("PowerUpInUse");
			OnPowerUpFinished();
		}
		foreach(PowerUpConfig item in powerUps)
		{
			item.amount = 0;
			// Collected counts go to zero and uses are refilled from the current upgrade level.
			item.usesAmount = (item.currentUpgrade+1) * item.multiplier;
		}
		powerUpInUse = null;
	}

	public void OnBuyUpgrade(PowerUpConfig item)
	{
		// Saved straight away, so a bought level survives a restart.
		item.currentUpgrade++;
		SaveData();
	}

	public void SaveData()
	{
		string d = string.Empty;
		int i = 0;
		// Entries are joined with commas, none after the last; ids 0 and 1 at levels 2 and 0 give
		// "0.2,1.0".
		foreach(PowerUpConfig item in powerUps)
		{
			d+=item.saveData;
			if(i<powerUps.Count-1)
				d+=",";
			i++;
		}
		PlayerPrefs.SetString("powerups",d);
	}

	public void LoadData()
	{
		string d = PlayerPrefs.GetString("powerups");
		string[] items = d.Split(',');
		for(int i = 0;i<items.Length;i++)
		{
			// Each entry is split at the dot: "3.2" gives id "3" and upgrade 2. The id is matched
			// against each config's id as a string.
			string[] parts = items[i].Split('.');
			string id = parts[0];
			int upgrade = int.Parse(parts[1]);

			PowerUpConfig itemData = powerUps.Find(item=>item.id.ToString().Equals(id));
			itemData.currentUpgrade = upgrade;
		}
	}

	public enum PowerUpType
	{
		Protect,
		Jetpack,
		Jumper
	}
}

[System.Serializable]
public class PowerUpConfig 
{
	public int id; //To kind of identify every item
	public PowerUpsController.PowerUpType type;
	public int amount;
	public float duration = 5f;
	public float finishDelayTime;
	public int multiplier = 1;
	public string spriteName;

	//for levels
	public string pickupName;
	public string powerupName;

	//for market
	public string displayName;
	public string description;

	/// <summary>
	/// Remaining shield hearts or jetpack seconds for the current activation.
	/// </summary>
	public int usesAmount;
	public bool inUse;
	public GameObject powerupObject;
	//-- for the shop
	public int currentUpgrade;
	public List<int> upgradesCost;
	/// <summary>
	/// "id.upgrade" is the format LoadData parses.
	/// </summary>
	public string saveData
	{
		get
		{
			return id.ToString()+"."+currentUpgrade.ToString();
		}
	}
}
