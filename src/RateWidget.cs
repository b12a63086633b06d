/*
 * Rate-the-game prompt that stays eligible until the player taps rate, which sets a PlayerPrefs
 * flag.
 */
using UnityEngine;

public class RateWidget : WidgetBehaviour 
{
	public GameObject rateButton;

	public override void ShowWidget()
	{
		base.ShowWidget();
	}
	public override void ShowWidget(WidgetPosition wPosition)
	{
		base.ShowWidget(wPosition);
	}
	public override void CloseWidget()
	{
		base.CloseWidget();
	}
	public override bool MayShow()
	{
		// Shown only while unrated, and then either once best score reaches 15, or when a best
		// score was set and total plays are at least 20.
		if((PlayerPrefs.GetInt("RateUs",0)==0 && ScoreManager.instance.bestScore>=15) ||
			(PlayerPrefs.GetInt("RateUs",0)==0 && ScoreManager.instance.bestScoreDone && PlayerPrefs.GetInt("PlaysTotalCount")>=20))
			return true;
		return false;
	}

	public override bool MayClose()
	{
		return base.MayClose();
	}

	public void RateGame()
	{
		// Tags the player in OneSignal, marks the game as rated and opens the store page.
		OneSignal.SendTag("ClickedRateUs","true");
		PlayerPrefs.SetInt("RateUs",1);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.sybevel.diamondrobot");
		CloseWidget();
	}
}
