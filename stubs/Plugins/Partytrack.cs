// Stands in for the Partytrack analytics SDK and its game-side bridge: nothing is sent; first-time activities are only remembered in memory.
using System.Collections.Generic;

public static class Partytrack
{
	public static void sendPayment(string itemName, int itemNum, string currency, double price) { }
}

public static class PartytrackPlugIn
{
	/// <summary>Nothing is sent; the activity counts as played from now on.</summary>
	public static void SendEvent(Party.PartytrackData.Activity activity)
	{
		Party.PartytrackData.instance.played.Add(activity);
	}
}

namespace Party
{
	public class PartytrackData
	{
		public enum Activity
		{
			FIRST_TUTORIAL_START,
			FIRST_TUTORIAL_STAGE_A_READY,
			FIRST_TUTORIAL_STAGE_A_PUSH_TOUCH,
			FIRST_TUTORIAL_STAGE_A_PUSH_HANDLE,
			FIRST_TUTORIAL_STAGE_A_PUSH_COMMENT,
			FIRST_TUTORIAL_STAGE_A_START_RACE,
			FIRST_TUTORIAL_STAGE_B_START_RACE,
			FIRST_GARAGE_ENTER,
			FIRST_CAR_TUNE,
			FIRST_CAR_COMPOUND,
			FIRST_CAR_SPLIT,
			FIRST_CAR_LIMIT_BREAK,
			FIRST_MISSION_ENTER,
			MISSION_NO1_START,
			FIRST_SPECIAL_MISSION_D1_START,
			FIRST_SPECIAL_MISSION_D2_START,
			FIRST_SPECIAL_MISSION_D3_START,
			FIRST_SPECIAL_MISSION_D4_START,
			FIRST_SPECIAL_MISSION_D5_START,
			FIRST_SPECIAL_MISSION_D6_START,
			FIRST_LEAGUE_ENTER,
			FIRST_LEAGUE_MAIN_ENTER,
			FIRST_CUP_ENTER,
			FIRST_CLAN_ENTER,
			FIRST_CLAN_RECORD,
			FIRST_CLAN_MISSION_START,
			FIRST_THROPY_BUY,
			DAILY_AUTO_PLAY,
		}

		static PartytrackData mInstance;
		public static PartytrackData instance { get { if (mInstance == null) mInstance = new PartytrackData(); return mInstance; } }

		internal readonly HashSet<Activity> played = new HashSet<Activity>();

		public bool IsItPlayedBefore(Activity activity) { return played.Contains(activity); }

		/// <summary>Forgets every played activity.</summary>
		public static void DeleteAllFiles() { instance.played.Clear(); }
	}
}
