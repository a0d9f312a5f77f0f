/*
 * Holds one polling exchange in two versions and one language-setting exchange as message classes
 * built on IObjectBase; each keeps its fields, clears them, adds up their encoded size, copies
 * between instances and writes or reads them on a binary stream. Request classes carry a
 * request-info and a money-info object. Answer classes start with a short result followed by an
 * answer-info object and, for polling, several table objects. Serialize and Deserialize in each
 * class walk the fields in the same fixed order. CopyFrom is Clear followed by MergeFrom, and each
 * class shares one static TypeInfo across all of its instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol {

/// <summary>
/// Answer message with eight fields: the short result followed by seven nested objects, all written
/// and read in declaration order. Each nested field gets an instance when the object is
/// constructed, so Clear, Size and Serialize can reach into them right away. The setters store
/// their argument without checking it.
/// </summary>
public class gc_ls_player_event_polling_ans : IObjectBase {
	// Fields

	private short result_;

	private player_answer_info answerInfo_ = new player_answer_info();

	private game_cup_no_table_info cupNoInfo_ = new game_cup_no_table_info();

	private game_daily_reward_table_info dailyRewardTable_ = new game_daily_reward_table_info();

	private game_item_info obtainedRewards_ = new game_item_info();

	private player_money_info moneyInfo_ = new player_money_info();

	private player_card_table_info cardTableInfo_ = new player_card_table_info();

	private game_daily_mission_info dailyMissionInfo_ = new game_daily_mission_info();

	// Constructors

	public gc_ls_player_event_polling_ans()
	{
		
	}

	public gc_ls_player_event_polling_ans(gc_ls_player_event_polling_ans from)
	{
		// MergeFrom assigns every field of this class, so a new object built here ends up holding
		// the source's result and whatever the source's getters return. Clone relies on this.
		MergeFrom(from);
	}

	// Static methods

	private static TypeInfo gc_ls_player_event_polling_ansTypeInfo_ = new TypeInfo(212966323, 1, "tellalix.protocol.gc_ls_player_event_polling_ans");
	public static TypeInfo StaticTypeInfo()
	{
		// The TypeInfo is created once by the static initializer and shared by every instance.
		// RuntimeTypeInfo forwards here, so the static and instance lookups give the same object.
		return gc_ls_player_event_polling_ansTypeInfo_;
	}

	// Methods

	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}

	public IObjectBase NewInstance()
	{
		// Returns an empty message of the same type. Clone differs because it also carries over
		// the field values.
		return new gc_ls_player_event_polling_ans();
	}

	public IObjectBase Clone()
	{
		return new gc_ls_player_event_polling_ans(this);
	}

	public void Clear()
	{
		// The short goes back to 0. The nested objects are cleared in place rather than replaced,
		// so the references returned earlier by getters still point at the now-cleared objects.
		result_ = 0;

		answerInfo_.Clear();

		cupNoInfo_.Clear();

		dailyRewardTable_.Clear();

		obtainedRewards_.Clear();

		moneyInfo_.Clear();

		cardTableInfo_.Clear();

		dailyMissionInfo_.Clear();
	}

	public bool Initialized()
	{
		// This class has no required field, so the check has nothing to test and passes
		// unconditionally.
		return true;
	}

	public int Size()
	{
		// The total is the sum of the per-field sizes that Internal reports, taken in the same
		// order Serialize writes them. Its exact value depends on the nested objects' contents.
		int size = 0;

		size += Internal.Size(result_);

		size += Internal.Size(answerInfo_);

		size += Internal.Size(cupNoInfo_);

		size += Internal.Size(dailyRewardTable_);

		size += Internal.Size(obtainedRewards_);

		size += Internal.Size(moneyInfo_);

		size += Internal.Size(cardTableInfo_);

		size += Internal.Size(dailyMissionInfo_);

		return size;
	}

	public void CopyFrom(IObjectBase from)
	{
		// The interface overload only casts. A message of another type throws InvalidCastException
		// before this object is cleared.
		CopyFrom((gc_ls_player_event_polling_ans)from);
	}

	public void CopyFrom(gc_ls_player_event_polling_ans from)
	{
		// Without this check, copying an object onto itself would run Clear first and then merge
		// from the now-empty self, losing every field.
		if ((Object)from == (Object)this) {
			return;
		}
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_event_polling_ans)from);
	}

	public void MergeFrom(gc_ls_player_event_polling_ans from)
	{
		if ((Object)from == (Object)this) {
			return;
		}

		// Each field is replaced by the source's value rather than combined with it, so for this
		// class a merge acts as a full overwrite.
		SetResult(from.GetResult());

		SetAnswerInfo(from.GetAnswerInfo());

		SetCupNoInfo(from.GetCupNoInfo());

		SetDailyRewardTable(from.GetDailyRewardTable());

		SetObtainedRewards(from.GetObtainedRewards());

		SetMoneyInfo(from.GetMoneyInfo());

		SetCardTableInfo(from.GetCardTableInfo());

		SetDailyMissionInfo(from.GetDailyMissionInfo());
	}

	public bool Serialize(Stream stream)
	{
		// The writer wraps the caller's stream. Fields go out in declaration order, and
		// Deserialize must read them in exactly that order for the bytes to line up.
		BinaryWriter writer = new BinaryWriter(stream);

		// Serialization stops at the first field that Internal reports as failed and returns
		// false. Anything already written stays in the stream.
		if (!Internal.Serialize(writer, result_)) {
			return false;
		}

		if (!Internal.Serialize(writer, answerInfo_)) {
			return false;
		}

		if (!Internal.Serialize(writer, cupNoInfo_)) {
			return false;
		}

		if (!Internal.Serialize(writer, dailyRewardTable_)) {
			return false;
		}

		if (!Internal.Serialize(writer, obtainedRewards_)) {
			return false;
		}

		if (!Internal.Serialize(writer, moneyInfo_)) {
			return false;
		}

		if (!Internal.Serialize(writer, cardTableInfo_)) {
			return false;
		}

		if (!Internal.Serialize(writer, dailyMissionInfo_)) {
			return false;
		}

		return true;
	}

	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);

		// The short is read through an out parameter, while nested objects are filled in place. On
		// failure, earlier fields already hold the new values and later ones keep their old
		// contents.
		if (!Internal.Deserialize(reader, out result_)) {
			return false;
		}

		if (!Internal.Deserialize(reader, answerInfo_)) {
			return false;
		}

		if (!Internal.Deserialize(reader, cupNoInfo_)) {
			return false;
		}

		if (!Internal.Deserialize(reader, dailyRewardTable_)) {
			return false;
		}

		if (!Internal.Deserialize(reader, obtainedRewards_)) {
			return false;
		}

		if (!Internal.Deserialize(reader, moneyInfo_)) {
			return false;
		}

		if (!Internal.Deserialize(reader, cardTableInfo_)) {
			return false;
		}

		if (!Internal.Deserialize(reader, dailyMissionInfo_)) {
			return false;
		}

		return true;
	}

	// Get/Set methods

	public short GetResult()
	{
		return result_;
	}

	public void SetResult(short value)
	{
		result_ = value;
	}

	public player_answer_info GetAnswerInfo()
	{
		return answerInfo_;
	}

	public void SetAnswerInfo(player_answer_info value)
	{
		// The argument is stored exactly as given. Clear, Size and Serialize later operate on
		// whatever was stored here.
		answerInfo_ = value;
	}

	public game_cup_no_table_info GetCupNoInfo()
	{
		return cupNoInfo_;
	}

	public void SetCupNoInfo(game_cup_no_table_info value)
	{
		cupNoInfo_ = value;
	}

	public game_daily_reward_table_info GetDailyRewardTable()
	{
		return dailyRewardTable_;
	}

	public void SetDailyRewardTable(game_daily_reward_table_info value)
	{
		dailyRewardTable_ = value;
	}

	public game_item_info GetObtainedRewards()
	{
		return obtainedRewards_;
	}

	public void SetObtainedRewards(game_item_info value)
	{
		obtainedRewards_ = value;
	}

	public player_money_info GetMoneyInfo()
	{
		return moneyInfo_;
	}

	public void SetMoneyInfo(player_money_info value)
	{
		moneyInfo_ = value;
	}

	public player_card_table_info GetCardTableInfo()
	{
		return cardTableInfo_;
	}

	public void SetCardTableInfo(player_card_table_info value)
	{
		cardTableInfo_ = value;
	}

	public game_daily_mission_info GetDailyMissionInfo()
	{
		return dailyMissionInfo_;
	}

	public void SetDailyMissionInfo(game_daily_mission_info value)
	{
		dailyMissionInfo_ = value;
	}

}

/// <summary>
/// Request message with two nested objects followed by a variable-length array of long player
/// numbers. This class encodes the array itself: a uint count first, then each element in index
/// order.
/// </summary>
public class gc_ls_player_event_polling_v2_req : IObjectBase {
	// Fields

	private player_request_info requestInfo_ = new player_request_info();

	private player_money_info moneyInfo_ = new player_money_info();

	/// <summary>
	/// The array starts out empty, not null, so Length is usable in Size, Serialize and MergeFrom
	/// from the start.
	/// </summary>
	private long[] playerNoList_ = new long[0];

	// Constructors

	public gc_ls_player_event_polling_v2_req()
	{
		
	}

	public gc_ls_player_event_polling_v2_req(gc_ls_player_event_polling_v2_req from)
	{
		MergeFrom(from);
	}

	// Static methods

	private static TypeInfo gc_ls_player_event_polling_v2_reqTypeInfo_ = new TypeInfo(172663761, 1, "tellalix.protocol.gc_ls_player_event_polling_v2_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_event_polling_v2_reqTypeInfo_;
	}

	// Methods

	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}

	public IObjectBase NewInstance()
	{
		return new gc_ls_player_event_polling_v2_req();
	}

	public IObjectBase Clone()
	{
		// The copy constructor appends the source's numbers onto this object's empty array. A
		// non-empty list therefore lands in a freshly allocated array, and writing through the
		// clone's element setter leaves the source unchanged.
		return new gc_ls_player_event_polling_v2_req(this);
	}

	public void Clear()
	{
		requestInfo_.Clear();

		moneyInfo_.Clear();

		// Array.Resize to length 0 swaps in a new empty array. Arrays handed out earlier by
		// GetPlayerNoList keep their elements.
		Array.Resize(ref playerNoList_, 0);
	}

	public bool Initialized()
	{
		return true;
	}

	public int Size()
	{
		int size = 0;

		size += Internal.Size(requestInfo_);

		size += Internal.Size(moneyInfo_);

		// Size counts 4 bytes for the uint count prefix plus 8 per long. For example, three player
		// numbers add 4 + 24 = 28 bytes on top of the two nested objects.
		size += 4;
		size += 8 * playerNoList_.Length;

		return size;
	}

	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_player_event_polling_v2_req)from);
	}

	public void CopyFrom(gc_ls_player_event_polling_v2_req from)
	{
		if ((Object)from == (Object)this) {
			return;
		}
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_event_polling_v2_req)from);
	}

	public void MergeFrom(gc_ls_player_event_polling_v2_req from)
	{
		// This early return matters more here than in the other classes: merging the message into
		// itself would append its own list to itself and double it.
		if ((Object)from == (Object)this) {
			return;
		}

		SetRequestInfo(from.GetRequestInfo());

		SetMoneyInfo(from.GetMoneyInfo());

		// The list is appended to, not replaced. Merging a source holding [7, 8] into a target
		// holding [5] gives [5, 7, 8]. CopyFrom clears first, so it ends with [7, 8].
		int playerNoListOldSize = playerNoList_.Length;
		Array.Resize(ref playerNoList_, playerNoListOldSize + from.playerNoList_.Length);
		Array.Copy(from.playerNoList_, 0, playerNoList_, playerNoListOldSize, from.playerNoList_.Length);
	}

	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);

		if (!Internal.Serialize(writer, requestInfo_)) {
			return false;
		}

		if (!Internal.Serialize(writer, moneyInfo_)) {
			return false;
		}

		// The element count is written before the elements so that Deserialize knows how many
		// longs to read.
		uint playerNoListSize = (uint)playerNoList_.Length;
		if (!Internal.Serialize(writer, playerNoListSize)) {
			return false;
		}

		for (uint i = 0; i < playerNoListSize; ++i) {
			if (!Internal.Serialize(writer, playerNoList_[i])) {
				return false;
			}
		}

		return true;
	}

	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);

		if (!Internal.Deserialize(reader, requestInfo_)) {
			return false;
		}

		if (!Internal.Deserialize(reader, moneyInfo_)) {
			return false;
		}

		uint playerNoListSize = 0;
		if (!Internal.Deserialize(reader, out playerNoListSize)) {
			return false;
		}

		// Array lengths are ints, so a count above int.MaxValue is rejected before anything is
		// allocated.
		if (playerNoListSize > int.MaxValue) {
			return false;
		}

		// On a seekable stream, a count that cannot fit in the remaining bytes fails at once. With
		// 100 bytes left, 100 / 8 = 12 longs fit, so a count of 13 returns false. Non-seekable
		// streams skip this check and depend on a per-element read failing.
		if (stream.CanSeek && playerNoListSize > (stream.Length - stream.Position) / 8) {
			return false;
		}

		// Elements are gathered in a list and then turned into the array. Unlike MergeFrom, this
		// replaces the field's old contents rather than appending to them.
		List<long> playerNoList = new List<long>();
		for (uint i = 0; i < playerNoListSize; ++i) {
			long playerNo;
			if (!Internal.Deserialize(reader, out playerNo)) {
				// When an element read fails, the field keeps the elements read so far before
				// false is returned, so a partial list can remain.
				playerNoList_ = playerNoList.ToArray();
				return false;
			}
			playerNoList.Add(playerNo);
		}
		playerNoList_ = playerNoList.ToArray();

		return true;
	}

	// Get/Set methods

	public player_request_info GetRequestInfo()
	{
		return requestInfo_;
	}

	public void SetRequestInfo(player_request_info value)
	{
		requestInfo_ = value;
	}

	public player_money_info GetMoneyInfo()
	{
		return moneyInfo_;
	}

	public void SetMoneyInfo(player_money_info value)
	{
		moneyInfo_ = value;
	}

	public long[] GetPlayerNoList()
	{
		return playerNoList_;
	}

	public long GetPlayerNoList(int index)
	{
		// Indexing outside 0 to Length - 1 throws IndexOutOfRangeException. The indexed setter
		// never grows the array either.
		return playerNoList_[index];
	}

	public void SetPlayerNoList(int index, long value)
	{
		playerNoList_[index] = value;
	}

	public void SetPlayerNoList(long[] value)
	{
		// The given array itself is stored. Later element changes through the caller's reference
		// show up in this message.
		playerNoList_ = value;
	}

	public void AddPlayerNoList(long value)
	{
		// Every add allocates an array one slot longer and copies the old elements into it.
		// Starting empty, two calls give length 2 after copying 0 and then 1 element.
		Array.Resize(ref playerNoList_, playerNoList_.Length + 1);
		playerNoList_[playerNoList_.Length - 1] = value;
	}

}

/// <summary>
/// Second version of the polling answer. It shares the first seven fields with the earlier answer
/// class, but where that class has daily mission info, this one has a daily quest table and an
/// invite table, for nine fields in a fixed order.
/// </summary>
public class gc_ls_player_event_polling_v2_ans : IObjectBase {
	// Fields

	private short result_;

	private player_answer_info answerInfo_ = new player_answer_info();

	private game_cup_no_table_info cupNoInfo_ = new game_cup_no_table_info();

	private game_daily_reward_table_info dailyRewardTable_ = new game_daily_reward_table_info();

	private game_item_info obtainedRewards_ = new game_item_info();

	private player_money_info moneyInfo_ = new player_money_info();

	private player_card_table_info cardTableInfo_ = new player_card_table_info();

	private player_daily_quest_table_info dailyQuestTableInfo_ = new player_daily_quest_table_info();

	private player_invite_table_info inviteTableInfo_ = new player_invite_table_info();

	// Constructors

	public gc_ls_player_event_polling_v2_ans()
	{
		
	}

	public gc_ls_player_event_polling_v2_ans(gc_ls_player_event_polling_v2_ans from)
	{
		MergeFrom(from);
	}

	// Static methods

	private static TypeInfo gc_ls_player_event_polling_v2_ansTypeInfo_ = new TypeInfo(172662083, 1, "tellalix.protocol.gc_ls_player_event_polling_v2_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_event_polling_v2_ansTypeInfo_;
	}

	// Methods

	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}

	public IObjectBase NewInstance()
	{
		return new gc_ls_player_event_polling_v2_ans();
	}

	public IObjectBase Clone()
	{
		return new gc_ls_player_event_polling_v2_ans(this);
	}

	public void Clear()
	{
		result_ = 0;

		answerInfo_.Clear();

		cupNoInfo_.Clear();

		dailyRewardTable_.Clear();

		obtainedRewards_.Clear();

		moneyInfo_.Clear();

		cardTableInfo_.Clear();

		dailyQuestTableInfo_.Clear();

		// Clear has to name every field. A field added to the class but left out here would
		// survive CopyFrom's reset.
		inviteTableInfo_.Clear();
	}

	public bool Initialized()
	{
		return true;
	}

	public int Size()
	{
		int size = 0;

		size += Internal.Size(result_);

		size += Internal.Size(answerInfo_);

		size += Internal.Size(cupNoInfo_);

		size += Internal.Size(dailyRewardTable_);

		size += Internal.Size(obtainedRewards_);

		size += Internal.Size(moneyInfo_);

		size += Internal.Size(cardTableInfo_);

		size += Internal.Size(dailyQuestTableInfo_);

		// The two fields that differ from the first answer class are counted last, matching where
		// Serialize writes them.
		size += Internal.Size(inviteTableInfo_);

		return size;
	}

	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_player_event_polling_v2_ans)from);
	}

	public void CopyFrom(gc_ls_player_event_polling_v2_ans from)
	{
		if ((Object)from == (Object)this) {
			return;
		}
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_event_polling_v2_ans)from);
	}

	public void MergeFrom(gc_ls_player_event_polling_v2_ans from)
	{
		if ((Object)from == (Object)this) {
			return;
		}

		SetResult(from.GetResult());

		SetAnswerInfo(from.GetAnswerInfo());

		SetCupNoInfo(from.GetCupNoInfo());

		SetDailyRewardTable(from.GetDailyRewardTable());

		SetObtainedRewards(from.GetObtainedRewards());

		SetMoneyInfo(from.GetMoneyInfo());

		SetCardTableInfo(from.GetCardTableInfo());

		SetDailyQuestTableInfo(from.GetDailyQuestTableInfo());

		// All nine fields are assigned, so, as in the first answer class, a merge replaces every
		// value rather than combining them.
		SetInviteTableInfo(from.GetInviteTableInfo());
	}

	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);

		if (!Internal.Serialize(writer, result_)) {
			return false;
		}

		if (!Internal.Serialize(writer, answerInfo_)) {
			return false;
		}

		if (!Internal.Serialize(writer, cupNoInfo_)) {
			return false;
		}

		if (!Internal.Serialize(writer, dailyRewardTable_)) {
			return false;
		}

		if (!Internal.Serialize(writer, obtainedRewards_)) {
			return false;
		}

		if (!Internal.Serialize(writer, moneyInfo_)) {
			return false;
		}

		if (!Internal.Serialize(writer, cardTableInfo_)) {
			return false;
		}

		// These two writes follow the card table, and Deserialize reads the same two fields in the
		// same positions. Reordering either method alone would misalign every later field.
		if (!Internal.Serialize(writer, dailyQuestTableInfo_)) {
			return false;
		}

		if (!Internal.Serialize(writer, inviteTableInfo_)) {
			return false;
		}

		return true;
	}

	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);

		if (!Internal.Deserialize(reader, out result_)) {
			return false;
		}

		if (!Internal.Deserialize(reader, answerInfo_)) {
			return false;
		}

		if (!Internal.Deserialize(reader, cupNoInfo_)) {
			return false;
		}

		if (!Internal.Deserialize(reader, dailyRewardTable_)) {
			return false;
		}

		if (!Internal.Deserialize(reader, obtainedRewards_)) {
			return false;
		}

		if (!Internal.Deserialize(reader, moneyInfo_)) {
			return false;
		}

		if (!Internal.Deserialize(reader, cardTableInfo_)) {
			return false;
		}

		if (!Internal.Deserialize(reader, dailyQuestTableInfo_)) {
			return false;
		}

		if (!Internal.Deserialize(reader, inviteTableInfo_)) {
			return false;
		}

		return true;
	}

	// Get/Set methods

	public short GetResult()
	{
		return result_;
	}

	public void SetResult(short value)
	{
		result_ = value;
	}

	public player_answer_info GetAnswerInfo()
	{
		return answerInfo_;
	}

	public void SetAnswerInfo(player_answer_info value)
	{
		answerInfo_ = value;
	}

	public game_cup_no_table_info GetCupNoInfo()
	{
		return cupNoInfo_;
	}

	public void SetCupNoInfo(game_cup_no_table_info value)
	{
		cupNoInfo_ = value;
	}

	public game_daily_reward_table_info GetDailyRewardTable()
	{
		return dailyRewardTable_;
	}

	public void SetDailyRewardTable(game_daily_reward_table_info value)
	{
		dailyRewardTable_ = value;
	}

	public game_item_info GetObtainedRewards()
	{
		return obtainedRewards_;
	}

	public void SetObtainedRewards(game_item_info value)
	{
		obtainedRewards_ = value;
	}

	public player_money_info GetMoneyInfo()
	{
		return moneyInfo_;
	}

	public void SetMoneyInfo(player_money_info value)
	{
		moneyInfo_ = value;
	}

	public player_card_table_info GetCardTableInfo()
	{
		return cardTableInfo_;
	}

	public void SetCardTableInfo(player_card_table_info value)
	{
		cardTableInfo_ = value;
	}

	public player_daily_quest_table_info GetDailyQuestTableInfo()
	{
		return dailyQuestTableInfo_;
	}

	public void SetDailyQuestTableInfo(player_daily_quest_table_info value)
	{
		dailyQuestTableInfo_ = value;
	}

	public player_invite_table_info GetInviteTableInfo()
	{
		return inviteTableInfo_;
	}

	public void SetInviteTableInfo(player_invite_table_info value)
	{
		inviteTableInfo_ = value;
	}

}

/// <summary>
/// Language-setting request carrying only the request-info and money-info objects, written and read
/// in that order.
/// </summary>
public class gc_ls_player_language_set_req : IObjectBase {
	// Fields

	private player_request_info requestInfo_ = new player_request_info();

	private player_money_info moneyInfo_ = new player_money_info();

	// Constructors

	public gc_ls_player_language_set_req()
	{
		
	}

	public gc_ls_player_language_set_req(gc_ls_player_language_set_req from)
	{
		MergeFrom(from);
	}

	// Static methods

	private static TypeInfo gc_ls_player_language_set_reqTypeInfo_ = new TypeInfo(248874369, 1, "tellalix.protocol.gc_ls_player_language_set_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_language_set_reqTypeInfo_;
	}

	// Methods

	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}

	public IObjectBase NewInstance()
	{
		return new gc_ls_player_language_set_req();
	}

	public IObjectBase Clone()
	{
		return new gc_ls_player_language_set_req(this);
	}

	public void Clear()
	{
		// Both nested objects are cleared in place, so references handed out earlier by the
		// getters see the cleared state.
		requestInfo_.Clear();

		moneyInfo_.Clear();
	}

	public bool Initialized()
	{
		return true;
	}

	public int Size()
	{
		int size = 0;

		size += Internal.Size(requestInfo_);

		size += Internal.Size(moneyInfo_);

		return size;
	}

	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_player_language_set_req)from);
	}

	public void CopyFrom(gc_ls_player_language_set_req from)
	{
		if ((Object)from == (Object)this) {
			return;
		}
		Clear();
		// MergeFrom assigns both fields, so after the clear the result matches the source's
		// getters.
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_language_set_req)from);
	}

	public void MergeFrom(gc_ls_player_language_set_req from)
	{
		if ((Object)from == (Object)this) {
			return;
		}

		SetRequestInfo(from.GetRequestInfo());

		SetMoneyInfo(from.GetMoneyInfo());
	}

	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);

		if (!Internal.Serialize(writer, requestInfo_)) {
			return false;
		}

		if (!Internal.Serialize(writer, moneyInfo_)) {
			return false;
		}

		return true;
	}

	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);

		if (!Internal.Deserialize(reader, requestInfo_)) {
			return false;
		}

		if (!Internal.Deserialize(reader, moneyInfo_)) {
			return false;
		}

		return true;
	}

	// Get/Set methods

	public player_request_info GetRequestInfo()
	{
		return requestInfo_;
	}

	public void SetRequestInfo(player_request_info value)
	{
		requestInfo_ = value;
	}

	public player_money_info GetMoneyInfo()
	{
		return moneyInfo_;
	}

	public void SetMoneyInfo(player_money_info value)
	{
		moneyInfo_ = value;
	}

}

/// <summary>
/// Language-setting answer: a short result followed by one answer-info object.
/// </summary>
public class gc_ls_player_language_set_ans : IObjectBase {
	// Fields

	private short result_;

	private player_answer_info answerInfo_ = new player_answer_info();

	// Constructors

	public gc_ls_player_language_set_ans()
	{
		
	}

	public gc_ls_player_language_set_ans(gc_ls_player_language_set_ans from)
	{
		MergeFrom(from);
	}

	// Static methods

	private static TypeInfo gc_ls_player_language_set_ansTypeInfo_ = new TypeInfo(248888083, 1, "tellalix.protocol.gc_ls_player_language_set_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_language_set_ansTypeInfo_;
	}

	// Methods

	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}

	public IObjectBase NewInstance()
	{
		return new gc_ls_player_language_set_ans();
	}

	public IObjectBase Clone()
	{
		return new gc_ls_player_language_set_ans(this);
	}

	public void Clear()
	{
		// Clear sets the result back to 0, the same value a newly constructed message starts with.
		result_ = 0;

		answerInfo_.Clear();
	}

	public bool Initialized()
	{
		return true;
	}

	public int Size()
	{
		int size = 0;

		size += Internal.Size(result_);

		size += Internal.Size(answerInfo_);

		return size;
	}

	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_player_language_set_ans)from);
	}

	public void CopyFrom(gc_ls_player_language_set_ans from)
	{
		if ((Object)from == (Object)this) {
			return;
		}
		Clear();
		// Clear is followed by a merge that assigns both fields, so afterwards this object reports
		// the source's result and answer info.
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_language_set_ans)from);
	}

	public void MergeFrom(gc_ls_player_language_set_ans from)
	{
		if ((Object)from == (Object)this) {
			return;
		}

		SetResult(from.GetResult());

		SetAnswerInfo(from.GetAnswerInfo());
	}

	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);

		if (!Internal.Serialize(writer, result_)) {
			return false;
		}

		if (!Internal.Serialize(writer, answerInfo_)) {
			return false;
		}

		return true;
	}

	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);

		// The result is read first. If that read fails, answerInfo_ is not touched and keeps its
		// previous contents.
		if (!Internal.Deserialize(reader, out result_)) {
			return false;
		}

		if (!Internal.Deserialize(reader, answerInfo_)) {
			return false;
		}

		return true;
	}

	// Get/Set methods

	public short GetResult()
	{
		return result_;
	}

	public void SetResult(short value)
	{
		result_ = value;
	}

	public player_answer_info GetAnswerInfo()
	{
		return answerInfo_;
	}

	public void SetAnswerInfo(player_answer_info value)
	{
		answerInfo_ = value;
	}

}

}
