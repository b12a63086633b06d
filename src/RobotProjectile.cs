/*
 * Moves a pooled shot each frame along the direction given to Init, and returns it to the pool
 * after its life time or when it touches the Player. Init must follow every spawn, because Update
 * checks the end time that Init sets. A hit is resolved by the shield first, then by armour
 * pieces, then by a lost heart.
 */
using UnityEngine;

/// <summary>
/// A turret's shot: flies straight and hurts the robot as a laser does; recycled on a hit or after its life time.
/// </summary>
public class RobotProjectile : MonoBehaviour {

	public float speed = 8f;
	public float lifeTime = 3f;
	public int force = 1;
	Vector3 direction;
	float endTime;

	public void Init(Vector3 direction) {
		this.direction = direction;
		endTime = Time.time + lifeTime;
	}

	void Update() {
		// The direction is not normalised, so its length scales the speed.
		transform.position += direction * speed * Time.deltaTime;
		if (Time.time > endTime) GetComponent<PoolItem>().Recycle();
	}

	void OnTriggerEnter(Collider col) {
		if (col.tag != "Player") return;
		// The shot is recycled before the checks below, so it is spent even when the robot is
		// already damaged or the game is not in the Playing state.
		GetComponent<PoolItem>().Recycle();
		if (RobotController.instance.damaged || GameController.instance.gState != GameController.GameState.Playing) return;
		Vector3 effectPosition = RobotController.instance.transform.position + Vector3.up * 0.5f;
		if (PowerUpsController.instance.isProtected) {
			RobotController.instance.damaged = true;
			PoolManager.Spawn("ProtectedExplosionEffect", effectPosition);
			AudioManager.instance.PlayClip("Effects", "protectedExplosion");
		} else if (RobotPartsController.instance.currentPiecesCount > 0) {
			RobotPartsController.instance.BreakRobotPiece(force);
			RobotController.instance.damaged = true;
			PoolManager.Spawn("chispas", effectPosition);
		} else {
			LifeController.instance.OnLostHeart();
			PoolManager.Spawn("ExplosionEffect", effectPosition);
			AudioManager.instance.PlayClip("Effects", "explosion");
			OneSignal.SendTag("LastGameLostReason", "Projectile");
			GameController.instance.OnLost();
		}
	}
}
