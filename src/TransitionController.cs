/*
 * Fades the curtain's alpha from 0 to 1 and back, or only up, in coroutines started by name, so
 * each new request stops any fade still running.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Fades a full-screen curtain in and out to hide panel switches.
/// </summary>
public class TransitionController : MonoBehaviour {

	public static TransitionController instance;
	public UIWidget curtain;
	float inTime, outTime;

	void Awake() {
		instance = this;
	}

	public void StartTransition(float inTime, float outTime) {
		this.inTime = inTime;
		this.outTime = outTime;
		// Stopping by name only works because both coroutines are started by name.
		StopCoroutine("TransitionRoutine");
		StopCoroutine("FadeOutRoutine");
		StartCoroutine("TransitionRoutine");
	}

	public void FadeOut(float time) {
		StopCoroutine("TransitionRoutine");
		StopCoroutine("FadeOutRoutine");
		StartCoroutine("FadeOutRoutine", time);
	}

	public IEnumerator TransitionRoutine() {
		yield return Fade(0f, 1f, inTime);
		yield return Fade(1f, 0f, outTime);
	}

	public IEnumerator FadeOutRoutine(float time) {
		yield return Fade(0f, 1f, time);
	}

	IEnumerator Fade(float from, float to, float time) {
		// A time of 0 or less skips the loop and sets the end alpha at once; with time 0.5 at 60
		// fps the fade takes about 30 frames.
		for (float t = 0f; t < time; t += Time.deltaTime) {
			curtain.alpha = Mathf.Lerp(from, to, t / time);
			yield return null;
		}
		curtain.alpha = to;
	}
}
