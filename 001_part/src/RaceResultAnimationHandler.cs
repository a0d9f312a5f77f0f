/*
 * Drives a result Animator through its isPlay bool and offers hooks that play particles and sound
 * clips for success, failure and badge moments. Stop notifies onStopAnimation on every call.
 * PlayShake invokes playShakeAnimation once and then drops all subscribers, so a listener must
 * subscribe again to hear the next shake.
 */
using UnityEngine;

public class RaceResultAnimationHandler : MonoBehaviour 
{	
	public delegate void PlayShakeAnimation();
	public event PlayShakeAnimation playShakeAnimation;
    public delegate void OnStopAnimation();
    public event OnStopAnimation onStopAnimation;

    public Animator thisAnimator;
    public ParticleSystem psSuccessLeft;
    public ParticleSystem psSuccessRight;
    public ParticleSystem psFail;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
		
	public void Play()
	{
		thisAnimator.SetBool("isPlay", true);
	}
	
	public void Stop()
	{		
		thisAnimator.SetBool("isPlay", false);

        if (onStopAnimation != null)
        {
            onStopAnimation.Invoke();
        }
	}
	
	public void PlayShake()
	{
		if(playShakeAnimation != null)
		{
			playShakeAnimation.Invoke();
			playShakeAnimation = null;
		}
	}
	
	public void PlaySuccessParticle()
	{		
		psSuccessLeft.Play();
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.CHAMPAGNE);
        	// Each side plays its burst together with the champagne and star dust clips, so both
        	// clips start twice.
        	WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.STAR_DUST);
		
		psSuccessRight.Play();
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.CHAMPAGNE);
        	WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.STAR_DUST);
	}
	
	public void PlayFailParticle()
	{		
		psFail.Play();
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.CHAMPAGNE);		
	}		
	
	public void OnBadgeStrike()
	{
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.BADGE_STRIKE);
	}
	
	public void OnBadgeBroken()
	{
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.BADGE_BROKEN);
	}
}
