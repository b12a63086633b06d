/*
 * Shows a PowerUpConfig on a shop card and buys its next level. currentUpgrade indexes
 * upgradesCost, so costs {100, 200, 400} at level 1 show cost 200, and at level 3 the buy button
 * is hidden.
 */
using UnityEngine;

/// <summary>
/// One upgrade card of the power-up shop: name, level and the cost of the next level.
/// </summary>
public class PowerUpMarketItem : MonoBehaviour {

	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel costLabel;
	public GameObject buyButton;
	public PowerUpConfig config;

	public void SetConfig(PowerUpConfig config) {
		this.config = config;
		nameLabel.text = config.displayName;
		levelLabel.text = config.currentUpgrade.ToString();
		bool more = config.currentUpgrade < config.upgradesCost.Count;
		NGUITools.SetActive(buyButton, more);
		if (more) costLabel.text = config.upgradesCost[config.currentUpgrade].ToString();
	}

	public void OnBuyUpgrade() {
		if (config.currentUpgrade >= config.upgradesCost.Count) return;
		int cost = config.upgradesCost[config.currentUpgrade];
		// With too few coins nothing changes.
		if (VirtualCurrency.instance.currency < cost) return;
		VirtualCurrency.instance.OnSpent(cost);
		PowerUpsController.instance.OnBuyUpgrade(config);
		// Redraws level, cost and button from the config after the upgrade call.
		SetConfig(config);
	}
}
