/*
 * Runs the end-of-run screen. OnFinish hides the joystick, counts the play both in memory and in
 * PlayerPrefs, and reports both counts as OneSignal tags. It then starts a coroutine that reveals
 * result widgets one after another into preset slots, may add a rate widget, and finally shows the
 * options widget. OnRestart closes the widgets in turn while GameController restarts after one
 * second. The coroutines are started by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class FinishController : MonoBehaviour {
	
	public static FinishController instance;
	public List<WidgetBehaviour> widgets;
	/// <summary>
	/// Every widget that is shown takes the next entry in order, so this list needs at least as
	/// many entries as the widgets shown, counting the rate widget.
	/// </summary>
	public List<WidgetPosition> widgetPositions;
	public UITexture picTex;
	public GameObject photoWidget;
	public List<WidgetBehaviour> videoWidgets;
	[HideInInspector]
	public float widgetAppearTime = 0.3f;
	[HideInInspector]
	public float widgetDisappearTime = 0.4f;
	public WidgetBehaviour rateWidget;
	public OptionsWidget options;
	
	void Awake() {
		instance = this;
	}

	public void OnFinish() {
		HUDController.instance.ShowJoystick(false);
		
		VariablesGlobales.playsCount++;
		PlayerPrefs.SetInt("PlaysTotalCount", PlayerPrefs.GetInt("PlaysTotalCount", 0) + 1);
		OneSignal.SendTag("TotalPlaysCount", PlayerPrefs.GetInt("PlaysTotalCount", 0).ToString());
        OneSignal.SendTag("LastSessionPlayTimes", VariablesGlobales.playsCount.ToString());

        StartCoroutine("ShowFinishPanels");
	}

	public void ShowPhoto () {
		picTex.mainTexture = PhotoCamera.instance.lastPhoto;
	}

	public void OnRestart() {
		StartCoroutine("CloseFinishPanels");
	}
	
	public IEnumerator ShowFinishPanels() {
		yield return new WaitForSeconds(0.5f);

		// Index of the next free slot in widgetPositions; it grows only when a widget is actually
		// shown.
		int currentWP = 0;
		bool freePieceAdded = false;

		// WIDGET PSEUDO ALEATORIO DE VIDEO CON  70% DE PROBABILIDAD
		if (UnityEngine.Random.value > .3f) {
			// This branch is taken about 70% of the time. The free-piece widget is appended only
			// if it may show; otherwise the coins video below takes its place.
			if (videoWidgets.Find(v => v.GetComponent<VideoWidget>().bonusType == VideoWidget.BonusType.FreePiece).MayShow()) {
				widgets.Add(videoWidgets.Find(v => v.GetComponent<VideoWidget>().bonusType == VideoWidget.BonusType.FreePiece));
				freePieceAdded = true;
			}
		}
		
		// EN CASO DE QUE NO SE HAYA OBTENIDO EL PIEZA GRATIS O NO SE HAYA INCLUIDO EN EL RANDOM SE LE DARA LOS COINS
		if (!freePieceAdded)
			widgets.Add(videoWidgets.Find(v => v.GetComponent<VideoWidget>().bonusType == VideoWidget.BonusType.FreeCoins));

		int shownWidgetCount = 0;

		// Widgets that may not show cost one frame and take no slot. Example: with four widgets
		// where the second is refused, slots 0, 1 and 2 are filled, with a 0.4 s wait after each.
		foreach (WidgetBehaviour wb in widgets) {
			if (wb.MayShow()) {
				AudioManager.instance.PlayClip("effects", "widget");
				
				wb.ShowWidget(widgetPositions[currentWP]);
				currentWP++;
				shownWidgetCount++;
				
				yield return new WaitForSeconds(0.4f);
			} else {
				yield return null;
			}
		}

		// The rate widget joins only when three or fewer widgets were shown, and it takes the next
		// slot. It is also added to widgets so that the close loop handles it.
		if (shownWidgetCount <= 3 && rateWidget.MayShow()) {
			AudioManager.instance.PlayClip("effects", "widget");
			widgets.Add(rateWidget);
			rateWidget.ShowWidget(widgetPositions[currentWP]);
			currentWP++;
			shownWidgetCount++;
			yield return new WaitForSeconds(0.3f);
		}

		yield return new WaitForSeconds(0.5f);

		options.ShowWidget();
	}

	public IEnumerator CloseFinishPanels() {
		// FadeOut is given 1.05 s, slightly more than the one-second restart delay.
		GameController.instance.Invoke("OnRestart", 1f);
		
		TransitionController.instance.FadeOut(1.05f);

		Debug.Log("Close finish panels");

        options.CloseWidget();

        // Each closable widget closes 0.1 s after the previous one; the others cost only a frame.
        foreach (WidgetBehaviour wb in widgets) {
			if (wb.MayClose()) {
				wb.CloseWidget();
				yield return new WaitForSeconds(0.1f);
			} else yield return null;
		}
    }
	
	public void ShareButtonClicked() {
		// Encodes the last photo as a PNG and shares it with the current score in the message
		// text.
		StuckPixel.SPAndroidShare.ShareByteArray(PhotoCamera.instance.lastPhoto.EncodeToPNG(), "Diamond Robot", "Yay! I have reached " + ScoreManager.instance.currentScore + " floors!", false);
	}

}

/// <summary>
/// Serializable, so slot positions can be edited as a list in the Inspector.
/// </summary>
[System.Serializable]
public class WidgetPosition {
	public Vector3 widgetPosition;
}
