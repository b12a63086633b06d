/*
 * Slides the panel vertically with its tween between y -800 and -285 over 0.25 seconds, keeping
 * the configured x and z. The optional child animation plays forward on show and backward on
 * close.
 */
using UnityEngine;

public class OptionsWidget : WidgetBehaviour {

	public Animation childAnimation;

	public override void ShowWidget()
	{
		mTween.enabled = true;
		mTween.from = new Vector3(mTween.from.x,-800,mTween.from.z);
		mTween.to = new Vector3(mTween.to.x,-285,mTween.to.z);
		// Setting value to from and calling ResetToBeginning restarts the slide from its start,
		// even in the middle of a tween.
		mTween.value = mTween.from;
		mTween.duration = 0.25f;
		mTween.ResetToBeginning();
		mTween.PlayForward();
		if(childAnimation != null)
		{
			string animName = childAnimation.clip.name;
			childAnimation[animName].speed = 1;
			childAnimation[animName].wrapMode = WrapMode.ClampForever;
			childAnimation[animName].normalizedTime = 0;
			childAnimation.Play();
		}
	}

	public override void CloseWidget()
	{
		mTween.enabled = true;
		mTween.from = new Vector3(mTween.from.x,-285,mTween.from.z);
		mTween.to = new Vector3(mTween.to.x,-800,mTween.to.z);
		mTween.value = mTween.from;
		mTween.duration = 0.25f;
		mTween.ResetToBeginning();
		mTween.PlayForward();

		if(childAnimation != null)
		{
			string animName = childAnimation.clip.name;
			// Speed -1 from normalizedTime 1 plays the clip backward from its end, and
			// ClampForever holds the last frame.
			childAnimation[animName].speed = -1;
			childAnimation[animName].wrapMode = WrapMode.ClampForever;
			childAnimation[animName].normalizedTime = 1;
			childAnimation.Play();
		}
	}
}
