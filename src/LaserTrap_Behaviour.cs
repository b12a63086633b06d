/*
 * Runs a laser trap between two cubes. Init places two emitters above the cubes, draws the beam
 * between them, picks random timings and starts two coroutines. TrapLife cycles the laser through
 * one-second warning particles followed by on and off phases, and LaserDetection linecasts between
 * the emitters every frame while the laser is on. A hit breaks a robot piece; with no pieces left
 * it loses a heart and ends the game, unless a protection power-up absorbs it. Show(false) hides
 * the trap and halts the cycle, and Recycle returns the object to its pool.
 */
using UnityEngine;
using System.Collections;

public class LaserTrap_Behaviour : MonoBehaviour {
	public CubeObjectInfo startCube;
	public CubeObjectInfo finishCube;

	/// <summary>
	/// When true, the on and off sounds are muted; Show(false) sets it.
	/// </summary>
	public bool silent;
	public LineRenderer mLaser;

	public enum TrapState {opened, closed};
	public TrapState tState;

	public float rate;
	public float trapTime;

	public Transform laserPartOne; public PoolParticleHelper laserPartOneEffect;
	public Transform laserPartTwo; public PoolParticleHelper laserPartTwoEffect;

	public LayerMask mLayer;

	public float prelaserTime = 1f;

	public int trapForce = 1;

	public void Init (CubeObjectInfo startCube, CubeObjectInfo finishCube) {
		silent = false;
		this.startCube = startCube;
		this.finishCube = finishCube;

		// Each emitter starts 0.35 above its cube and faces the other, then steps back 0.5 and up
		// 0.5 along its own axes.
		laserPartOne.position = startCube.transform.position + Vector3.up * 0.35f;
		laserPartTwo.position = finishCube.transform.position + Vector3.up * 0.35f;
		
		laserPartOne.LookAt(laserPartTwo.transform.position);
		laserPartTwo.LookAt(laserPartOne.transform.position);

		laserPartOne.position += -laserPartOne.forward * 0.5f;
		laserPartOne.position += laserPartOne.up * 0.5f;

		laserPartTwo.position += -laserPartTwo.forward * 0.5f;
		laserPartTwo.position += laserPartTwo.up * 0.5f;

		// The beam ends are set only here.
		mLaser.SetPosition(0, laserPartOne.position);
		mLaser.SetPosition(1, laserPartTwo.position);

		// These are integer overloads, so rate is 3 or 4 s and trapTime is 2 or 3 s.
		rate = Random.Range(3, 5);
		trapTime = Random.Range(2, 4);
		tState = TrapState.closed;

		laserPartOneEffect.Stop();
		laserPartTwoEffect.Stop();

		mLaser.enabled = false;

		StartCoroutine("TrapLife");
		StartCoroutine("LaserDetection");
	}

	public void Show(bool t) {
		// The beam stays hidden unless the trap is shown and currently on.
		mLaser.enabled = t && tState == TrapState.opened;
		laserPartOne.GetComponent<Renderer>().enabled = t;
		laserPartTwo.GetComponent<Renderer>().enabled = t;
		silent = !t;
		
		if (!t) {
			// The cycle stops with the trap closed, so a hidden trap cannot hit.
			StopCoroutine("PrePlayLaser");
			// Stopping by name works because these coroutines were started by name. LaserDetection
			// keeps running but finds the trap closed.
			StopCoroutine("TrapLife");
			tState = TrapState.closed;
			laserPartOneEffect.Stop();
			laserPartTwoEffect.Stop();
		}
	}

	public IEnumerator TrapLife() {
		// The integer Range gives a start delay of 0, 1, 2 or 3 s.
		yield return new WaitForSeconds(UnityEngine.Random.Range(0, 4));

		while (true) {
			// Each PrePlayLaser adds its own one-second warning, so the on and off phases last
			// trapTime and rate. Example: trapTime 2 and rate 3 give the laser on from 1 to 3 s
			// and off until 6 s.
			StartCoroutine("PrePlayLaser", true);
			yield return new WaitForSeconds(trapTime);
			StartCoroutine("PrePlayLaser", false);
			yield return new WaitForSeconds(rate);
		}
	}
	
	public void PlayTrap (bool forward) {
		if (forward) {
			tState = TrapState.opened;
			mLaser.enabled = true;
			if (!silent) AudioManager.instance.PlayClip("Traps", "laser on", 1f);
		} else {
			tState = TrapState.closed;
			mLaser.enabled = false;
			if (!silent) AudioManager.instance.PlayClip("Traps", "laser off", 1f);
		}
	}

	public IEnumerator PrePlayLaser (bool t) {
		laserPartOneEffect.Play();
		laserPartTwoEffect.Play();
		yield return new WaitForSeconds(1f);
		laserPartOneEffect.Stop();
		laserPartTwoEffect.Stop();
		PlayTrap(t);
	}

	public IEnumerator LaserDetection () {
		while (true) {
			// Nothing is tested while the trap is closed or in inmortalMode.
			if (tState == TrapState.opened && !GameController.instance.inmortalMode) {
				Debug.DrawLine(laserPartOne.transform.position, laserPartTwo.transform.position, Color.red);
				RaycastHit hit;
				if (Physics.Linecast(laserPartOne.transform.position, laserPartTwo.transform.position, out hit, mLayer)) {
					OnLaserDetection(hit.point);
				}
			}
			yield return null;
		}
	}
	
	public void OnLaserDetection (Vector3 damagePoint) {
		// The damaged flag stops the per-frame linecast from hitting repeatedly, and hits only
		// count while the state is Playing.
		if (RobotController.instance.damaged || GameController.instance.gState != GameController.GameState.Playing) return;
		
		if (PowerUpsController.instance.isProtected) {
			// Protection absorbs the hit but still marks the robot as damaged.
			RobotController.instance.damaged = true;
			PoolManager.Spawn("ProtectedExplosionEffect", RobotController.instance.transform.position + Vector3.up * 0.5f);
			
			AudioManager.instance.PlayClip("Effects", "protectedExplosion");
		} else {
			if (RobotPartsController.instance.currentPiecesCount > 0) {
				// trapForce goes to BreakRobotPiece; the life is spared while pieces remain.
				RobotPartsController.instance.BreakRobotPiece(trapForce);
				RobotController.instance.damaged = true;
				PoolManager.Spawn("chispas", RobotController.instance.transform.position + Vector3.up * 0.5f);
			} else {
				LifeController.instance.OnLostHeart();
				PoolManager.Spawn("ExplosionEffect", RobotController.instance.transform.position + Vector3.up * 0.5f);
				
				AudioManager.instance.PlayClip("Effects", "explosion");
				
				OneSignal.SendTag("LastGameLostReason", "Laser");
				
				GameController.instance.OnLost();
			}
		}
	}

	public void Recycle () {
		GetComponent<PoolItem>().Recycle();
	}
}
