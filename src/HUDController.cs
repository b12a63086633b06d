/*
 * Drives the in-game HUD. It shows or hides the joystick, the start collider and the character
 * button, places an arrow over the robot, shows the new-record window, and opens or closes the
 * menu window. Opening and closing change GameController's state at once and start a 0.5 s
 * transition. The windows are swapped after that delay, and the robot is handed to
 * InventoryController. Awake stores the latest instance in the static field that other controllers
 * read.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Analytics;

public class HUDController : MonoBehaviour {
	public static HUDController instance;
	public GameObject arrow;
	public GameObject joystick;
	public UILabel titleLabel;
	public UILabel distanceLabel;
	public UILabel recordLabel;
	public UILabel newRecordLabel;
	public UIPlayAnimation newRecordWindowAnimation;

	public Camera camera2D;

	public GameObject leaderboardsButton;
	public GameObject loginButton;

	public GameObject menuWindow;
	public GameObject characterButton;
	public GameObject videoWindow;
	public GameObject messageEarn;

	// MERCADO >>>
	public Color normalTabColor;
	public Color selectedTabColor;
	
	public GameObject startCollider;

	public int withoutAdsGamesCount = 0;

	public UILabel helpTextLabel;

	void Awake() {
		instance = this;
	}

	public void OnTitleAppeared() {
		GameController.instance.gState = GameController.GameState.WaitingToStart;
	}

	public void ShowStartCollider (bool t) {
		NGUITools.SetActive(startCollider, t);
	}
	
	public void OnStartGame() {
		ShowStartCollider(true);
	}

	public void ShowJoystick(bool t) {
		// The scale tween is replayed only on a hidden-to-shown change, so repeated show calls
		// don't restart it.
		bool previous = joystick.activeSelf;
		NGUITools.SetActive(joystick, t);
		if (t && !previous) {
			joystick.GetComponent<TweenScale>().ResetToBeginning();
			joystick.GetComponent<TweenScale>().enabled = true;
			joystick.GetComponent<TweenScale>().Play();
		}
	}

	public void ShowArrow(bool enable) {
		NGUITools.SetActive(arrow, enable);
		if (enable) {
			Transform a = arrow.transform.GetChild(0);
			Transform reference = RobotController.instance.transform;
			// The offset is in viewport units, so -0.02 places the arrow 2% of screen height below
			// the robot.
			Vector2 offsetScreen = new Vector2(0f, -0.02f);
			Vector3 vPos = Camera.main.WorldToViewportPoint(reference.position);
			// The robot's viewport point is reprojected through the 2D camera at distanceBase from
			// it. Example: a robot at viewport (0.5, 0.6) puts the arrow at (0.5, 0.58), one unit
			// in front of camera2D.
			Vector3 finalArrowPointer = new Vector3(vPos.x + offsetScreen.x, vPos.y + offsetScreen.y, distanceBase);
			Vector3 arrowPos = camera2D.ViewportToWorldPoint(finalArrowPointer);
			a.transform.position = arrowPos;
		}
	}

	private const int distanceBase  = 1;

	public void ShowInventoryButton(bool t) {
		NGUITools.SetActive(characterButton, t);
	}

	public void ShowNewRecordWindow(int newRecord) {
		newRecordLabel.text = newRecord.ToString();
		newRecordWindowAnimation.Play(true, false);
	}

	/// <summary>
	/// Ignored during play, so the menu can only open between runs.
	/// </summary>
	public void ShowMenu() {
		if (GameController.instance.gState != GameController.GameState.Playing)
			StartCoroutine("ShowMarketRoutine");
	}

	public IEnumerator ShowMarketRoutine() {
		TransitionController.instance.StartTransition(0.5f, 0.5f);

		// The state is set before the 0.5 s wait, while the window swap happens after it.
		GameController.instance.gState = GameController.GameState.Menu;
		yield return new WaitForSeconds(0.5f);

		ShowInventoryButton(false);
		// The market tab stored on InventoryController is the one selected on every opening.
		MarketController.instance.selectedMarket = InventoryController.instance.marketTab;
		SelectTab(MarketController.instance.selectedMarket);
		NGUITools.SetActive(menuWindow, true);
		InventoryController.instance.OnOpenInventory();
	}

	public void CloseMenu() {
		// Ignored when the state is already WaitingToStart, which CloseMarketRoutine sets at once.
		if (GameController.instance.gState != GameController.GameState.WaitingToStart)
			StartCoroutine("CloseMarketRoutine");
	}

	public IEnumerator CloseMarketRoutine() {
		TransitionController.instance.StartTransition(0.5f, 0.5f);

		GameController.instance.gState = GameController.GameState.WaitingToStart;
		// The inventory is closed without destroying its slot widgets, before the wait; only the
		// window is hidden after it.
		InventoryController.instance.OnCloseInventory(false);
		yield return new WaitForSeconds(0.5f);

		MarketController.instance.selectedMarket.tabTitle.color = normalTabColor;
		MarketController.instance.selectedMarket.ShowWindow(false);
		NGUITools.SetActive(menuWindow, false);
		ShowInventoryButton(true);
	}

	/// <summary>
	/// selectedMarket must already be set before the first call. It is hidden and recoloured first,
	/// so reselecting the same tab hides it and then shows it again.
	/// </summary>
	public void SelectTab(MarketTabItem tab) {
		MarketController.instance.selectedMarket.ShowWindow(false);
		MarketController.instance.selectedMarket.tabTitle.color = normalTabColor;
		MarketController.instance.selectedMarket = tab;

		switch (tab.type) {
		case MarketController.MarketType.Inventory:
			break;
		case MarketController.MarketType.Shop:
			break;
		case MarketController.MarketType.PowerUps:
			break;
		}

		// helpText is a localization key, not display text.
		helpTextLabel.text = Localization.Get(tab.helpText);

		tab.tabTitle.color = selectedTabColor;
		tab.ShowWindow(true);
	}

}
