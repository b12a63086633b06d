using UnityEngine;

/// <summary>
/// Sits on the robot: takes each new swipe of CrossyControlInput and, during a run, steps the robot.
/// </summary>
public class CrossyDirectionController : MonoBehaviour {

	public static CrossyDirectionController instance;
	public enum SwipeState {none, up, down, right, left};
	public SwipeState swipeState;
	float handledSwipeTime;

	void Awake() {
		instance = this;
	}

	void Update() {
		CrossyControlInput input = CrossyControlInput.instance;
		if (input.lastSwipeTime <= handledSwipeTime) return;
		handledSwipeTime = input.lastSwipeTime;
		swipeState = (SwipeState) input.lastSwipe;
		if (GameController.instance.gState != GameController.GameState.Playing) return;
		switch (swipeState) {
		case SwipeState.up:
			RobotController.instance.Move(0, 1);
			break;
		case SwipeState.down:
			RobotController.instance.Move(0, -1);
			break;
		case SwipeState.right:
			RobotController.instance.Move(1, 0);
			break;
		case SwipeState.left:
			RobotController.instance.Move(-1, 0);
			break;
		}
	}
}
