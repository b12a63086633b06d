/*
 * A power-up pickup on a cube. SetPowerUp swaps in the pooled visual for the given type. A
 * collider tagged Player plays the sound, adds the power-up, spawns a pickup effect and tells the
 * cube. Recycle returns both the visual and this object's parent to their pools.
 */
using UnityEngine;

public class PickUp_PowerUp : MonoBehaviour {

	public PowerUpsController.PowerUpType powerUpType;
	public CubeObjectInfo currentCube;
	
	public GameObject mEffect;

	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player")
		{
			AudioManager.instance.PlayClip("Effects","tuerca");
			PowerUpsInGame.instance.AddPowerUp(powerUpType, true);
			PoolManager.Spawn("PickUp_Effect", transform.position);
			currentCube.OnPowerUpTaken();
		}
	}

	public void Recycle()
	{
		mEffect.GetComponent<PoolItem>().Recycle();
		transform.parent.GetComponent<PoolItem>().Recycle();
		mEffect = null;
	}

	public void SetPowerUp(PowerUpsController.PowerUpType type)
	{
		powerUpType = type;
		// When mEffect is unset but a child is present, the first child is taken as the old visual
		// and recycled, so one visual remains.
		if( mEffect != null || transform.childCount != 0 )
		{
			if(mEffect != null)
			{
				mEffect.GetComponent<PoolItem>().Recycle();
				mEffect = null;
			}
			else
			{
				transform.GetChild(0).GetComponent<PoolItem>().Recycle();
			}
		
		}
		
		PoolItem pickup = PoolManager.Spawn(PowerUpsController.instance.GetPowerUpByType(type).pickupName);
		mEffect = pickup.gameObject;
		mEffect.transform.SetParent(transform);
		mEffect.transform.localPosition = Vector3.zero;
		
	}

	public void Show(bool t)
	{
		// Needs mEffect with a Renderer; Recycle and SetPowerUp leave it null until a new visual
		// is spawned.
		mEffect.GetComponent<Renderer>().enabled = t;
	}
}
