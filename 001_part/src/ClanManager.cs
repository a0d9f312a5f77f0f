/*
 * Keeps the current player's clan state in one lazily created shared object and fills it from
 * server request/answer pairs sent through NetSender. Each Request method builds a request,
 * attaches the player's money info and sets key 5 to 1, then sends it. Its callback copies answer
 * values into the public fields, in most cases only when the result is 1, and then always calls
 * OnComplete with the result code. RequestPlayerClan fills the season, time and clan fields that
 * the remaining-time properties and the match requests read, so it needs to run first. Static
 * helpers turn timeline JSON into display text, and the cached join requests are split into pages
 * of six.
 */
using MiniJSON;
using tellalix.protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClanManager
{
	/// <summary>
	/// Selects which clan list a screen is showing; only the mClanInfoType field uses it here.
	/// </summary>
	public enum clanInfoType
	{
		RANK_CLAN_INFO,
		RECOMMEND_CLAN_INFO
	}
	/// <summary>
	/// One clan timeline entry; its fields match the JSON keys that CreateMsgFromObject reads, and
	/// msgList stores a list of these entries.
	/// </summary>
	public struct TimeLineMsg
	{
		public long createTime;
		public long id;
		public string msg;
		public string nickname;
		public string userId;
		public long type;
		public TimeLineMsg(long createTime, long id, string msg, string nickname, string userId, long type)
		{
			this.createTime = createTime;
			this.id = id;
			this.msg = msg;
			this.nickname = nickname;
			this.userId = userId;
			this.type = type;
		}
	}
	/// <summary>
	/// RefreshClanJoinRequestList splits pages on the literal 6 rather than on this constant, so
	/// both must change together.
	/// </summary>
	public const int JOIN_PAGE_VIEW_MAX = 6;

	/// <summary>
	/// Backing field for instance; it stays null until the first access.
	/// </summary>
	private static ClanManager m_instance;

	/// <summary>
	/// Raw clan record from the last successful RequestPlayerClan; most of the int and string clan
	/// fields below are copied out of it at the same moment.
	/// </summary>
	public clan_info mClanInfo;

	public clan_list_info mClanRecommendList;

	public clan_list_info mClanRankList;

	public clan_member_list_info mClanMemberList;

	public clan_join_request_player_table_info mClanJoinRequestList;

	public player_clan_rent_car_table_info mClanRentCarTable;

	public clan_match_record_list_info mMatchRecordList;

	public game_clan_match_race_info mMatchRaceInfo;

	/// <summary>
	/// Set only when the season status is 2; in any other case it keeps whatever an earlier call
	/// stored.
	/// </summary>
	public clan_simple_info mEnemyClanInfo;

	public clan_match_result_info mLastMatchResultInfo;

	public clan_simple_info mClanSimpleInfo1;

	public clan_simple_info mClanSimpleInfo2;

	public clan_match_result_info mLastestMatchResultInfo;

	public clan_simple_info mLastestClanSimpleInfo1;

	public clan_simple_info mLastestClanSimpleInfo2;

	public int mClanPublic;

	public int mClanLimitLevel;

	public int mClanAggressive;

	public int mClanPoint;

	public int mClanMemberCount;

	public int mClanRanking;

	public string mClanName;

	public string mClanWelcome;

	public string mClanMasterName;

	public bool mHaveClan;

	public int mClanAuthority;

	public int mClanWin;

	public int mClanDraw;

	public int mClanLose;

	public int mClanWinningStreak;

	/// <summary>
	/// Written only while it is still 0, so once a nonzero value is stored, later RequestPlayerClan
	/// calls leave it unchanged.
	/// </summary>
	public int mClanDailyReward;

	public int mClanRankDiff;

	public int mClanSeasonStatus;

	/// <summary>
	/// Seconds remaining as sent by the server; mExpireTime holds the same moment as a local clock
	/// time.
	/// </summary>
	public int mClanSeasonStatusExpireInSec;

	public int mClanMatchSeason;

	public int mClanEntryCount;

	public int mClanPlayerWin;

	public int mClanPlayerLose;

	public int mClanEntryPlayer;

	public int mClanGrade;

	public int mClanMatchPoint;

	public int mClanNo;

	public short[] mPlayerOdds;

	public int mClanNewbieCount;

	public int mClanJoinRequestCount;

	public int mClanRentCount;

	public int mClanMaxRentCount;

	public int mClanRentExpireInSec;

	public int mClanBreakUpInSec;

	/// <summary>
	/// Local time at which the season status expires, computed as DateTime.Now plus
	/// mClanSeasonStatusExpireInSec when the answer arrives; mRemainTime, mRemainHour and
	/// mRemainMinute count down to it.
	/// </summary>
	public DateTime mExpireTime;

	/// <summary>
	/// Local time computed as DateTime.Now plus mClanBreakUpInSec when RequestPlayerClan succeeds;
	/// mRemainBreakUpTime counts down to it.
	/// </summary>
	public DateTime mBreakUpTime;

	public int mSelectClanNo;

	public int mSelectClanMemberNo;

	public bool timeLineInitialized;

	public bool timeLineInitializing;

	public ClanManager.clanInfoType mClanInfoType;

	/// <summary>
	/// Join requests grouped into pages of up to six, rebuilt by RefreshClanJoinRequestList each
	/// time mClanJoinRequestList is replaced or shrinks.
	/// </summary>
	public List<List<clan_join_request_player_info>> mJoinRequestPageList;

	/// <summary>
	/// Written from joinRequested before the join request is sent and reported back in its
	/// callback: false when joinRequested is 1, true for any other value.
	/// </summary>
	private bool isJoinRequest;

	public clan_match_attack_list_info mMatchAttackList;

	public clan_simple_info mMyAttackClanInfo;

	public clan_simple_info mEnemyAttackClanInfo;

	public int mSelectAttackRaceNo;

	public int mSelectDefenceRaceNo;

	public int mSelectTrackUniqueNo;

	public int mSelectUniqueNo;

	public clan_simple_info mMyDefenceClanInfo;

	public clan_simple_info mEnemyDefenceClanInfo;

	public clan_match_defence_list_info mMatchDefenceList;

	public game_clan_match_race_info mDefenceRaceInfo;

	public int mDefenceCarNo;

	public int mDefenceCarLv;

	public int mDefenceRaceTime;

	public int mDefenceTrackUniqueNo;

	/// <summary>
	/// A value of -1 means the latest answer did not carry that match result; RequestPlayerClan
	/// resets the field to -1 in that case.
	/// </summary>
	public int mClanLastestMatchResult = -1;

	/// <summary>
	/// Filled by reference from the answer's match result, or reset to -1 when the answer lacks it.
	/// </summary>
	public int mClanLastMatchResult = -1;

	public int mClanMatchResult = -1;

	public string mBackAssetName = string.Empty;

	public List<ClanManager.TimeLineMsg> msgList = new List<ClanManager.TimeLineMsg>();

	public static int MAX_CLAN_MSG_COUNT = 30;

	/// <summary>
	/// Creates the object on first access and returns that same object on every later access.
	/// </summary>
	public static ClanManager instance
	{
		get
		{
			if (ClanManager.m_instance == null)
			{
				ClanManager.m_instance = new ClanManager();
			}
			return ClanManager.m_instance;
		}
	}

	/// <summary>
	/// Turns one parsed timeline object into display text and returns false, with an empty string,
	/// for any type other than 0 or 1. The casts to long depend on MiniJSON returning integers as
	/// long, and a missing key makes the dictionary indexer throw.
	/// </summary>
	public static bool CreateMsgFromObject(Dictionary<string, object> msgObj, out string msg)
	{
		long num = (long)msgObj["type"];
		// Type 0 is a free-text message, which is returned exactly as stored.
		if (num == 0L)
		{
			msg = (msgObj["msg"] as string);
			return true;
		}
		if (num != 1L)
		{
			msg = string.Empty;
			return false;
		}
		// Type 1 is a system message whose text comes from a localized template chosen by
		// clanMsgType.
		long num2 = (long)msgObj["clanMsgType"];
		string text = string.Empty;
		switch (num2)
		{
		case 0L:
		case 1L:
		case 2L:
		case 4L:
		{
			text = (msgObj["nickname"] as string);
			// The key number is clanMsgType plus one, so case 2 gives "CLAN_TIMELINE_CLANMSG03"
			// and case 4 gives "CLAN_TIMELINE_CLANMSG05". The template receives the nickname as
			// its argument.
			string key = "CLAN_TIMELINE_CLANMSG0" + (num2 + 1L);
			msg = string.Format(Localization.Localize(key), text);
			return true;
		}
		case 3L:
		{
			// The value is in seconds and is shown as whole hours, truncated: 5400 seconds is 1.5
			// hours, which displays as 1.
			long num3 = (long)msgObj["remainBreakUpTime"];
			TimeSpan timeSpan = TimeSpan.FromSeconds((double)num3);
			string key2 = "CLAN_TIMELINE_CLANMSG0" + (num2 + 1L);
			msg = string.Format(Localization.Localize(key2), (int)timeSpan.TotalHours);
			return true;
		}
		case 5L:
			// Case 5 uses a fixed key and passes no argument to the template.
			msg = Localization.Localize("CLAN_TIMELINE_CLANMSG06");
			return true;
		default:
			msg = string.Empty;
			return false;
		}
	}

	/// <summary>
	/// Expects an object whose "result" object holds "timelineList". It returns null when the text
	/// is not a JSON object or "result" is not an object. Any exception also gives null, including
	/// the KeyNotFoundException thrown when "result" is missing. A "timelineList" value that is not
	/// a list also gives null, through the as cast.
	/// </summary>
	public static List<object> ParseTimeline(string msg)
	{
		List<object> result;
		try
		{
			Dictionary<string, object> dictionary = Json.Deserialize(msg) as Dictionary<string, object>;
			if (dictionary == null)
			{
				result = null;
				return result;
			}
			Dictionary<string, object> dictionary2 = dictionary["result"] as Dictionary<string, object>;
			if (dictionary2 == null)
			{
				result = null;
				return result;
			}
			List<object> list = dictionary2["timelineList"] as List<object>;
			result = list;
		}
		catch (Exception)
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Shows only the largest nonzero unit of the time left: 1 day 5 hours shows the DAY template
	/// with 1, and 3 hours 20 minutes shows HOUR with 3. Once the break-up time has passed, every
	/// component is zero or negative, so the result is MIN with 0.
	/// </summary>
	public string mRemainBreakUpTime
	{
		get
		{
			TimeSpan timeSpan = this.mBreakUpTime.Subtract(DateTime.Now);
			if (timeSpan.Days > 0)
			{
				return string.Format(Localization.Localize("DAY"), timeSpan.Days);
			}
			if (timeSpan.Hours > 0)
			{
				return string.Format(Localization.Localize("HOUR"), timeSpan.Hours);
			}
			if (timeSpan.Minutes > 0)
			{
				return string.Format(Localization.Localize("MIN"), timeSpan.Minutes);
			}
			return string.Format(Localization.Localize("MIN"), 0);
		}
	}

	/// <summary>
	/// Follows the same largest-unit rule as mRemainBreakUpTime, but counts down to mExpireTime.
	/// </summary>
	public string mRemainTime
	{
		get
		{
			TimeSpan timeSpan = this.mExpireTime.Subtract(DateTime.Now);
			if (timeSpan.Days > 0)
			{
				return string.Format(Localization.Localize("DAY"), timeSpan.Days);
			}
			if (timeSpan.Hours > 0)
			{
				return string.Format(Localization.Localize("HOUR"), timeSpan.Hours);
			}
			if (timeSpan.Minutes > 0)
			{
				return string.Format(Localization.Localize("MIN"), timeSpan.Minutes);
			}
			return string.Format(Localization.Localize("MIN"), 0);
		}
	}

	/// <summary>
	/// Uses total hours truncated to an int, so 30.5 hours gives "30h". Single-digit values are not
	/// padded (5.2 hours gives "5h"); only the expired case gives "00h".
	/// </summary>
	public string mRemainHour
	{
		get
		{
			TimeSpan timeSpan = this.mExpireTime.Subtract(DateTime.Now);
			if (timeSpan.TotalHours > 0.0)
			{
				return (int)timeSpan.TotalHours + "h";
			}
			return "00h";
		}
	}

	/// <summary>
	/// Reads the minutes component (0 to 59) rather than the total, so 30 hours 15 minutes gives
	/// "15m" and pairs with mRemainHour's "30h".
	/// </summary>
	public string mRemainMinute
	{
		get
		{
			TimeSpan timeSpan = this.mExpireTime.Subtract(DateTime.Now);
			if (timeSpan.Minutes > 0)
			{
				return timeSpan.Minutes + "m";
			}
			return "00m";
		}
	}

	/// <summary>
	/// Total matches played: wins, draws and losses added together.
	/// </summary>
	public int mClanMatchCount
	{
		get
		{
			return this.mClanWin + this.mClanDraw + this.mClanLose;
		}
	}

	/// <summary>
	/// Loads the player's own clan and season state. The last clan match season is always sent,
	/// while the member last-visited time is sent only when it is positive. On result 1, most clan
	/// fields are overwritten and mHaveClan becomes true. Result 23510 sets mHaveClan to false, and
	/// any other result leaves every field as it was.
	/// </summary>
	public void RequestPlayerClan(Action<int> OnComplete)
	{
		NetSender<gc_ls_player_clan_req, gc_ls_player_clan_ans> netSender = new NetSender<gc_ls_player_clan_req, gc_ls_player_clan_ans>();
		netSender.GetReq().GetRequestInfo().SetPropTable(15134, RankData.instance.LastestClanMatchSeason);
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		if (RankData.instance.ClanMemberLastVisitedTime > 0)
		{
			netSender.GetReq().GetRequestInfo().SetPropTable(15136, RankData.instance.ClanMemberLastVisitedTime);
		}
		netSender.GetReq().GetRequestInfo().SetPropTable(5, 1);
		netSender.Send(delegate(gc_ls_player_clan_ans ans)
		{
			int result = ans.GetResult();
			if (result == 1)
			{
				if (this.mClanDailyReward == 0)
				{
					this.mClanDailyReward = ans.GetAnswerInfo().GetPropTable(15114);
				}
				this.mClanRankDiff = ans.GetAnswerInfo().GetPropTable(15119);
				this.mClanSeasonStatus = ans.GetAnswerInfo().GetPropTable(15121);
				this.mClanSeasonStatusExpireInSec = ans.GetAnswerInfo().GetPropTable(15122);
				// The expire time is fixed on the local clock as the answer arrives, so it does
				// not include the time the request spent travelling.
				this.mExpireTime = DateTime.Now.AddSeconds((double)this.mClanSeasonStatusExpireInSec);
				this.mClanMatchSeason = ans.GetAnswerInfo().GetPropTable(15124);
				this.mClanBreakUpInSec = ans.GetAnswerInfo().GetPropTable(15142);
				this.mBreakUpTime = DateTime.Now.AddSeconds((double)this.mClanBreakUpInSec);
				this.mClanEntryCount = ans.GetAnswerInfo().GetPropTable(15123);
				this.mClanEntryPlayer = ans.GetAnswerInfo().GetPropTable(15131);
				this.mClanMatchResult = ans.GetAnswerInfo().GetPropTable(15125);
				this.mClanNewbieCount = ans.GetAnswerInfo().GetPropTable(15135);
				this.mClanJoinRequestCount = ans.GetAnswerInfo().GetPropTable(15145);
				// The clan record is copied before the fields below read from it, so they all come
				// from the same answer.
				this.mClanInfo = new clan_info(ans.GetClanInfo());
				this.mClanName = this.mClanInfo.GetTextTable(15107);
				this.mClanWelcome = this.mClanInfo.GetTextTable(15109);
				this.mClanMasterName = this.mClanInfo.GetTextTable(403);
				this.mClanAggressive = this.mClanInfo.GetPropTable(15103);
				this.mClanPoint = this.mClanInfo.GetPropTable(15104);
				this.mClanMemberCount = this.mClanInfo.GetPropTable(15130);
				this.mClanRanking = this.mClanInfo.GetPropTable(15108);
				this.mClanLimitLevel = this.mClanInfo.GetPropTable(15106);
				this.mClanGrade = this.mClanInfo.GetPropTable(15105);
				this.mClanAuthority = this.mClanInfo.GetPropTable(15110);
				this.mClanWin = this.mClanInfo.GetPropTable(15111);
				this.mClanDraw = this.mClanInfo.GetPropTable(15112);
				this.mClanLose = this.mClanInfo.GetPropTable(15113);
				this.mClanWinningStreak = this.mClanInfo.GetPropTable(15120);
				this.mClanPublic = this.mClanInfo.GetPropTable(15102);
				this.mClanMatchPoint = this.mClanInfo.GetPropTable(15126);
				this.mClanNo = this.mClanInfo.GetPropTable(15100);
				PlayerDataManager.instance.maxClanMissionNo = this.mClanInfo.GetPropTable(15231);
				// Receives the freshly assigned mClanNo, so this call must stay after that
				// assignment.
				WRTCylarixHubListener.instance.HasNewClanArticle(this.mClanNo);
				if (this.mClanSeasonStatus == 2)
				{
					this.mEnemyClanInfo = new clan_simple_info(ans.GetEnemyClanInfo());
				}
				// The ref argument writes the result straight into mClanLastMatchResult. If the
				// key is absent, the three related fields are cleared so that no stale match from
				// an earlier answer is still shown.
				if (ans.GetMatchResult().GetPropTable(15125, ref this.mClanLastMatchResult))
				{
					this.mLastMatchResultInfo = new clan_match_result_info(ans.GetMatchResult());
					this.mClanSimpleInfo1 = new clan_simple_info(ans.GetMatchResult().GetClan1Info());
					this.mClanSimpleInfo2 = new clan_simple_info(ans.GetMatchResult().GetClan2Info());
				}
				else
				{
					this.mLastMatchResultInfo = null;
					this.mClanSimpleInfo1 = null;
					this.mClanSimpleInfo2 = null;
					this.mClanLastMatchResult = -1;
				}
				// Uses the same pattern as above, for the most recent match result instead of the
				// last one.
				if (ans.GetLatestMatchResult().GetPropTable(15125, ref this.mClanLastestMatchResult))
				{
					this.mLastestMatchResultInfo = new clan_match_result_info(ans.GetLatestMatchResult());
					this.mLastestClanSimpleInfo1 = new clan_simple_info(ans.GetLatestMatchResult().GetClan1Info());
					this.mLastestClanSimpleInfo2 = new clan_simple_info(ans.GetLatestMatchResult().GetClan2Info());
				}
				else
				{
					this.mLastestMatchResultInfo = null;
					this.mLastestClanSimpleInfo1 = null;
					this.mLastestClanSimpleInfo2 = null;
					this.mClanLastestMatchResult = -1;
				}
				DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
				// Set only after every field has been copied, so code that checks mHaveClan sees
				// complete data.
				this.mHaveClan = true;
			}
			else if (result == 23510)
			{
				this.mHaveClan = false;
			}
			OnComplete(result);
		});
	}

	/// <summary>
	/// With a name, the server receives it as a search filter; without one, it returns its default
	/// recommendations. On success the list replaces mClanRecommendList.
	/// </summary>
	public void RequestPlayerRecommendClan(Action<int> OnComplete, string clanName = null)
	{
		NetSender<gc_ls_player_recommend_clan_req, gc_ls_player_recommend_clan_ans> netSender = new NetSender<gc_ls_player_recommend_clan_req, gc_ls_player_recommend_clan_ans>();
		if (clanName != null)
		{
			netSender.GetReq().GetTextTable().Add(15107, clanName);
		}
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		netSender.GetReq().GetRequestInfo().SetPropTable(5, 1);
		netSender.Send(delegate(gc_ls_player_recommend_clan_ans ans)
		{
			int result = ans.GetResult();
			if (result == 1)
			{
				this.mClanRecommendList = new clan_list_info(ans.GetListInfo());
			}
			OnComplete(result);
		});
	}

	/// <summary>
	/// The name and welcome text go under the same text keys that RequestPlayerClan reads back from
	/// clan_info. The short settings are widened to int for the property table. On success only the
	/// money info is updated; mHaveClan and the clan fields change only through RequestPlayerClan.
	/// </summary>
	public void RequestPlayerMakeClan(Action<int> OnComplete, string clanName, string clanWelcome, int costCoin, short clanPublic, short clanAgresive, short clanLimitLevel)
	{
		NetSender<gc_ls_player_make_clan_req, gc_ls_player_make_clan_ans> netSender = new NetSender<gc_ls_player_make_clan_req, gc_ls_player_make_clan_ans>();
		netSender.GetReq().GetTextTable().Add(15107, clanName);
		netSender.GetReq().GetTextTable().Add(15109, clanWelcome);
		netSender.GetReq().GetRequestInfo().SetPropTable(366, costCoin);
		netSender.GetReq().GetRequestInfo().SetPropTable(15102, (int)clanPublic);
		netSender.GetReq().GetRequestInfo().SetPropTable(15103, (int)clanAgresive);
		netSender.GetReq().GetRequestInfo().SetPropTable(15106, (int)clanLimitLevel);
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		netSender.GetReq().GetRequestInfo().SetPropTable(5, 1);
		netSender.Send(delegate(gc_ls_player_make_clan_ans ans)
		{
			int result = ans.GetResult();
			if (result == 1)
			{
				DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
			}
			OnComplete(result);
		});
	}

	/// <summary>
	/// Runs one badge draw and reports which item was gained and how many. The answer holds totals
	/// after the draw, so the amount gained is that total minus the count still held in the local
	/// caches before they are updated. On failure the callback receives item 0 and amount 0.
	/// </summary>
	public void RequestPlayerBadgeGacha(Action<int, int, int> OnComplete, int costClanBadge, int clanBadge)
	{
		NetSender<gc_ls_player_badge_gacha_run_req, gc_ls_player_badge_gacha_run_ans> netSender = new NetSender<gc_ls_player_badge_gacha_run_req, gc_ls_player_badge_gacha_run_ans>();
		netSender.GetReq().GetRequestInfo().SetPropTable(369, costClanBadge);
		netSender.GetReq().GetRequestInfo().SetPropTable(321, clanBadge);
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		netSender.GetReq().GetRequestInfo().SetPropTable(5, 1);
		netSender.Send(delegate(gc_ls_player_badge_gacha_run_ans ans)
		{
			int propNo = 0;
			int num = 0;
			int result = ans.GetResult();
			if (result == 1)
			{
				int propTable = ans.GetAnswerInfo().GetPropTable(309);
				int propTable2 = ans.GetAnswerInfo().GetPropTable(390);
				// The answer's own item is accepted only when it falls in one of these three
				// inclusive ranges; otherwise the scans below decide.
				if ((propTable >= 16013 && propTable <= 16016) || (propTable >= 16024 && propTable <= 16026) || (propTable >= 16034 && propTable <= 16036))
				{
					propNo = propTable;
					num = propTable2;
				}
				// A money entry with key 320, key 315 or a key from 22611 to 22615 overrides the
				// item chosen so far. If several match, the last one the enumerator returns wins.
				using (Dictionary<short, int>.Enumerator enumerator = ans.GetMoneyInfo().GetPropTable().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						KeyValuePair<short, int> current = enumerator.Current;
						if (current.Key == 320)
						{
							propNo = (int)current.Key;
							num = current.Value;
						}
						else if (current.Key == 315)
						{
							propNo = (int)current.Key;
							num = current.Value;
						}
						else if (current.Key >= 22611 && current.Key <= 22615)
						{
							propNo = (int)current.Key;
							num = current.Value;
						}
					}
				}
				// Every card entry overrides the choice, with the card's key as the item and its
				// key-651 value as the total, so the last card enumerated wins.
				using (Dictionary<short, player_card_info>.Enumerator enumerator2 = ans.GetCardTableInfo().GetCardTable().GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						KeyValuePair<short, player_card_info> current2 = enumerator2.Current;
						propNo = (int)current2.Key;
						num = current2.Value.GetPropTable(651);
					}
				}
				// Reads the count held before the draw: from the money cache for currency and
				// other items, or from the garage for experience and car cards.
				int num2 = 0;
				if (propNo == 320 || propNo == 315)
				{
					DataManager.instance.moneyInfoDic.TryGetValue((short)propNo, out num2);
				}
				else if (GarageDataManager.IsExpCard((short)propNo) || GarageDataManager.instance.IsValidCarCard((short)propNo))
				{
					num2 = GarageDataManager.instance.GetCarCardCount((short)propNo);
				}
				else
				{
					DataManager.instance.moneyInfoDic.TryGetValue((short)propNo, out num2);
				}
				// Turns the total into the amount gained: holding 4 with a new total of 7 gives 3.
				num -= num2;
				// The caches are updated only after the subtraction; updating them first would
				// make the old count equal the new total and report 0 gained.
				DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
				DataManager.instance.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());
			}
			OnComplete(result, propNo, num);
		});
	}

	/// <summary>
	/// Fetches one page of the clan ranking, optionally filtered by name, and replaces
	/// mClanRankList on success. The callback receives the requested page number and whether answer
	/// key 381 equals 1; when the request fails, scroll_more stays 0, so the flag is false.
	/// </summary>
	public void RequestPlayerClanRankList(Action<int, int, bool> OnComplete, string clanName = null, int scrollPage = 1)
	{
		NetSender<gc_ls_player_clan_rank_list_req, gc_ls_player_clan_rank_list_ans> netSender = new NetSender<gc_ls_player_clan_rank_list_req, gc_ls_player_clan_rank_list_ans>();
		if (clanName != null)
		{
			netSender.GetReq().GetTextTable().Add(15107, clanName);
		}
		netSender.GetReq().GetRequestInfo().SetPropTable(380, scrollPage);
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		// These locals are captured by the callback and filled only when the result is 1.
		int scroll_page = 0;
		int scroll_more = 0;
		netSender.GetReq().GetRequestInfo().SetPropTable(5, 1);
		netSender.Send(delegate(gc_ls_player_clan_rank_list_ans ans)
		{
			int result = ans.GetResult();
			if (result == 1)
			{
				this.mClanRankList = new clan_list_info(ans.GetListInfo());
				scroll_page = ans.GetAnswerInfo().GetPropTable(380);
				scroll_more = ans.GetAnswerInfo().GetPropTable(381);
			}
			OnComplete(result, scrollPage, (scroll_more != 1) ? false : true);
		});
	}

	/// <summary>
	/// Sends only the settings that differ from the cached values, so unchanged fields are left out
	/// of the request. On success, each cached field is updated only when the answer contains its
	/// key.
	/// </summary>
	public void RequestPlayerEditClan(Action<int> OnComplete, string clanWelcome, short clanPublic, short clanAgresive, short clanLimitLevel, bool cancleBreakUp, bool clanForced)
	{
		NetSender<gc_ls_player_edit_clan_req, gc_ls_player_edit_clan_ans> netSender = new NetSender<gc_ls_player_edit_clan_req, gc_ls_player_edit_clan_ans>();
		if (this.mClanPublic != (int)clanPublic)
		{
			netSender.GetReq().GetRequestInfo().SetPropTable(15102, (int)clanPublic);
		}
		if (this.mClanLimitLevel != (int)clanLimitLevel)
		{
			netSender.GetReq().GetRequestInfo().SetPropTable(15106, (int)clanLimitLevel);
		}
		if (this.mClanAggressive != (int)clanAgresive)
		{
			netSender.GetReq().GetRequestInfo().SetPropTable(15103, (int)clanAgresive);
		}
		if (this.mClanWelcome != clanWelcome)
		{
			netSender.GetReq().GetTextTable().Add(15109, clanWelcome);
		}
		// Cancelling a break-up is sent only when the cached authority is 0.
		if (cancleBreakUp && this.mClanAuthority == 0)
		{
			netSender.GetReq().GetRequestInfo().SetPropTable(15115, 0);
		}
		// Writes 1 to the same key that cancelling writes 0 to, and runs later, so with both flags
		// set the forced value is written last.
		if (clanForced)
		{
			netSender.GetReq().GetRequestInfo().SetPropTable(15115, 1);
		}
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		netSender.GetReq().GetRequestInfo().SetPropTable(5, 1);
		netSender.Send(delegate(gc_ls_player_edit_clan_ans ans)
		{
			int result = ans.GetResult();
			if (result == 1)
			{
				int num = 0;
				if (ans.GetAnswerInfo().GetPropTable(15102, out num))
				{
					this.mClanPublic = num;
				}
				int num2 = 0;
				if (ans.GetAnswerInfo().GetPropTable(15106, out num2))
				{
					this.mClanLimitLevel = num2;
				}
				int num3 = 0;
				if (ans.GetAnswerInfo().GetPropTable(15103, out num3))
				{
					this.mClanAggressive = num3;
				}
				int num4 = 0;
				if (ans.GetAnswerInfo().GetPropTable(15142, out num4))
				{
					this.mClanBreakUpInSec = num4;
				}
				string text;
				if (ans.GetTextTable().TryGetValue(15109, out text))
				{
					this.mClanWelcome = text;
				}
			}
			OnComplete(result);
		});
	}

	/// <summary>
	/// Replaces both the member list and the join-request list, then rebuilds the join pages. The
	/// callback receives the last-visited time as it was before the answer's value is stored, so
	/// the caller can compare old and new. On failure it receives 0.
	/// </summary>
	public void RequestPlayerClanMemberList(Action<int, int> OnComplete)
	{
		NetSender<gc_ls_player_clan_member_list_req, gc_ls_player_clan_member_list_ans> netSender = new NetSender<gc_ls_player_clan_member_list_req, gc_ls_player_clan_member_list_ans>();
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		netSender.GetReq().GetRequestInfo().SetPropTable(5, 1);
		netSender.Send(delegate(gc_ls_player_clan_member_list_ans ans)
		{
			int result = ans.GetResult();
			int num = 0;
			if (result == 1)
			{
				this.mClanMemberList = new clan_member_list_info(ans.GetListInfo());
				this.mClanJoinRequestList = new clan_join_request_player_table_info(ans.GetRequestListInfo());
				this.RefreshClanJoinRequestList();
				int num2 = 0;
				// Must be read before the answer's value overwrites RankData below.
				num = RankData.instance.ClanMemberLastVisitedTime;
				if (ans.GetAnswerInfo().GetPropTable(15136, out num2))
				{
					RankData.instance.ClanMemberLastVisitedTime = num2;
				}
			}
			OnComplete(result, num);
		});
	}

	/// <summary>
	/// Accepts or denies one join request: isDeny sends 1, otherwise 0. A new request-info object
	/// replaces the request's own, and the clan number and key 5 are then added to that object. The
	/// callback's middle argument follows the same before-update last-visited rule as
	/// RequestPlayerClanMemberList.
	/// </summary>
	public void RequestClanJoinAccept(Action<int, int, bool> OnComplete, long playerNo, bool isDeny)
	{
		NetSender<gc_ls_player_join_clan_accept_req, gc_ls_player_join_clan_accept_ans> netSender = new NetSender<gc_ls_player_join_clan_accept_req, gc_ls_player_join_clan_accept_ans>();
		player_request_info player_request_info = new player_request_info();
		int num = isDeny ? 1 : 0;
		player_request_info.SetPropTable(15144, num);
		netSender.GetReq().SetRequestInfo(player_request_info);
		netSender.GetReq().SetRequestPlayerNo(playerNo);
		netSender.GetReq().GetRequestInfo().SetPropTable(15100, this.mClanNo);
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		netSender.GetReq().GetRequestInfo().SetPropTable(5, 1);
		netSender.Send(delegate(gc_ls_player_join_clan_accept_ans ans)
		{
			int result = ans.GetResult();
			int num2 = 0;
			if (result == 1)
			{
				// The old lists are cleared before being dropped, then rebuilt from the answer.
				if (this.mClanMemberList != null)
				{
					this.mClanMemberList.Clear();
					this.mClanMemberList = null;
				}
				if (this.mClanJoinRequestList != null)
				{
					this.mClanJoinRequestList.Clear();
					this.mClanJoinRequestList = null;
				}
				this.mClanMemberList = new clan_member_list_info(ans.GetListInfo());
				this.mClanJoinRequestList = new clan_join_request_player_table_info(ans.GetRequestListInfo());
				this.RefreshClanJoinRequestList();
				int num3 = 0;
				num2 = RankData.instance.ClanMemberLastVisitedTime;
				if (ans.GetAnswerInfo().GetPropTable(15136, out num3))
				{
					RankData.instance.ClanMemberLastVisitedTime = num3;
				}
			}
			else if (result == 23523)
			{
				foreach (clan_join_request_player_info current in this.mClanJoinRequestList.GetRequestList())
				{
					if (current.GetPlayerNo() == playerNo)
					{
						this.mClanJoinRequestList.RemoveRequestList(current);
						this.RefreshClanJoinRequestList();
						break;
					}
				}
			}
			OnComplete(result, num2, isDeny);
		});
	}

	public void DummyData()
	{
		for (int i = 0; i < 23; i++)
		{
			clan_join_request_player_info clan_join_request_player_info = new clan_join_request_player_info();
			this.mClanJoinRequestList.AddRequestList(clan_join_request_player_info);
		}
	}

	/// <summary>
	/// Rebuilds the page list from the current requests, at most six per page, with the remainder
	/// on the last page: 14 requests give pages of 6, 6 and 2. An empty request list leaves no
	/// pages. mClanJoinRequestList must not be null.
	/// </summary>
	private void RefreshClanJoinRequestList()
	{
		if (this.mJoinRequestPageList == null)
		{
			this.mJoinRequestPageList = new List<List<clan_join_request_player_info>>();
		}
		this.mJoinRequestPageList.Clear();
		List<clan_join_request_player_info> list = null;
		int num = 0;
		foreach (clan_join_request_player_info current in this.mClanJoinRequestList.GetRequestList())
		{
			if (list == null)
			{
				list = new List<clan_join_request_player_info>();
			}
			list.Add(current);
			num++;
			// The count check closes the final partial page; when the total is a multiple of six,
			// both conditions hold at once, so no empty page is added.
			if (list.Count == 6 || num == this.mClanJoinRequestList.GetRequestList().Length)
			{
				this.mJoinRequestPageList.Add(list);
				list = null;
			}
		}
	}

	/// <summary>
	/// Changes one member's rank and/or removes them. A negative clanAuthority leaves the rank out
	/// of the request, and clanForcedFire is sent only when it equals 1.
	/// </summary>
	public void RequestPlayerEidtClanMamber(Action<int> OnComplete, int clanAuthority, int clanForcedFire, long playerNo)
	{
		NetSender<gc_ls_player_edit_clan_member_req, gc_ls_player_edit_clan_member_ans> netSender = new NetSender<gc_ls_player_edit_clan_member_req, gc_ls_player_edit_clan_member_ans>();
		netSender.GetReq().SetPlayerNo(playerNo);
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		if (clanAuthority >= 0)
		{
			netSender.GetReq().GetRequestInfo().SetPropTable(15110, clanAuthority);
		}
		if (clanForcedFire == 1)
		{
			netSender.GetReq().GetRequestInfo().SetPropTable(15115, clanForcedFire);
		}
		netSender.GetReq().GetRequestInfo().SetPropTable(5, 1);
		netSender.Send(delegate(gc_ls_player_edit_clan_member_ans ans)
		{
			int result = ans.GetResult();
			if (result == 1)
			{
				int num = -1;
				ans.GetAnswerInfo().GetPropTable(15110, out num);
				// mClanAuthority is overwritten only when the answer's authority is 3; any other
				// value, including the -1 default when the key is absent, leaves it unchanged.
				if (num == 3)
				{
					this.mClanAuthority = num;
				}
			}
			OnComplete(result);
		});
	}

	/// <summary>
	/// Sends a join or join-request for clanNo and replaces mClanRecommendList on success.
	/// </summary>
	public void RequestPlayerJoinClan(Action<int, int, bool> OnComplete, int clanNo, int joinRequested)
	{
		NetSender<gc_ls_player_join_clan_req, gc_ls_player_join_clan_ans> netSender = new NetSender<gc_ls_player_join_clan_req, gc_ls_player_join_clan_ans>();
		player_request_info player_request_info = new player_request_info();
		if (joinRequested == 1)
		{
			this.isJoinRequest = false;
			player_request_info.SetPropTable(15139, 1);
		}
		else
		{
			this.isJoinRequest = true;
			player_request_info.SetPropTable(15139, 0);
		}
		netSender.GetReq().SetRequestInfo(player_request_info);
		netSender.GetReq().GetRequestInfo().SetPropTable(15100, clanNo);
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		netSender.GetReq().GetRequestInfo().SetPropTable(5, 1);
		netSender.Send(delegate(gc_ls_player_join_clan_ans ans)
		{
			int result = ans.GetResult();
			// Read before the result is checked, so the callback receives this value on failure as
			// well.
			int propTable = ans.GetAnswerInfo().GetPropTable(616);
			if (result == 1)
			{
				this.mClanRecommendList = new clan_list_info(ans.GetListInfo());
			}
			OnComplete(result, propTable, this.isJoinRequest);
		});
	}

	/// <summary>
	/// Without a nickname the request carries no target name. The callback receives only the
	/// result, and no cached state changes.
	/// </summary>
	public void RequestPlayerClanInvite(Action<int> OnComplete, string nickname = null)
	{
		NetSender<gc_ls_player_clan_invite_req, gc_ls_player_clan_invite_ans> netSender = new NetSender<gc_ls_player_clan_invite_req, gc_ls_player_clan_invite_ans>();
		if (nickname != null)
		{
			netSender.GetReq().SetTextTable(403, nickname);
		}
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		netSender.GetReq().GetRequestInfo().SetPropTable(5, 1);
		netSender.Send(delegate(gc_ls_player_clan_invite_ans ans)
		{
			int result = ans.GetResult();
			OnComplete(result);
		});
	}

	/// <summary>
	/// Answers a clan invitation message. The callback's third argument is always false.
	/// </summary>
	public void RequestPlayerClanInviteReply(Action<int, int, bool> OnComplete, int messageNo, int messageReply)
	{
		NetSender<gc_ls_player_clan_invite_reply_req, gc_ls_player_clan_invite_reply_ans> netSender = new NetSender<gc_ls_player_clan_invite_reply_req, gc_ls_player_clan_invite_reply_ans>();
		netSender.GetReq().GetRequestInfo().SetPropTable(571, messageNo);
		netSender.GetReq().GetRequestInfo().SetPropTable(580, messageReply);
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		netSender.GetReq().GetRequestInfo().SetPropTable(5, 1);
		netSender.Send(delegate(gc_ls_player_clan_invite_reply_ans ans)
		{
			int result = ans.GetResult();
			int propTable = ans.GetAnswerInfo().GetPropTable(616);
			OnComplete(result, propTable, false);
		});
	}

	/// <summary>
	/// Loads the clan record attached to an invitation. It is passed to the callback, or null on
	/// failure, and mClanInfo is not changed.
	/// </summary>
	public void RequestPlayerClanInviteMessage(Action<int, clan_info> OnComplete, int messageNo)
	{
		NetSender<gc_ls_player_clan_invite_message_req, gc_ls_player_clan_invite_message_ans> netSender = new NetSender<gc_ls_player_clan_invite_message_req, gc_ls_player_clan_invite_message_ans>();
		netSender.GetReq().GetRequestInfo().SetPropTable(571, messageNo);
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		netSender.GetReq().GetRequestInfo().SetPropTable(5, 1);
		netSender.Send(delegate(gc_ls_player_clan_invite_message_ans ans)
		{
			int result = ans.GetResult();
			clan_info clanInfo = null;
			if (result == 1)
			{
				clanInfo = new clan_info(ans.GetClanInfo());
			}
			OnComplete(result, clanInfo);
		});
	}

	/// <summary>
	/// Authority 0 gets the gold sprite; every other value gets silver.
	/// </summary>
	public string GetClanAuthoritySpriteName(int authority)
	{
		if (authority == 0)
		{
			return "add_clan_member_gold";
		}
		return "add_clan_member_silver";
	}

	/// <summary>
	/// Maps authority levels 0 to 3 to localized rank names and returns an empty string for any
	/// other value.
	/// </summary>
	public string GetClanAuthorityString(int authority)
	{
		switch (authority)
		{
		case 0:
			return Localization.Localize("CLAN_MASTER");
		case 1:
			return Localization.Localize("CLAN_SUBMASTER");
		case 2:
			return Localization.Localize("CLAN_HIGHCLASS");
		case 3:
			return Localization.Localize("CLAN_NORMALCLASS");
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Sends mClanMatchSeason, which only RequestPlayerClan sets; before that call it is still 0.
	/// On success, both the record list and the race info are replaced.
	/// </summary>
	public void RequestPlayerClanMatchRecord(Action<int> OnComplete)
	{
		NetSender<gc_ls_player_clan_match_record_req, gc_ls_player_clan_match_record_ans> netSender = new NetSender<gc_ls_player_clan_match_record_req, gc_ls_player_clan_match_record_ans>();
		netSender.GetReq().GetRequestInfo().SetPropTable(15124, this.mClanMatchSeason);
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		netSender.GetReq().GetRequestInfo().SetPropTable(5, 1);
		netSender.Send(delegate(gc_ls_player_clan_match_record_ans ans)
		{
			int result = ans.GetResult();
			if (result == 1)
			{
				this.mMatchRecordList = new clan_match_record_list_info(ans.GetRecordList());
				this.mMatchRaceInfo = new game_clan_match_race_info(ans.GetRaceInfo());
			}
			OnComplete(result);
		});
	}

	/// <summary>
	/// Depends on mClanMatchSeason in the same way. Clan 1 in the answer is stored as this player's
	/// side and clan 2 as the enemy.
	/// </summary>
	public void RequestClanAttackMatch(Action<int> OnComplete)
	{
		NetSender<gc_ls_player_clan_attack_match_req, gc_ls_player_clan_attack_match_ans> netSender = new NetSender<gc_ls_player_clan_attack_match_req, gc_ls_player_clan_attack_match_ans>();
		netSender.GetReq().GetRequestInfo().SetPropTable(15124, this.mClanMatchSeason);
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		netSender.GetReq().GetRequestInfo().SetPropTable(5, 1);
		netSender.Send(delegate(gc_ls_player_clan_attack_match_ans ans)
		{
			int result = ans.GetResult();
			if (result == 1)
			{
				this.mMyAttackClanInfo = new clan_simple_info(ans.GetClan1Info());
				this.mEnemyAttackClanInfo = new clan_simple_info(ans.GetClan2Info());
				this.mMatchAttackList = new clan_match_attack_list_info(ans.GetInfoList());
			}
			OnComplete(result);
		});
	}

	/// <summary>
	/// Fills the defence car, level, race time and track number, along with both clans, the defence
	/// list and the race info, all from one answer.
	/// </summary>
	public void RequestClanDefenceMatch(Action<int> OnComplete)
	{
		NetSender<gc_ls_player_clan_defence_match_req, gc_ls_player_clan_defence_match_ans> netSender = new NetSender<gc_ls_player_clan_defence_match_req, gc_ls_player_clan_defence_match_ans>();
		netSender.GetReq().GetRequestInfo().SetPropTable(15124, this.mClanMatchSeason);
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		netSender.GetReq().GetRequestInfo().SetPropTable(5, 1);
		netSender.Send(delegate(gc_ls_player_clan_defence_match_ans ans)
		{
			int result = ans.GetResult();
			if (result == 1)
			{
				this.mDefenceCarNo = ans.GetAnswerInfo().GetPropTable(303);
				this.mDefenceCarLv = ans.GetAnswerInfo().GetPropTable(324);
				this.mDefenceRaceTime = ans.GetAnswerInfo().GetPropTable(361);
				this.mDefenceTrackUniqueNo = ans.GetAnswerInfo().GetPropTable(411);
				this.mMyDefenceClanInfo = new clan_simple_info(ans.GetClan1Info());
				this.mEnemyDefenceClanInfo = new clan_simple_info(ans.GetClan2Info());
				this.mMatchDefenceList = new clan_match_defence_list_info(ans.GetInfoList());
				this.mDefenceRaceInfo = new game_clan_match_race_info(ans.GetRaceInfo());
			}
			OnComplete(result);
		});
	}

	/// <summary>
	/// Unity's Destroy is deferred until the end of the frame, so the children are still attached
	/// while the loop walks the transform, and it can iterate without skipping any.
	/// </summary>
	public void RemoveChildren(Transform transform)
	{
		foreach (Transform transform2 in transform)
		{
			UnityEngine.Object.Destroy(transform2.gameObject);
		}
	}

	/// <summary>
	/// createTime is milliseconds since the Unix epoch in UTC and is compared with UtcNow, so the
	/// local time zone does not matter. Only the largest whole unit is shown: 90 minutes ago gives
	/// the hours template with 1. Times in the future give zero or negative components and fall
	/// through to minutes with 0.
	/// </summary>
	public static string CreateTimeToString(long createTime)
	{
		DateTime value = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		DateTime createdAt = value.AddMilliseconds((double)createTime);
		TimeSpan timeSpan = DateTime.UtcNow.Subtract(createdAt);
		if (timeSpan.Days >= 1)
		{
			return string.Format(Localization.Localize("CLAN_TIMELINE_DAYAGO"), timeSpan.Days);
		}
		if (timeSpan.Hours >= 1)
		{
			return string.Format(Localization.Localize("CLAN_TIMELINE_TIMEAGO"), timeSpan.Hours);
		}
		if (timeSpan.Minutes >= 1)
		{
			return string.Format(Localization.Localize("CLAN_TIMELINE_MINAGO"), timeSpan.Minutes);
		}
		return string.Format(Localization.Localize("CLAN_TIMELINE_MINAGO"), 0);
	}
}
