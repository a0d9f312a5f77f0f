/*
 * Five message types for race start/finish and shop purchase requests and answers. Each implements
 * IObjectBase. Each holds nested info objects, and some also hold a repeated short array or a
 * short-to-string map. Serialize writes every field through the Internal helpers onto a
 * BinaryWriter in declaration order, and Deserialize reads them back in exactly that order, so the
 * two methods must be changed together. Size adds up the same per-field sizes. CopyFrom clears and
 * then calls MergeFrom. MergeFrom assigns nested objects by reference and appends array items or
 * overwrites map keys.
 */
using System;
using System.IO;

using SpringCat.NET.Wave;

namespace tellalix.protocol
{

/// <summary>
/// Start request for a casual race: a request info, a money info, and a variable-length list of
/// short item codes. The fields go on the wire in that order.
/// </summary>
public class gc_ls_player_race_casual_start_req : IObjectBase
{

	// messages
	private player_request_info requestInfo_ = new player_request_info(); // required
	private player_money_info moneyInfo_ = new player_money_info(); // required
	/// <summary>
	/// Starts as an empty array rather than null, so Size, Serialize and MergeFrom can read Length
	/// at once. Replacing it with null through SetGameItems would make those calls throw.
	/// </summary>
	private short[] gameItems_ = new short[0]; // repeated 
	// constructors
	public gc_ls_player_race_casual_start_req() {}
	/// <summary>
	/// Merging into a freshly built instance makes a clone: the item array is copied into a new
	/// array, but the request and money objects are the same instances as in the source.
	/// </summary>
	public gc_ls_player_race_casual_start_req(gc_ls_player_race_casual_start_req from) {MergeFrom(from);}

	// object methods
	private static TypeInfo gc_ls_player_race_casual_start_reqTypeInfo_  = new TypeInfo (215430033u ,1,  "tellalix.protocol.gc_ls_player_race_casual_start_req");

	/// <summary>
	/// Both the static and the runtime accessor return the one shared TypeInfo built above, so
	/// every instance of this class reports the same identity.
	/// </summary>
	public static TypeInfo StaticTypeInfo(){return gc_ls_player_race_casual_start_reqTypeInfo_;}
	public TypeInfo RuntimeTypeInfo(){return StaticTypeInfo();}

	public IObjectBase NewInstance(){return new gc_ls_player_race_casual_start_req();}

	public IObjectBase Clone(){return new gc_ls_player_race_casual_start_req(this);}

	public void Clear()
	{
		requestInfo_.Clear();
		moneyInfo_.Clear();
		// Array.Resize to zero allocates a new empty array, so arrays handed out earlier by
		// GetGameItems keep their elements.
		Array.Resize<System.Int16>(ref gameItems_, 0);
	}

	public bool Initialized()
	{
		// No field is checked. Every instance reports itself as initialized, even right after
		// Clear.
		return true;
	}

	public int Size()
	{
		int sizeInByte=0;
		sizeInByte+=Internal.Size(requestInfo_);
		sizeInByte+=Internal.Size(moneyInfo_);
		// These 4 bytes are the uint item count that Serialize writes before the items.
		sizeInByte+=4;
		// Each short takes 2 bytes, so three items add 6, giving 10 bytes for the list on top of
		// the nested sizes.
		sizeInByte+=2*gameItems_.Length;
		return sizeInByte;
	 }

	public void CopyFrom(IObjectBase from){CopyFrom((gc_ls_player_race_casual_start_req )from);}
	public void CopyFrom(gc_ls_player_race_casual_start_req from)
	{
		// Without this guard, copying onto itself would first Clear the very data it is about to
		// read.
		if(from == this) return;
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from){MergeFrom((gc_ls_player_race_casual_start_req)from);}
	public void MergeFrom(gc_ls_player_race_casual_start_req from)
	{
		// Merging into itself is skipped; otherwise the array would be appended to itself, and two
		// items would become four.
		if(from == this) return;
		SetRequestInfo(from.GetRequestInfo());
		SetMoneyInfo(from.GetMoneyInfo());
		uint old_size=(uint) gameItems_.Length;
		// The array is grown by the source's length and the source items are copied after the
		// existing ones. For example, 2 existing items and 3 incoming ones give 5, with the new
		// items at indices 2 to 4.
		Array.Resize<System.Int16>(ref gameItems_, (int)(old_size+from.gameItems_.Length));
		Array.Copy(from.gameItems_, 0, gameItems_, (int)(old_size), from.gameItems_.Length);
	}

	public bool Serialize(System.IO.Stream stream)
	{
		// Output stops at the first helper that returns false, so a failed call can leave the
		// stream partly written.
		System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
		if(!Internal.Serialize(writer,requestInfo_)) return false;
		if(!Internal.Serialize(writer,moneyInfo_)) return false;
		uint count=0;
		count=(uint) gameItems_.Length;
		if(!Internal.Serialize(writer, count)) return false;
		// The count is written first so Deserialize knows how many shorts follow.
		for (uint i=0; i<count; i++) { if(!Internal.Serialize(writer,gameItems_[i])) return false; }
		return true;
	}

	public bool Deserialize(System.IO.Stream stream)
	{
		System.IO.BinaryReader reader=new System.IO.BinaryReader(stream);
		uint count=0;
		// The nested objects are filled in place. If a later read fails, these fields keep the
		// newly read values.
		if(!Internal.Deserialize(reader, requestInfo_)) return false;
		if(!Internal.Deserialize(reader, moneyInfo_)) return false;
		if(!Internal.Deserialize(reader, out count)) return false;
		System.Collections.Generic.List<System.Int16> items = new System.Collections.Generic.List<System.Int16>();
		for (uint i=0; i<count; i++) { short item; if(!Internal.Deserialize(reader, out item)) return false; items.Add(item); }
		// The array is replaced only after every item has been read, so a failure inside the loop
		// leaves the previous items untouched.
		gameItems_ = items.ToArray();
		return true;
	}

	// repeated get/set
	public player_request_info GetRequestInfo()
	{
		// Returns the live instance; changes made through it show up in this message and in any
		// message that shares it.
		return requestInfo_;
	}
	public void SetRequestInfo(player_request_info value)
	{
		// Stores the reference as given, with no copy. MergeFrom uses this, so after a merge both
		// messages point at the same object.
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

	public short[] GetGameItems()
	{
		// Returns the internal array itself, so writes to it change this message directly.
		return gameItems_;
	}
	public short GetGameItems(int index)
	{
		// An index outside 0..Length-1 throws IndexOutOfRangeException.
		return gameItems_[index];
	}
	public void SetGameItems(int index, short value)
	{
		gameItems_[index] = value;
	}
	public void SetGameItems(short[] value)
	{
		// Takes ownership of the caller's array by reference; later edits by the caller change
		// this message.
		gameItems_ = value;
	}
	public void AddGameItems(short value)
	{
		// Each call allocates a new array one element longer and copies the old items, so adding n
		// items one by one costs n copies.
		Array.Resize<System.Int16>(ref gameItems_, gameItems_.Length+1);
		gameItems_[gameItems_.Length-1] = value;
	}

} // class gc_ls_player_race_casual_start_req


/// <summary>
/// Answer to the casual race start request. It starts with a short result code, followed by six
/// nested info objects and then the same counted item list as the request.
/// </summary>
public class gc_ls_player_race_casual_start_ans : IObjectBase
{

	// messages
	private short result_; // required

	private player_answer_info answerInfo_ = new player_answer_info(); // required
	private player_money_info moneyInfo_ = new player_money_info(); // required
	private player_car_table_info carTableInfo_ = new player_car_table_info(); // required
	private player_ghost_play_table_info ghostTableInfo_ = new player_ghost_play_table_info(); // required
	private game_car_level_stat_info carLevelStatInfo_ = new game_car_level_stat_info(); // required
	private player_race_casual_other_info otherInfo_ = new player_race_casual_other_info(); // required
	private short[] gameItems_ = new short[0]; // repeated 
	// constructors
	public gc_ls_player_race_casual_start_ans() {}
	public gc_ls_player_race_casual_start_ans(gc_ls_player_race_casual_start_ans from) {MergeFrom(from);}

	// object methods
	private static TypeInfo gc_ls_player_race_casual_start_ansTypeInfo_  = new TypeInfo (215420163u ,1,  "tellalix.protocol.gc_ls_player_race_casual_start_ans");

	public static TypeInfo StaticTypeInfo(){return gc_ls_player_race_casual_start_ansTypeInfo_;}
	public TypeInfo RuntimeTypeInfo(){return StaticTypeInfo();}

	public IObjectBase NewInstance(){return new gc_ls_player_race_casual_start_ans();}

	public IObjectBase Clone(){return new gc_ls_player_race_casual_start_ans(this);}

	public void Clear()
	{
		// The result code is reset to zero along with the nested objects.
		result_=0;
		answerInfo_.Clear();
		moneyInfo_.Clear();
		carTableInfo_.Clear();
		ghostTableInfo_.Clear();
		carLevelStatInfo_.Clear();
		otherInfo_.Clear();
		Array.Resize<System.Int16>(ref gameItems_, 0);
	}

	public bool Initialized()
	{
		return true;
	}

	public int Size()
	{
		int sizeInByte=0;
		// The result code is measured first because Serialize writes it first.
		sizeInByte+=Internal.Size(result_);

		sizeInByte+=Internal.Size(answerInfo_);
		sizeInByte+=Internal.Size(moneyInfo_);
		sizeInByte+=Internal.Size(carTableInfo_);
		sizeInByte+=Internal.Size(ghostTableInfo_);
		sizeInByte+=Internal.Size(carLevelStatInfo_);
		sizeInByte+=Internal.Size(otherInfo_);
		// This is the uint count prefix for gameItems_, written after all six nested objects.
		sizeInByte+=4;
		sizeInByte+=2*gameItems_.Length;
		return sizeInByte;
	 }

	public void CopyFrom(IObjectBase from){CopyFrom((gc_ls_player_race_casual_start_ans )from);}
	public void CopyFrom(gc_ls_player_race_casual_start_ans from)
	{
		if(from == this) return;
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from){MergeFrom((gc_ls_player_race_casual_start_ans)from);}
	public void MergeFrom(gc_ls_player_race_casual_start_ans from)
	{
		if(from == this) return;
		// The result is a short, so it is copied by value. The nested objects after it are shared
		// by reference.
		SetResult(from.GetResult());
		SetAnswerInfo(from.GetAnswerInfo());
		SetMoneyInfo(from.GetMoneyInfo());
		SetCarTableInfo(from.GetCarTableInfo());
		SetGhostTableInfo(from.GetGhostTableInfo());
		SetCarLevelStatInfo(from.GetCarLevelStatInfo());
		SetOtherInfo(from.GetOtherInfo());
		uint old_size=(uint) gameItems_.Length;
		Array.Resize<System.Int16>(ref gameItems_, (int)(old_size+from.gameItems_.Length));
		Array.Copy(from.gameItems_, 0, gameItems_, (int)(old_size), from.gameItems_.Length);
	}

	public bool Serialize(System.IO.Stream stream)
	{
		System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
		// The result must lead the stream, because Deserialize reads it before any nested object.
		if(!Internal.Serialize(writer,result_)) return false;
		if(!Internal.Serialize(writer,answerInfo_)) return false;
		if(!Internal.Serialize(writer,moneyInfo_)) return false;
		if(!Internal.Serialize(writer,carTableInfo_)) return false;
		if(!Internal.Serialize(writer,ghostTableInfo_)) return false;
		if(!Internal.Serialize(writer,carLevelStatInfo_)) return false;
		if(!Internal.Serialize(writer,otherInfo_)) return false;
		uint count=0;
		count=(uint) gameItems_.Length;
		if(!Internal.Serialize(writer, count)) return false;
		for (uint i=0; i<count; i++) { if(!Internal.Serialize(writer,gameItems_[i])) return false; }
		return true;
	}

	public bool Deserialize(System.IO.Stream stream)
	{
		System.IO.BinaryReader reader=new System.IO.BinaryReader(stream);
		uint count=0;
		// The result is read straight into the field through out, so a failure later in this
		// method leaves the new result in place.
		if(!Internal.Deserialize(reader, out result_)) return false;
		if(!Internal.Deserialize(reader, answerInfo_)) return false;
		if(!Internal.Deserialize(reader, moneyInfo_)) return false;
		if(!Internal.Deserialize(reader, carTableInfo_)) return false;
		if(!Internal.Deserialize(reader, ghostTableInfo_)) return false;
		if(!Internal.Deserialize(reader, carLevelStatInfo_)) return false;
		if(!Internal.Deserialize(reader, otherInfo_)) return false;
		if(!Internal.Deserialize(reader, out count)) return false;
		System.Collections.Generic.List<System.Int16> items = new System.Collections.Generic.List<System.Int16>();
		for (uint i=0; i<count; i++) { short item; if(!Internal.Deserialize(reader, out item)) return false; items.Add(item); }
		// As in the request, the item array is swapped in only after the whole list has been read.
		gameItems_ = items.ToArray();
		return true;
	}

	// required get/set
	public short GetResult()
	{
		return result_;
	}
	public void SetResult(short value)
	{
		// Any short value is accepted; the code places no range check on the result.
		result_ = value;
	}

	// repeated get/set
	public player_answer_info GetAnswerInfo()
	{
		return answerInfo_;
	}
	public void SetAnswerInfo(player_answer_info value)
	{
		answerInfo_ = value;
	}

	public player_money_info GetMoneyInfo()
	{
		return moneyInfo_;
	}
	public void SetMoneyInfo(player_money_info value)
	{
		moneyInfo_ = value;
	}

	public player_car_table_info GetCarTableInfo()
	{
		return carTableInfo_;
	}
	public void SetCarTableInfo(player_car_table_info value)
	{
		carTableInfo_ = value;
	}

	public player_ghost_play_table_info GetGhostTableInfo()
	{
		return ghostTableInfo_;
	}
	public void SetGhostTableInfo(player_ghost_play_table_info value)
	{
		ghostTableInfo_ = value;
	}

	public game_car_level_stat_info GetCarLevelStatInfo()
	{
		return carLevelStatInfo_;
	}
	public void SetCarLevelStatInfo(game_car_level_stat_info value)
	{
		carLevelStatInfo_ = value;
	}

	public player_race_casual_other_info GetOtherInfo()
	{
		return otherInfo_;
	}
	public void SetOtherInfo(player_race_casual_other_info value)
	{
		otherInfo_ = value;
	}

	public short[] GetGameItems()
	{
		return gameItems_;
	}
	public short GetGameItems(int index)
	{
		return gameItems_[index];
	}
	public void SetGameItems(int index, short value)
	{
		gameItems_[index] = value;
	}
	public void SetGameItems(short[] value)
	{
		gameItems_ = value;
	}
	public void AddGameItems(short value)
	{
		// Grows the array by one and writes into the last slot. The same copy cost applies as in
		// the request's AddGameItems.
		Array.Resize<System.Int16>(ref gameItems_, gameItems_.Length+1);
		gameItems_[gameItems_.Length-1] = value;
	}

} // class gc_ls_player_race_casual_start_ans


/// <summary>
/// Finish request for a casual race. It has a fixed layout of three nested objects and no repeated
/// field, so the encoding carries no count prefix.
/// </summary>
public class gc_ls_player_race_casual_finish_req : IObjectBase
{

	// messages
	private player_request_info requestInfo_ = new player_request_info(); // required
	private player_money_info moneyInfo_ = new player_money_info(); // required
	private player_ghost_play_table_info ghostTableInfo_ = new player_ghost_play_table_info(); // required
	// constructors
	public gc_ls_player_race_casual_finish_req() {}
	public gc_ls_player_race_casual_finish_req(gc_ls_player_race_casual_finish_req from) {MergeFrom(from);}

	// object methods
	private static TypeInfo gc_ls_player_race_casual_finish_reqTypeInfo_  = new TypeInfo (74234321u ,1,  "tellalix.protocol.gc_ls_player_race_casual_finish_req");

	public static TypeInfo StaticTypeInfo(){return gc_ls_player_race_casual_finish_reqTypeInfo_;}
	public TypeInfo RuntimeTypeInfo(){return StaticTypeInfo();}

	public IObjectBase NewInstance(){return new gc_ls_player_race_casual_finish_req();}

	public IObjectBase Clone(){return new gc_ls_player_race_casual_finish_req(this);}

	public void Clear()
	{
		requestInfo_.Clear();
		moneyInfo_.Clear();
		ghostTableInfo_.Clear();
	}

	public bool Initialized()
	{
		return true;
	}

	public int Size()
	{
		int sizeInByte=0;
		sizeInByte+=Internal.Size(requestInfo_);
		sizeInByte+=Internal.Size(moneyInfo_);
		sizeInByte+=Internal.Size(ghostTableInfo_);
		// With no list field, the size is only the sum of the three nested sizes.
		return sizeInByte;
	 }

	public void CopyFrom(IObjectBase from){CopyFrom((gc_ls_player_race_casual_finish_req )from);}
	public void CopyFrom(gc_ls_player_race_casual_finish_req from)
	{
		if(from == this) return;
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from){MergeFrom((gc_ls_player_race_casual_finish_req)from);}
	public void MergeFrom(gc_ls_player_race_casual_finish_req from)
	{
		if(from == this) return;
		SetRequestInfo(from.GetRequestInfo());
		SetMoneyInfo(from.GetMoneyInfo());
		// Each of the three fields is replaced by the source's instance, so a merge leaves both
		// messages sharing all of their nested objects.
		SetGhostTableInfo(from.GetGhostTableInfo());
	}

	public bool Serialize(System.IO.Stream stream)
	{
		System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
		if(!Internal.Serialize(writer,requestInfo_)) return false;
		if(!Internal.Serialize(writer,moneyInfo_)) return false;
		if(!Internal.Serialize(writer,ghostTableInfo_)) return false;
		// Returns true only when all three nested writes succeed.
		return true;
	}

	public bool Deserialize(System.IO.Stream stream)
	{
		System.IO.BinaryReader reader=new System.IO.BinaryReader(stream);
		// The reads follow the write order of request, money and ghost table. Changing one method
		// without the other would misalign the stream.
		if(!Internal.Deserialize(reader, requestInfo_)) return false;
		if(!Internal.Deserialize(reader, moneyInfo_)) return false;
		if(!Internal.Deserialize(reader, ghostTableInfo_)) return false;
		return true;
	}

	// repeated get/set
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

	public player_ghost_play_table_info GetGhostTableInfo()
	{
		return ghostTableInfo_;
	}
	public void SetGhostTableInfo(player_ghost_play_table_info value)
	{
		ghostTableInfo_ = value;
	}

} // class gc_ls_player_race_casual_finish_req


/// <summary>
/// Answer to the casual race finish request. It has a short result code and six nested info objects
/// in a fixed order, with no repeated field.
/// </summary>
public class gc_ls_player_race_casual_finish_ans : IObjectBase
{

	// messages
	private short result_; // required

	private player_answer_info answerInfo_ = new player_answer_info(); // required
	private player_level_info levelInfo_ = new player_level_info(); // required
	private player_money_info moneyInfo_ = new player_money_info(); // required
	private player_car_table_info carTableInfo_ = new player_car_table_info(); // required
	private player_daily_quest_table_info dailyQuestTableInfo_ = new player_daily_quest_table_info(); // required
	private game_limited_item_info limitedItemInfo_ = new game_limited_item_info(); // required
	// constructors
	public gc_ls_player_race_casual_finish_ans() {}
	public gc_ls_player_race_casual_finish_ans(gc_ls_player_race_casual_finish_ans from) {MergeFrom(from);}

	// object methods
	private static TypeInfo gc_ls_player_race_casual_finish_ansTypeInfo_  = new TypeInfo (74221379u ,1,  "tellalix.protocol.gc_ls_player_race_casual_finish_ans");

	public static TypeInfo StaticTypeInfo(){return gc_ls_player_race_casual_finish_ansTypeInfo_;}
	public TypeInfo RuntimeTypeInfo(){return StaticTypeInfo();}

	public IObjectBase NewInstance(){return new gc_ls_player_race_casual_finish_ans();}

	public IObjectBase Clone(){return new gc_ls_player_race_casual_finish_ans(this);}

	public void Clear()
	{
		result_=0;
		answerInfo_.Clear();
		levelInfo_.Clear();
		moneyInfo_.Clear();
		carTableInfo_.Clear();
		dailyQuestTableInfo_.Clear();
		// Clear resets each nested object in place. Because merges share instances, this also
		// clears those objects for any message that shares them.
		limitedItemInfo_.Clear();
	}

	public bool Initialized()
	{
		return true;
	}

	public int Size()
	{
		int sizeInByte=0;
		// A 2-byte short is expected here, matching the first value written by Serialize.
		sizeInByte+=Internal.Size(result_);

		sizeInByte+=Internal.Size(answerInfo_);
		sizeInByte+=Internal.Size(levelInfo_);
		sizeInByte+=Internal.Size(moneyInfo_);
		sizeInByte+=Internal.Size(carTableInfo_);
		sizeInByte+=Internal.Size(dailyQuestTableInfo_);
		sizeInByte+=Internal.Size(limitedItemInfo_);
		return sizeInByte;
	 }

	public void CopyFrom(IObjectBase from){CopyFrom((gc_ls_player_race_casual_finish_ans )from);}
	public void CopyFrom(gc_ls_player_race_casual_finish_ans from)
	{
		if(from == this) return;
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from){MergeFrom((gc_ls_player_race_casual_finish_ans)from);}
	public void MergeFrom(gc_ls_player_race_casual_finish_ans from)
	{
		if(from == this) return;
		// Every field is overwritten from the source, so for this type MergeFrom and CopyFrom
		// leave the same field values.
		SetResult(from.GetResult());
		SetAnswerInfo(from.GetAnswerInfo());
		SetLevelInfo(from.GetLevelInfo());
		SetMoneyInfo(from.GetMoneyInfo());
		SetCarTableInfo(from.GetCarTableInfo());
		SetDailyQuestTableInfo(from.GetDailyQuestTableInfo());
		SetLimitedItemInfo(from.GetLimitedItemInfo());
	}

	public bool Serialize(System.IO.Stream stream)
	{
		System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
		if(!Internal.Serialize(writer,result_)) return false;
		if(!Internal.Serialize(writer,answerInfo_)) return false;
		if(!Internal.Serialize(writer,levelInfo_)) return false;
		if(!Internal.Serialize(writer,moneyInfo_)) return false;
		if(!Internal.Serialize(writer,carTableInfo_)) return false;
		if(!Internal.Serialize(writer,dailyQuestTableInfo_)) return false;
		if(!Internal.Serialize(writer,limitedItemInfo_)) return false;
		return true;
	}

	public bool Deserialize(System.IO.Stream stream)
	{
		System.IO.BinaryReader reader=new System.IO.BinaryReader(stream);
		// The result is read first, then level, money, car, daily quest and limited item info,
		// mirroring Serialize.
		if(!Internal.Deserialize(reader, out result_)) return false;
		if(!Internal.Deserialize(reader, answerInfo_)) return false;
		if(!Internal.Deserialize(reader, levelInfo_)) return false;
		if(!Internal.Deserialize(reader, moneyInfo_)) return false;
		if(!Internal.Deserialize(reader, carTableInfo_)) return false;
		if(!Internal.Deserialize(reader, dailyQuestTableInfo_)) return false;
		if(!Internal.Deserialize(reader, limitedItemInfo_)) return false;
		return true;
	}

	// required get/set
	public short GetResult()
	{
		return result_;
	}
	public void SetResult(short value)
	{
		result_ = value;
	}

	// repeated get/set
	public player_answer_info GetAnswerInfo()
	{
		return answerInfo_;
	}
	public void SetAnswerInfo(player_answer_info value)
	{
		answerInfo_ = value;
	}

	public player_level_info GetLevelInfo()
	{
		return levelInfo_;
	}
	public void SetLevelInfo(player_level_info value)
	{
		levelInfo_ = value;
	}

	public player_money_info GetMoneyInfo()
	{
		return moneyInfo_;
	}
	public void SetMoneyInfo(player_money_info value)
	{
		moneyInfo_ = value;
	}

	public player_car_table_info GetCarTableInfo()
	{
		return carTableInfo_;
	}
	public void SetCarTableInfo(player_car_table_info value)
	{
		carTableInfo_ = value;
	}

	public player_daily_quest_table_info GetDailyQuestTableInfo()
	{
		return dailyQuestTableInfo_;
	}
	public void SetDailyQuestTableInfo(player_daily_quest_table_info value)
	{
		dailyQuestTableInfo_ = value;
	}

	public game_limited_item_info GetLimitedItemInfo()
	{
		return limitedItemInfo_;
	}
	public void SetLimitedItemInfo(game_limited_item_info value)
	{
		limitedItemInfo_ = value;
	}

} // class gc_ls_player_race_casual_finish_ans


/// <summary>
/// Shop purchase request. It carries a request info, a money info and a map from short keys to
/// UTF-8 strings, encoded as a uint count followed by key/value pairs.
/// </summary>
public class gc_ls_player_shop_product_buy_req : IObjectBase
{

	// messages
	private player_request_info requestInfo_ = new player_request_info(); // required
	private player_money_info moneyInfo_ = new player_money_info(); // required
	/// <summary>
	/// A Dictionary keeps at most one value per key, so duplicate keys are collapsed on both merge
	/// and deserialize.
	/// </summary>
	private System.Collections.Generic.Dictionary<short, string> textTable_ = new System.Collections.Generic.Dictionary<short, string>(); // repeated key/value 
	// constructors
	public gc_ls_player_shop_product_buy_req() {}
	public gc_ls_player_shop_product_buy_req(gc_ls_player_shop_product_buy_req from) {MergeFrom(from);}

	// object methods
	private static TypeInfo gc_ls_player_shop_product_buy_reqTypeInfo_  = new TypeInfo (24710529u ,1,  "tellalix.protocol.gc_ls_player_shop_product_buy_req");

	public static TypeInfo StaticTypeInfo(){return gc_ls_player_shop_product_buy_reqTypeInfo_;}
	public TypeInfo RuntimeTypeInfo(){return StaticTypeInfo();}

	public IObjectBase NewInstance(){return new gc_ls_player_shop_product_buy_req();}

	public IObjectBase Clone(){return new gc_ls_player_shop_product_buy_req(this);}

	public void Clear()
	{
		requestInfo_.Clear();
		moneyInfo_.Clear();
		textTable_.Clear();
	}

	public bool Initialized()
	{
		return true;
	}

	public int Size()
	{
		int sizeInByte=0;
		sizeInByte+=Internal.Size(requestInfo_);
		sizeInByte+=Internal.Size(moneyInfo_);
		sizeInByte+=4;
		// Adds 2 bytes per short key. Together with the 4-byte count above, two entries add 8
		// bytes before their strings.
		sizeInByte+=2*textTable_.Count;
		foreach(System.Collections.Generic.KeyValuePair<short, string> entry in textTable_)
		sizeInByte+=Internal.SizeUTF8String(entry.Value);
		return sizeInByte;
	 }

	public void CopyFrom(IObjectBase from){CopyFrom((gc_ls_player_shop_product_buy_req )from);}
	public void CopyFrom(gc_ls_player_shop_product_buy_req from)
	{
		if(from == this) return;
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from){MergeFrom((gc_ls_player_shop_product_buy_req)from);}
	public void MergeFrom(gc_ls_player_shop_product_buy_req from)
	{
		if(from == this) return;
		SetRequestInfo(from.GetRequestInfo());
		SetMoneyInfo(from.GetMoneyInfo());
		// Entries from the source are added, or overwrite the matching keys here. Keys that exist
		// only in this message stay in place.
		foreach(System.Collections.Generic.KeyValuePair<short, string> entry in from.GetTextTable())
		SetTextTable(entry.Key, entry.Value);
	}

	public bool Serialize(System.IO.Stream stream)
	{
		System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
		if(!Internal.Serialize(writer,requestInfo_)) return false;
		if(!Internal.Serialize(writer,moneyInfo_)) return false;
		uint count=0;
		count=(uint) textTable_.Count;
		if(!Internal.Serialize(writer, count)) return false;
		// Pairs are written in the dictionary's enumeration order, key first and then string. The
		// receiver does not depend on the order because it rebuilds a map.
		foreach(System.Collections.Generic.KeyValuePair<short, string> entry in textTable_)
		{
		if(!Internal.Serialize(writer, entry.Key)) return false;
		if(!Internal.SerializeUTF8String(writer, entry.Value)) return false;
		}
		return true;
	}

	public bool Deserialize(System.IO.Stream stream)
	{
		System.IO.BinaryReader reader=new System.IO.BinaryReader(stream);
		uint count=0;
		if(!Internal.Deserialize(reader, requestInfo_)) return false;
		if(!Internal.Deserialize(reader, moneyInfo_)) return false;
		// The table is not cleared before reading: entries already present are kept, and keys read
		// from the stream add to them or replace them.
		if(!Internal.Deserialize(reader, out count)) return false;
		for (uint i=0; i<count; i++)
		{
			short key;
			string value;
		if(!Internal.Deserialize(reader, out key)) return false;
		if(!Internal.DeserializeUTF8String(reader, out value)) return false;
		// Goes through the indexer setter, so a key repeated in the stream keeps its last value,
		// and the table can end up with fewer entries than the count read.
		SetTextTable(key,value);
		}
		return true;
	}

	// repeated get/set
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

	public System.Collections.Generic.Dictionary<short, string> GetTextTable()
	{
		// Returns the live dictionary; MergeFrom enumerates it from the source message.
		return textTable_;
	}
	public bool GetTextTable(short key , out string value)
	{
		// Reports whether the key exists and, through out, gives its value when it does.
		return textTable_.TryGetValue(key, out value);
	}
	public string GetTextTable(short key)
	{
		// TryGetValue overwrites this with null when the key is missing, so a missing key gives
		// null, not this starting value.
		string value=string.Empty;
		textTable_.TryGetValue(key, out value);
		return value;
	}
	public void SetTextTable(short key, string value)
	{
		// The indexer adds a new key or replaces the value of an existing one, and never throws on
		// a duplicate.
		textTable_[key]=value;
	}

} // class gc_ls_player_shop_product_buy_req


} // namespace
