using UnityEngine;

/// <summary>
/// A tab of the menu: its title, its window and the Localization key of its help text.
/// </summary>
public class MarketTabItem : MonoBehaviour {

	public UILabel tabTitle;
	public MarketController.MarketType type;
	public string helpText;
	public GameObject window;

	public void ShowWindow(bool t) {
		NGUITools.SetActive(window, t);
	}

	public void OnClick() {
		HUDController.instance.SelectTab(this);
	}
}
