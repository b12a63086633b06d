using UnityEngine;

/// <summary>
/// Counts the floors climbed in a run and keeps the best score in PlayerPrefs under "bestScore".
/// </summary>
public class ScoreManager : MonoBehaviour {

	public static ScoreManager instance;
	public int currentScore;
	public int bestScore;
	public bool bestScoreDone;

	void Awake() {
		instance = this;
		bestScore = PlayerPrefs.GetInt("bestScore", 0);
	}

	void Start() {
		UpdateLabels();
	}

	public void OnFloorReached() {
		currentScore++;
		if (currentScore > bestScore) {
			bestScore = currentScore;
			PlayerPrefs.SetInt("bestScore", bestScore);
			if (!bestScoreDone) {
				bestScoreDone = true;
				HUDController.instance.ShowNewRecordWindow(bestScore);
			}
		}
		UpdateLabels();
	}

	void UpdateLabels() {
		HUDController.instance.distanceLabel.text = currentScore.ToString();
		HUDController.instance.recordLabel.text = bestScore.ToString();
	}
}
