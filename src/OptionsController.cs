/*
 * Loads the music, sound and language choices from PlayerPrefs into VariablesGlobales in Awake,
 * with both sounds on and language index 0 as defaults. It mirrors each choice onto its sprites
 * and saves it again on every change. The options window opens only while GameController is
 * Finished, which switches it to Options; it closes only from Options, which switches it back.
 * Each switch runs a half-second transition and swaps visibility with FinishController's options
 * widget.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OptionsController : MonoBehaviour {
	public static OptionsController instance;

	public GameObject window;

	public GameObject enabledSoundSprite;
	public GameObject disabledSoundSprite;
	public GameObject enabledMusicSprite;
	public GameObject disabledMusicSprite;
	public List<MyLanguage> languages;
	public UISprite languageSprite;

	public OptionsWidget options;

	void Awake()
	{
		instance = this;
		VariablesGlobales.musicEnabled = PlayerPrefs.GetInt("musicEnabled",1) == 1;
		VariablesGlobales.soundEnabled = PlayerPrefs.GetInt("soundEnabled",1) == 1;
		VariablesGlobales.idioma = PlayerPrefs.GetInt("idioma",0);
		UpdateLanguage();
	}
	
	void Start () {
		UpdateMusicState();
		UpdateSoundState();
	}

	public void ChangeMusicState()
	{
		VariablesGlobales.musicEnabled = !VariablesGlobales.musicEnabled;
		UpdateMusicState();
	}

	/// <summary>
	/// Also runs from Start, so the stored value is written back at startup even when nothing
	/// changed.
	/// </summary>
	void UpdateMusicState()
	{
		PlayerPrefs.SetInt("musicEnabled",VariablesGlobales.musicEnabled ? 1 : 0);
		NGUITools.SetActive(disabledMusicSprite,!VariablesGlobales.musicEnabled);
		NGUITools.SetActive(enabledMusicSprite,VariablesGlobales.musicEnabled);
	}

	public void ChangeSoundState()
	{
		VariablesGlobales.soundEnabled = !VariablesGlobales.soundEnabled;	
		UpdateSoundState();
	}

	void UpdateSoundState()
	{
		PlayerPrefs.SetInt("soundEnabled",VariablesGlobales.soundEnabled ? 1 : 0);
		NGUITools.SetActive(disabledSoundSprite,!VariablesGlobales.soundEnabled);
		NGUITools.SetActive(enabledSoundSprite,VariablesGlobales.soundEnabled);
		// Only the sound setting mutes AudioManager's audioSource; the music setting here changes
		// just its sprites and the saved value.
		AudioManager.instance.audioSource.mute = !VariablesGlobales.soundEnabled;
	}

	public void ShowOptions()
	{
		if(GameController.instance.gState == GameController.GameState.Finished)
		{
			GameController.instance.gState = GameController.GameState.Options;
			StartCoroutine("ShowOptionsRoutine");
			FinishController.instance.options.CloseWidget();
		}
	}

	public IEnumerator ShowOptionsRoutine()
	{
		TransitionController.instance.StartTransition(0.5f,0.5f);
		// The window is switched on half a second after the transition starts.
		yield return new WaitForSeconds(0.5f);
		NGUITools.SetActive(window,true);
		options.ShowWidget();
	}

	public IEnumerator HideOptionsRoutine()
	{
		options.CloseWidget();
		TransitionController.instance.StartTransition(0.5f,0.5f);
		yield return new WaitForSeconds(0.5f);
			
		NGUITools.SetActive(window,false);
	}

	public void HideOptions()
	{
		if(GameController.instance.gState == GameController.GameState.Options)
		{
			GameController.instance.gState = GameController.GameState.Finished;
			StartCoroutine("HideOptionsRoutine");
			FinishController.instance.options.ShowWidget();
		}
	}

	public void ChangeLanguage()
	{
		// Wraps around past the last entry; for example, with 3 languages, index 2 goes back to 0.
		VariablesGlobales.idioma++;
		if(VariablesGlobales.idioma > languages.Count -1)
		{
			VariablesGlobales.idioma = 0;
		}
		PlayerPrefs.SetInt("idioma",VariablesGlobales.idioma);
		UpdateLanguage();
	}

	void UpdateLanguage()
	{
		// The stored idioma must index languages; a saved value past the end of the list throws
		// here during Awake.
		Localization.language = languages[VariablesGlobales.idioma].language;
		languageSprite.spriteName = languages[VariablesGlobales.idioma].spriteName;
	}
}

[System.Serializable]
public class MyLanguage
{
	public string language;
	public string spriteName;
}
