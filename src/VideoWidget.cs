using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Offers a rewarded video after a run: free coins, or a free piece while the shop still has a locked one.
/// </summary>
public class VideoWidget : WidgetBehaviour {

	public enum BonusType {FreePiece, FreeCoins};
	public BonusType bonusType;
	public int coinsAmount = 50;

	public override bool MayShow() {
		if (bonusType == BonusType.FreePiece)
			return MarketController.instance.items.Exists(i => !i.unlocked);
		return true;
	}

	public void WatchVideo() {
		ShowOptions options = new ShowOptions();
		options.resultCallback = OnVideoResult;
		Advertisement.Show("rewardedVideo", options);
	}

	void OnVideoResult(ShowResult result) {
		if (result != ShowResult.Finished) return;
		VariablesGlobales.watchedVideos++;
		if (bonusType == BonusType.FreeCoins) {
			VirtualCurrency.instance.OnEarn(coinsAmount);
		} else {
			var locked = MarketController.instance.items.FindAll(i => !i.unlocked);
			MarketItemInfo item = locked[Random.Range(0, locked.Count)];
			MarketController.instance.OnBuyItem(item);
			NGUITools.SetActive(MarketController.instance.mContent.items.Find(mi => mi.currentInfo == item).buyButton, false);
		}
		CloseWidget();
	}
}
