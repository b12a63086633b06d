using UnityEngine;

/// <summary>
/// Base of the end-of-run widgets: slides with mTween between where it rests hidden and where it is shown.
/// </summary>
public class WidgetBehaviour : MonoBehaviour {

	public TweenPosition mTween;
	public Vector3 shownPosition;
	Vector3 hiddenPosition;

	void Awake() {
		hiddenPosition = transform.localPosition;
	}

	public virtual void ShowWidget() {
		MoveTo(shownPosition);
	}

	public virtual void ShowWidget(WidgetPosition wPosition) {
		MoveTo(wPosition.widgetPosition);
	}

	public virtual void CloseWidget() {
		MoveTo(hiddenPosition);
	}

	public virtual bool MayShow() {
		return true;
	}

	public virtual bool MayClose() {
		return true;
	}

	void MoveTo(Vector3 position) {
		mTween.from = transform.localPosition;
		mTween.to = position;
		mTween.ResetToBeginning();
		mTween.PlayForward();
	}
}
