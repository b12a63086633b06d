using UnityEngine;
using System.Collections;

public class TrapBehaviour : MonoBehaviour {
	public enum TrapState
	{
		opened,
		closed,
		worked
	}
	public bool loop;
	public TrapState tState;
	public int trapForce = 1;
	public string openAnimName, closeAnimName;
	public float rate; // time to wait before restarting the animation
	public float trapTime; // time to wait before closing the trap

	// Use this for initialization
	void Start () {
	}
	
	public void Init(float rate, float trapTime)
	{
		this.rate = rate;
		this.trapTime = trapTime;
		tState = TrapState.closed;
		StartCoroutine("TrapLife");
	}

	/// <summary>
	/// Runs forever once Init starts it: open, wait for the open clip to finish plus trapTime,
	/// close, then wait rate before reopening.
	/// </summary>
	public IEnumerator TrapLife()
	{
		while ( true)
		{
			PlayTrap(true);
			yield return new WaitForSeconds(GetComponent<Animation>()[openAnimName].length);
			yield return new WaitForSeconds(trapTime);
			PlayTrap(false);
			yield return new WaitForSeconds(rate);
		}
	}

	// forward true is opening the trap and false for close the trap
	// finally enable collider if the trap is opened or disabled if the trap is closed
	public void PlayTrap(bool forward)
	{
		string aName = forward ? openAnimName : closeAnimName;
		GetComponent<Animation>().Play(aName);
		// The collider is live only while the trap is open, so a closed trap cannot hurt the
		// robot.
		if ( forward )
		{
			GetComponent<Collider>().enabled = true;
			tState = TrapState.opened;
		}
		else
		{
			
			GetComponent<Collider>().enabled = false;
			tState = TrapState.closed;
		}
		
	}

	// deactivate the player if he entered into the collider when trap is opened
	void OnTriggerEnter(Collider col)
	{
		if ( col.tag == "Player")
		{
			if ( tState == TrapState.opened)
			{
				// A robot already damaged, or a game not in the Playing state, takes no hit.
				if ( RobotController.instance.damaged || GameController.instance.gState != GameController.GameState.Playing)
					return;

				// Marking the trap as worked and dropping its collider makes one opening cost at
				// most one part or one loss.
				tState = TrapState.worked;
				GetComponent<Collider>().enabled = false;
				// if there is pieces broke a piece of robot
				if ( RobotPartsController.instance.currentPiecesCount > 0)
				{
					RobotPartsController.instance.BreakRobotPiece(trapForce);
					RobotController.instance.damaged = true;
				}
				else
				{
					// if there are no more piece on player robot spawn blood pool and game end.
					PoolManager.Spawn("blood", 
					                  col.transform.position + Vector3.up * 1);
					GameController.instance.OnLost();
				}
			}
		}
	}
}
