using UnityEngine;

/// <summary>
/// Runs one game: waits for the start tap, plays, ends the run when the robot is lost, and reloads the
/// game scene for the next one.
/// </summary>
public class GameController : MonoBehaviour {

	public static GameController instance;
	public enum GameState {WaitingToStart, Playing, Finished, Menu, Options};
	public GameState gState;
	public bool inmortalMode;
	public int startLifes = 1;

	void Awake() {
		instance = this;
		gState = GameState.WaitingToStart;
	}

	void Start() {
		LifeController.instance.OnCreateHearts(startLifes);
		InventoryController.instance.LoadInventory();
		HUDController.instance.OnStartGame();
		HUDController.instance.ShowArrow(true);
	}

	public void StartGame() {
		if (gState != GameState.WaitingToStart) return;
		gState = GameState.Playing;
		HUDController.instance.ShowStartCollider(false);
		HUDController.instance.ShowArrow(false);
		HUDController.instance.ShowJoystick(true);
		PowerUpsController.instance.Reset();
		PowerUpsInGame.instance.OnStartGame();
	}

	public void OnLost() {
		gState = GameState.Finished;
		PhotoCamera.instance.TakePhoto();
		FinishController.instance.OnFinish();
		InventoryController.instance.ClearSelected();
		DiamondRobotDataManager.instance.SaveItems();
	}

	public void OnRestart() {
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
	}
}
