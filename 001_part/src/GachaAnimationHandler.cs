using UnityEngine;

/// <summary>
/// Sits on an effect animation (the car shine, the compound grade-up) and tells its listeners when the
/// animation has ended: the clip's last animation event calls StopAnimation.
/// </summary>
public class GachaAnimationHandler : MonoBehaviour {

	public delegate void StopAnimationHandler();
	public event StopAnimationHandler stopAnimation;

	public void StopAnimation()
	{
		if (stopAnimation != null)
		{
			stopAnimation();
		}
	}
}
