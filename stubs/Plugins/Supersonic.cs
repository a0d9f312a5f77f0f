// Stands in for the Supersonic rewarded-video ads SDK: no ad is ever available or shown, so no event fires.
using System;

public class SupersonicError { }

public class SupersonicPlacement { }

public class SupersonicAgent
{
	public void initRewardedVideo(string appKey, string userId) { }
	public bool isRewardedVideoAvailable() { return false; }
	public void showRewardedVideo() { }
}

public static class Supersonic
{
	static readonly SupersonicAgent agent = new SupersonicAgent();
	public static SupersonicAgent Agent { get { return agent; } }
}

public static class SupersonicEvents
{
#pragma warning disable 67
	public static event Action onRewardedVideoInitSuccessEvent;
	public static event Action<SupersonicError> onRewardedVideoInitFailEvent;
	public static event Action onRewardedVideoAdOpenedEvent;
	public static event Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;
	public static event Action onRewardedVideoAdClosedEvent;
	public static event Action<bool> onVideoAvailabilityChangedEvent;
	public static event Action onVideoStartEvent;
	public static event Action onVideoEndEvent;
#pragma warning restore 67
}
