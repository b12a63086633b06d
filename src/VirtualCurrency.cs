using UnityEngine;

/// <summary>
/// The player's coins, saved in PlayerPrefs under "currency" and shown on its label.
/// </summary>
public class VirtualCurrency : MonoBehaviour {

	public static VirtualCurrency instance;
	public int currency;
	public UILabel currencyLabel;

	void Awake() {
		instance = this;
		currency = PlayerPrefs.GetInt("currency", 0);
		currencyLabel.text = currency.ToString();
	}

	public void OnSpent(int amount) {
		OnEarn(-amount);
	}

	public void OnEarn(int amount) {
		currency += amount;
		PlayerPrefs.SetInt("currency", currency);
		currencyLabel.text = currency.ToString();
	}
}
