using UnityEngine;

/// <summary>
/// Drives the rank-change Animator through its "isPlay" parameter.
/// </summary>
public class RankChangeAnimationHandler : MonoBehaviour 
{		
	public Animator thisAnimator;
	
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
	}				
}
