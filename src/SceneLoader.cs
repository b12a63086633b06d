/*
 * Survives scene loads as the static instance, then loads build-index scene 1 on Start.
 */
using UnityEngine;

public class SceneLoader : MonoBehaviour {
	public static SceneLoader instance;

	void Awake () {
		DontDestroyOnLoad (gameObject);
		instance = this;
	}

	// Use this for initialization
	void Start () {
		UnityEngine.SceneManagement.SceneManager.LoadScene (1);
	}
}
