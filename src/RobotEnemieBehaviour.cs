/*
 * An enemy that hides in a cube and rises to shoot at the player. Init resets its state and starts
 * AttackBehaviour, a per-frame loop that acts only while the player's currentHeight matches the
 * cube's height. From hide, the loop may start AttackRoutine, which raises and aims the renderer
 * and then calls Attack to fire and enter waiting. From waiting, it either fires again or starts
 * HideRoutine. The prepared flag skips the rise on repeat shots and is cleared once HideRoutine
 * has lowered the robot.
 */
using UnityEngine;
using System.Collections;

public class RobotEnemieBehaviour : MonoBehaviour {

	public CubeObjectInfo mCube;
	public float attackRate;
	public float attackVelocity;
	public float nextFire;
	public float lastAttackedTime;
	public EnemieState e_state;
	public int minAttackDistance;
	public int sureAttackDistance;
	public Transform robotRenderer;
	public Transform gun;
	public Animation mCubeAnimation;
	bool prepared;
	
	public float stateTime;
	
	public void Recycle(){
		GetComponent<PoolItem>().Recycle();
	}
	
	public void Init( float vel , CubeObjectInfo cube){
		this.mCube = cube;
		e_state = EnemieState.hide;
		stateTime = 0;
		prepared = false;
		attackVelocity = vel;
		
		attackRate = 3;
		
		transform.position = cube.transform.position;
		
		// Puts the renderer back on this object's origin, which was just placed at the cube.
		robotRenderer.transform.localPosition = Vector3.zero;
		mCubeAnimation = cube.transform.GetChild(0).GetComponent<Animation>();
		mCubeAnimation.Play("Cerrar");
		// Integer Random.Range excludes its upper bound, so the first delay is 1, 2 or 3 seconds.
		StartCoroutine("AttackBehaviour" , Random.Range(1,4) );		
	}
	
	public void Show( bool t ){
		// Turns every child MeshRenderer on or off together.
		for( int i = 0; i < GetComponentsInChildren<MeshRenderer>().Length ; i++)
			GetComponentsInChildren<MeshRenderer>()[i].enabled = t;
	}
	
	public IEnumerator AttackBehaviour( float activationTime){
		yield return new WaitForSeconds(activationTime);

		while(true){
			if( RobotController.instance.currentHeight == mCube.height ){
				if( e_state == EnemieState.hide){
					stateTime += Time.deltaTime;
					// stateTime counts seconds spent hidden, because deltaTime is added each
					// frame; an attack is tried only once attackRate seconds have passed since
					// lastAttackedTime.
					if( lastAttackedTime + attackRate < Time.time){
						// The chance is rolled every frame: beyond minAttackDistance and after 2
						// seconds hidden, there is a 10% roll, plus a second 15% roll when also
						// beyond sureAttackDistance.
						float dist = Vector3.Distance( transform.position , RobotController.instance.transform.position);
						
						if(dist > minAttackDistance && stateTime  > 2)
							if( Random.value < 0.1f || ( dist > sureAttackDistance && Random.value < 0.15f ))
						   		StartCoroutine("AttackRoutine");
					}
				}else if( e_state == EnemieState.waiting){
					stateTime += Time.deltaTime;
					
					// Example: with attackVelocity 1, nextFire passes after 1 second while
					// stateTime is still below 2, so the robot hides instead of firing again.
					if( nextFire < Time.time ){
						float dist = Vector3.Distance( transform.position , RobotController.instance.transform.position);
						if(dist > minAttackDistance && stateTime  > 2)
							StartCoroutine("AttackRoutine");
						else
							StartCoroutine("HideRoutine");
						
					}else{
						
						float dist = Vector3.Distance( transform.position , RobotController.instance.transform.position);
						// HideRoutine sets hide at once, so this branch ends on the next frame,
						// though this frame still turns the robot.
						if( dist < minAttackDistance )
							StartCoroutine("HideRoutine");
						
						
						Vector3 playerPosition = RobotController.instance.transform.position;
						Vector3 dir = playerPosition - robotRenderer.position;
						
						Quaternion initRotation = robotRenderer.rotation;
						// Eases toward the player at a rate tied to frame time; the next step
						// keeps only the yaw.
						Quaternion nextRot = Quaternion.Lerp ( initRotation , Quaternion.LookRotation(dir) , Time.deltaTime * 5);
						robotRenderer.rotation = nextRot;
				
						robotRenderer.eulerAngles = new Vector3( 0 , robotRenderer.eulerAngles.y , 0);
					}
				}

			}
			yield return null;	
		}
	}
	
	public IEnumerator AttackRoutine(){
		// While preparing, AttackBehaviour matches neither branch, so it cannot start a second
		// routine.
		e_state = EnemieState.preparing;
		float timer = 0;
		float lerpTime = 0.2f;

		mCubeAnimation.Play("Abrir");
		AudioManager.instance.PlayClip("Effects","trapdoor");
		Vector3 playerPosition = RobotController.instance.transform.position;
		Vector3 dir = playerPosition - robotRenderer.position;
		
		Quaternion initRotation = robotRenderer.rotation;
		float initHeight =  mCube.transform.position.y;
		float nextHeight = initHeight + 1;		
		// The rise and turn take 0.2 seconds. On the last frame, t can pass 1, and both Lerp calls
		// clamp it.
		while(timer/lerpTime < 1){
			timer += Time.deltaTime;
			
			// A repeat shot from waiting is already raised, so it only re-aims.
			if(!prepared){
				float height = Mathf.Lerp(initHeight , nextHeight , timer/lerpTime );
				Vector3 pos = robotRenderer.transform.position;
				pos.y = height;
				robotRenderer.transform.position = pos;
			}
			
			Quaternion nextRot = Quaternion.Lerp ( initRotation , Quaternion.LookRotation(dir) , timer/lerpTime );
			robotRenderer.rotation = nextRot;
	
			robotRenderer.eulerAngles = new Vector3( 0 , robotRenderer.eulerAngles.y , 0);
			yield return null;
		}
		prepared = true;
		
		// Sets when the waiting branch may next fire or hide.
		nextFire = Time.time + attackVelocity;
		Attack();
	}
	
	public IEnumerator HideRoutine(){
		AudioManager.instance.PlayClip("Effects","trapdoor");
		mCubeAnimation.Play("Cerrar");
		float timer = 0;
		float lerpTime = 0.2f;
		e_state = EnemieState.hide;
		stateTime = 0;
		
		Vector3 playerPosition = RobotController.instance.transform.position;
		Vector3 dir = robotRenderer.position - playerPosition;
		
		Quaternion initRotation = robotRenderer.rotation;
		float nextHeight = mCube.transform.position.y;
		float curHeight = robotRenderer.transform.position.y;
		// Lowers the robot from its current height back to the cube's height over 0.2 seconds.
		while(timer/lerpTime < 1){
			timer += Time.deltaTime;
			
			float height = Mathf.Lerp(curHeight , nextHeight , timer/lerpTime );
			Vector3 pos = robotRenderer.transform.position;
			pos.y = height;
			robotRenderer.transform.position = pos;
			
			yield return null;
		}
		prepared = false;
	}
	
	public void Attack(){
		e_state = EnemieState.waiting;
		stateTime = 0;
		// The projectile spawns at the gun and travels along the gun's forward direction.
		PoolItem proj = PoolManager.Spawn("Projectile" , gun.transform.position);
		RobotProjectile p = proj.GetComponent<RobotProjectile>();
		p.Init(gun.forward);
		
		AudioManager.instance.PlayClip("Traps","rocket");
	}

    public enum EnemieState{ attacking, preparing, hide , waiting
	}
}
