/*
 * Defines six binary wire messages in three request/answer pairs, each implementing the
 * IObjectBase contract of the SpringCat Wave library. Each request carries a request-info block
 * and a money-info block, and the race-finish request adds a ghost play table. Each answer starts
 * with a short result code and an answer-info block, then its own payload. Every class writes its
 * fields with Internal.Serialize in declaration order and reads them back with
 * Internal.Deserialize in that same order, and Size adds up Internal.Size over the same fields, so
 * those three field lists must change together.
 */
using System.IO;
using System.Reflection;
using TypeInfo = SpringCat.NET.Wave.TypeInfo;
using SpringCat.NET.Wave;
namespace tellalix.protocol {
	/**
	* [ 経験値クラス選手権 履歴選択 ] 【リクエスト】 [ LoginSvr 宛 ]
	*/
	public class gc_ls_player_expert_cup_history_rank_req : SpringCat.NET.Wave.IObjectBase {
		/// <summary>
		/// The field initializers give a default-constructed message real nested blocks, so Clear,
		/// Size, Serialize and Deserialize have objects to work on. The copy constructor runs these
		/// initializers first and then MergeFrom replaces their values.
		/// </summary>
		private player_request_info requestInfo_ = new player_request_info();
		private player_money_info moneyInfo_ = new player_money_info();
		public gc_ls_player_expert_cup_history_rank_req() {}
		/// <summary>
		/// Clone uses this constructor. It is the same as building an empty message and calling
		/// MergeFrom, so it copies exactly what MergeFrom copies.
		/// </summary>
		public gc_ls_player_expert_cup_history_rank_req(gc_ls_player_expert_cup_history_rank_req from) {
			MergeFrom(from);
		}

		//ObjectBase
		private static readonly TypeInfo gc_ls_player_expert_cup_history_rank_reqTypeInfo_ = new TypeInfo( 21993105, 1, "tellalix.protocol.gc_ls_player_expert_cup_history_rank_req");
		/// <summary>
		/// The static TypeInfo is built once for the class, so StaticTypeInfo and RuntimeTypeInfo
		/// return the same object for every instance.
		/// </summary>
		public static TypeInfo StaticTypeInfo() {
			return gc_ls_player_expert_cup_history_rank_reqTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo() {
			return StaticTypeInfo();
		}
		/// <summary>
		/// Returns a new empty message of this type. Unlike Clone, it carries no field values over.
		/// </summary>
		public IObjectBase NewInstance() {
			return new gc_ls_player_expert_cup_history_rank_req();
		}
		public IObjectBase Clone() {
			return new gc_ls_player_expert_cup_history_rank_req(this);
		}

		/// <summary>
		/// Clears each nested block in place rather than replacing it, so any reference obtained
		/// earlier from a getter sees the cleared state.
		/// </summary>
		public void Clear() {
			requestInfo_.Clear();
			moneyInfo_.Clear();
		}

		/// <summary>
		/// Always returns true: this class has no required-field check, so an all-default message
		/// counts as ready to send.
		/// </summary>
		public bool Initialized() {
			return true;
		}

		/// <summary>
		/// The total is the sum of Internal.Size over the fields that Serialize writes. A field
		/// added to Serialize but not here would make this count disagree with the bytes written.
		/// </summary>
		public int Size() {
			int Size = 0;

			Size += Internal.Size( requestInfo_ );
			Size += Internal.Size( moneyInfo_ );

			return Size;
		}
		/// <summary>
		/// The cast throws InvalidCastException for any other message type, before this object is
		/// changed.
		/// </summary>
		public void CopyFrom(IObjectBase from) {
			CopyFrom((gc_ls_player_expert_cup_history_rank_req)from);
		}
		public void CopyFrom(gc_ls_player_expert_cup_history_rank_req from) {
			// Without this check, Clear would empty the very object that MergeFrom is about to
			// read from, and the copy would come out blank.
			if (from == this) return;
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from) {
			MergeFrom((gc_ls_player_expert_cup_history_rank_req)from);
		}
		/// <summary>
		/// Replaces each field with the source's value through the setter. The setter stores that
		/// value as it is, without a separate copy step.
		/// </summary>
		public  void MergeFrom(gc_ls_player_expert_cup_history_rank_req from) {
			if (from == this) return;
			SetRequestInfo(from.GetRequestInfo());
			SetMoneyInfo(from.GetMoneyInfo());
		}

		/// <summary>
		/// The BinaryWriter wraps the caller's stream and is not disposed here, so the stream stays
		/// open for the next message. If a field fails, writing stops there, and the bytes already
		/// written for earlier fields stay in the stream.
		/// </summary>
		public bool Serialize(Stream stream) {
			BinaryWriter writer = new BinaryWriter(stream);

			if (!Internal.Serialize(writer, requestInfo_ )) {
				return false;
			}
			if (!Internal.Serialize(writer, moneyInfo_ )) {
				return false;
			}
		
			return true;
		}
		/// <summary>
		/// Nested blocks are filled in place in the same order Serialize wrote them. On a false
		/// return, the fields read before the failure already hold new data, so the message may be
		/// only partly updated.
		/// </summary>
		public bool Deserialize(Stream stream) {
			BinaryReader reader = new BinaryReader(stream);

			if (!Internal.Deserialize(reader, requestInfo_ )) {
				return false;
			}
			if (!Internal.Deserialize(reader, moneyInfo_ )) {
				return false;
			}
			return true;
		}

		public player_request_info GetRequestInfo() {
			return requestInfo_;
		}
		/// <summary>
		/// Stores the given object as it is. Later calls to Clear, Size and Serialize act on that
		/// object.
		/// </summary>
		public void SetRequestInfo(player_request_info value) {
			requestInfo_ = value;
		}
		public player_money_info GetMoneyInfo() {
			return moneyInfo_;
		}
		public void SetMoneyInfo(player_money_info value) {
			moneyInfo_ = value;
		}
	}

	/**
	* [ 経験値クラス選手権 履歴選択 ] 【アンサー】 [ LoginSvr 発信 ]
	*/
	public class gc_ls_player_expert_cup_history_rank_ans : SpringCat.NET.Wave.IObjectBase {
		/// <summary>
		/// Starts at 0 and goes back to 0 in Clear. It is the first value written and read for this
		/// answer.
		/// </summary>
		private short result_;
		private player_answer_info answerInfo_ = new player_answer_info();
		private player_expert_cup_history_rank_table_info historyTable_ = new player_expert_cup_history_rank_table_info();
		public gc_ls_player_expert_cup_history_rank_ans() {}
		public gc_ls_player_expert_cup_history_rank_ans(gc_ls_player_expert_cup_history_rank_ans from) {
			MergeFrom(from);
		}

		//ObjectBase
		private static readonly TypeInfo gc_ls_player_expert_cup_history_rank_ansTypeInfo_ = new TypeInfo( 21998083, 1, "tellalix.protocol.gc_ls_player_expert_cup_history_rank_ans");
		public static TypeInfo StaticTypeInfo() {
			return gc_ls_player_expert_cup_history_rank_ansTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo() {
			return StaticTypeInfo();
		}
		public IObjectBase NewInstance() {
			return new gc_ls_player_expert_cup_history_rank_ans();
		}
		public IObjectBase Clone() {
			return new gc_ls_player_expert_cup_history_rank_ans(this);
		}

		public void Clear() {
			result_ = 0;
			answerInfo_.Clear();
			historyTable_.Clear();
		}

		public bool Initialized() {
			return true;
		}

		public int Size() {
			int Size = 0;

			// The result code is counted first, matching the order in which Serialize writes it.
			Size += Internal.Size( result_ );
			Size += Internal.Size( answerInfo_ );
			Size += Internal.Size( historyTable_ );

			return Size;
		}
		public void CopyFrom(IObjectBase from) {
			CopyFrom((gc_ls_player_expert_cup_history_rank_ans)from);
		}
		public void CopyFrom(gc_ls_player_expert_cup_history_rank_ans from) {
			if (from == this) return;
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from) {
			MergeFrom((gc_ls_player_expert_cup_history_rank_ans)from);
		}
		public  void MergeFrom(gc_ls_player_expert_cup_history_rank_ans from) {
			if (from == this) return;
			// The result code is copied by value. The two blocks go through their setters the same
			// way as in the request classes.
			SetResult(from.GetResult());
			SetAnswerInfo(from.GetAnswerInfo());
			SetHistoryTable(from.GetHistoryTable());
		}

		public bool Serialize(Stream stream) {
			BinaryWriter writer = new BinaryWriter(stream);

			// The peer reads the result first, so a reader can check this code before parsing the
			// blocks that follow.
			if (!Internal.Serialize(writer, result_ )) {
				return false;
			}
			if (!Internal.Serialize(writer, answerInfo_ )) {
				return false;
			}
			if (!Internal.Serialize(writer, historyTable_ )) {
				return false;
			}
		
			return true;
		}
		public bool Deserialize(Stream stream) {
			BinaryReader reader = new BinaryReader(stream);

			// Because result_ is passed as an out argument, C# requires the call to assign it
			// before returning normally. So result_ is overwritten even when this call returns
			// false.
			if (!Internal.Deserialize(reader, out result_ )) {
				return false;
			}
			if (!Internal.Deserialize(reader, answerInfo_ )) {
				return false;
			}
			if (!Internal.Deserialize(reader, historyTable_ )) {
				return false;
			}
			return true;
		}

		public short GetResult() {
			return result_;
		}
		public void SetResult(short value) {
			result_ = value;
		}
		public player_answer_info GetAnswerInfo() {
			return answerInfo_;
		}
		public void SetAnswerInfo(player_answer_info value) {
			answerInfo_ = value;
		}
		/// <summary>
		/// Returns the stored table object itself, so changes made through it show up in this
		/// message's later Size and Serialize results.
		/// </summary>
		public player_expert_cup_history_rank_table_info GetHistoryTable() {
			return historyTable_;
		}
		public void SetHistoryTable(player_expert_cup_history_rank_table_info value) {
			historyTable_ = value;
		}
	}

	/**
	* [ 経験値クラス選手権 再チャレンジ ] 【リクエスト】 [ LoginSvr 宛 ]
	*/
	public class gc_ls_player_expert_cup_retry_req : SpringCat.NET.Wave.IObjectBase {
		/// <summary>
		/// Has the same two blocks and wire layout as the history request above; only the TypeInfo
		/// that identifies the message differs.
		/// </summary>
		private player_request_info requestInfo_ = new player_request_info();
		private player_money_info moneyInfo_ = new player_money_info();
		public gc_ls_player_expert_cup_retry_req() {}
		public gc_ls_player_expert_cup_retry_req(gc_ls_player_expert_cup_retry_req from) {
			MergeFrom(from);
		}

		//ObjectBase
		private static readonly TypeInfo gc_ls_player_expert_cup_retry_reqTypeInfo_ = new TypeInfo( 207630721, 1, "tellalix.protocol.gc_ls_player_expert_cup_retry_req");
		public static TypeInfo StaticTypeInfo() {
			return gc_ls_player_expert_cup_retry_reqTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo() {
			return StaticTypeInfo();
		}
		public IObjectBase NewInstance() {
			return new gc_ls_player_expert_cup_retry_req();
		}
		public IObjectBase Clone() {
			return new gc_ls_player_expert_cup_retry_req(this);
		}

		/// <summary>
		/// Both nested blocks are cleared in place, so references handed out earlier by the getters
		/// stay valid and read as cleared.
		/// </summary>
		public void Clear() {
			requestInfo_.Clear();
			moneyInfo_.Clear();
		}

		public bool Initialized() {
			return true;
		}

		public int Size() {
			int Size = 0;

			Size += Internal.Size( requestInfo_ );
			Size += Internal.Size( moneyInfo_ );

			return Size;
		}
		public void CopyFrom(IObjectBase from) {
			CopyFrom((gc_ls_player_expert_cup_retry_req)from);
		}
		public void CopyFrom(gc_ls_player_expert_cup_retry_req from) {
			if (from == this) return;
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from) {
			MergeFrom((gc_ls_player_expert_cup_retry_req)from);
		}
		/// <summary>
		/// Both fields are replaced through their setters, so after a merge this message holds the
		/// source's values for requestInfo_ and moneyInfo_.
		/// </summary>
		public  void MergeFrom(gc_ls_player_expert_cup_retry_req from) {
			if (from == this) return;
			SetRequestInfo(from.GetRequestInfo());
			SetMoneyInfo(from.GetMoneyInfo());
		}

		public bool Serialize(Stream stream) {
			BinaryWriter writer = new BinaryWriter(stream);

			// requestInfo_ must come before moneyInfo_ on the wire. Deserialize reads them in that
			// order, and swapping one side would misread the other.
			if (!Internal.Serialize(writer, requestInfo_ )) {
				return false;
			}
			if (!Internal.Serialize(writer, moneyInfo_ )) {
				return false;
			}
		
			return true;
		}
		public bool Deserialize(Stream stream) {
			BinaryReader reader = new BinaryReader(stream);

			// If requestInfo_ fails to read, the method returns before touching moneyInfo_, which
			// keeps its earlier contents.
			if (!Internal.Deserialize(reader, requestInfo_ )) {
				return false;
			}
			if (!Internal.Deserialize(reader, moneyInfo_ )) {
				return false;
			}
			return true;
		}

		public player_request_info GetRequestInfo() {
			return requestInfo_;
		}
		public void SetRequestInfo(player_request_info value) {
			requestInfo_ = value;
		}
		public player_money_info GetMoneyInfo() {
			return moneyInfo_;
		}
		public void SetMoneyInfo(player_money_info value) {
			moneyInfo_ = value;
		}
	}

	/**
	* [ 経験値クラス選手権 再チャレンジ ] 【アンサー】 [ LoginSvr 発信 ]
	*/
	public class gc_ls_player_expert_cup_retry_ans : SpringCat.NET.Wave.IObjectBase {
		/// <summary>
		/// Follows the answer pattern: a short result code, then the answer block, then a payload.
		/// Here the payload is a money block, not a table.
		/// </summary>
		private short result_;
		private player_answer_info answerInfo_ = new player_answer_info();
		/// <summary>
		/// Holds a money-info block so the answer can carry money data back to the requester.
		/// </summary>
		private player_money_info moneyInfo_ = new player_money_info();
		public gc_ls_player_expert_cup_retry_ans() {}
		public gc_ls_player_expert_cup_retry_ans(gc_ls_player_expert_cup_retry_ans from) {
			MergeFrom(from);
		}

		//ObjectBase
		private static readonly TypeInfo gc_ls_player_expert_cup_retry_ansTypeInfo_ = new TypeInfo( 207621907, 1, "tellalix.protocol.gc_ls_player_expert_cup_retry_ans");
		public static TypeInfo StaticTypeInfo() {
			return gc_ls_player_expert_cup_retry_ansTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo() {
			return StaticTypeInfo();
		}
		public IObjectBase NewInstance() {
			return new gc_ls_player_expert_cup_retry_ans();
		}
		public IObjectBase Clone() {
			return new gc_ls_player_expert_cup_retry_ans(this);
		}

		public void Clear() {
			result_ = 0;
			answerInfo_.Clear();
			moneyInfo_.Clear();
		}

		public bool Initialized() {
			return true;
		}

		public int Size() {
			int Size = 0;

			Size += Internal.Size( result_ );
			Size += Internal.Size( answerInfo_ );
			Size += Internal.Size( moneyInfo_ );

			return Size;
		}
		public void CopyFrom(IObjectBase from) {
			CopyFrom((gc_ls_player_expert_cup_retry_ans)from);
		}
		public void CopyFrom(gc_ls_player_expert_cup_retry_ans from) {
			if (from == this) return;
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from) {
			MergeFrom((gc_ls_player_expert_cup_retry_ans)from);
		}
		public  void MergeFrom(gc_ls_player_expert_cup_retry_ans from) {
			if (from == this) return;
			// The result code is copied by value, and the two blocks are stored through their
			// setters as they are.
			SetResult(from.GetResult());
			SetAnswerInfo(from.GetAnswerInfo());
			SetMoneyInfo(from.GetMoneyInfo());
		}

		public bool Serialize(Stream stream) {
			BinaryWriter writer = new BinaryWriter(stream);

			if (!Internal.Serialize(writer, result_ )) {
				return false;
			}
			if (!Internal.Serialize(writer, answerInfo_ )) {
				return false;
			}
			if (!Internal.Serialize(writer, moneyInfo_ )) {
				return false;
			}
		
			return true;
		}
		public bool Deserialize(Stream stream) {
			BinaryReader reader = new BinaryReader(stream);

			// As in the other answers, result_ is assigned by the out call before anything else is
			// read. A failure later in the stream leaves the new result in place.
			if (!Internal.Deserialize(reader, out result_ )) {
				return false;
			}
			if (!Internal.Deserialize(reader, answerInfo_ )) {
				return false;
			}
			if (!Internal.Deserialize(reader, moneyInfo_ )) {
				return false;
			}
			return true;
		}

		public short GetResult() {
			return result_;
		}
		public void SetResult(short value) {
			result_ = value;
		}
		public player_answer_info GetAnswerInfo() {
			return answerInfo_;
		}
		public void SetAnswerInfo(player_answer_info value) {
			answerInfo_ = value;
		}
		public player_money_info GetMoneyInfo() {
			return moneyInfo_;
		}
		public void SetMoneyInfo(player_money_info value) {
			moneyInfo_ = value;
		}
	}

	/**
	* [ カップレース終了V3 ] 【リクエスト】 [ LoginSvr 宛 ]
	*/
	public class gc_ls_player_cup_race_finish_v3_req : SpringCat.NET.Wave.IObjectBase {
		private player_request_info requestInfo_ = new player_request_info();
		private player_money_info moneyInfo_ = new player_money_info();
		/// <summary>
		/// The ghost play table is the third and last field. It is cleared, sized, copied, written
		/// and read after the request and money blocks.
		/// </summary>
		private player_ghost_play_table_info ghostTableInfo_ = new player_ghost_play_table_info();
		public gc_ls_player_cup_race_finish_v3_req() {}
		public gc_ls_player_cup_race_finish_v3_req(gc_ls_player_cup_race_finish_v3_req from) {
			MergeFrom(from);
		}

		//ObjectBase
		private static readonly TypeInfo gc_ls_player_cup_race_finish_v3_reqTypeInfo_ = new TypeInfo( 91505681, 1, "tellalix.protocol.gc_ls_player_cup_race_finish_v3_req");
		public static TypeInfo StaticTypeInfo() {
			return gc_ls_player_cup_race_finish_v3_reqTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo() {
			return StaticTypeInfo();
		}
		public IObjectBase NewInstance() {
			return new gc_ls_player_cup_race_finish_v3_req();
		}
		public IObjectBase Clone() {
			return new gc_ls_player_cup_race_finish_v3_req(this);
		}

		public void Clear() {
			requestInfo_.Clear();
			moneyInfo_.Clear();
			ghostTableInfo_.Clear();
		}

		public bool Initialized() {
			return true;
		}

		public int Size() {
			int Size = 0;

			Size += Internal.Size( requestInfo_ );
			Size += Internal.Size( moneyInfo_ );
			// The ghost table size is added last, matching its position in Serialize.
			Size += Internal.Size( ghostTableInfo_ );

			return Size;
		}
		public void CopyFrom(IObjectBase from) {
			CopyFrom((gc_ls_player_cup_race_finish_v3_req)from);
		}
		public void CopyFrom(gc_ls_player_cup_race_finish_v3_req from) {
			if (from == this) return;
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from) {
			MergeFrom((gc_ls_player_cup_race_finish_v3_req)from);
		}
		public  void MergeFrom(gc_ls_player_cup_race_finish_v3_req from) {
			if (from == this) return;
			SetRequestInfo(from.GetRequestInfo());
			SetMoneyInfo(from.GetMoneyInfo());
			SetGhostTableInfo(from.GetGhostTableInfo());
		}

		public bool Serialize(Stream stream) {
			BinaryWriter writer = new BinaryWriter(stream);

			if (!Internal.Serialize(writer, requestInfo_ )) {
				return false;
			}
			if (!Internal.Serialize(writer, moneyInfo_ )) {
				return false;
			}
			// A failure writing the ghost table returns false after the request and money blocks
			// have already been written to the stream.
			if (!Internal.Serialize(writer, ghostTableInfo_ )) {
				return false;
			}
		
			return true;
		}
		public bool Deserialize(Stream stream) {
			BinaryReader reader = new BinaryReader(stream);

			if (!Internal.Deserialize(reader, requestInfo_ )) {
				return false;
			}
			if (!Internal.Deserialize(reader, moneyInfo_ )) {
				return false;
			}
			// The ghost table is read last. A short or bad stream here still leaves requestInfo_
			// and moneyInfo_ holding the data just read.
			if (!Internal.Deserialize(reader, ghostTableInfo_ )) {
				return false;
			}
			return true;
		}

		public player_request_info GetRequestInfo() {
			return requestInfo_;
		}
		public void SetRequestInfo(player_request_info value) {
			requestInfo_ = value;
		}
		public player_money_info GetMoneyInfo() {
			return moneyInfo_;
		}
		public void SetMoneyInfo(player_money_info value) {
			moneyInfo_ = value;
		}
		public player_ghost_play_table_info GetGhostTableInfo() {
			return ghostTableInfo_;
		}
		public void SetGhostTableInfo(player_ghost_play_table_info value) {
			ghostTableInfo_ = value;
		}
	}

	/**
	* [ カップレース終了V3 ] 【アンサー】 [ LoginSvr 発信 ]
	*/
	public class gc_ls_player_cup_race_finish_v3_ans : SpringCat.NET.Wave.IObjectBase {
		/// <summary>
		/// This answer has eight fields. Each of Clear, Size, MergeFrom, Serialize and Deserialize
		/// handles them in the same order, from result_ through limitedItemInfo_.
		/// </summary>
		private short result_;
		private player_answer_info answerInfo_ = new player_answer_info();
		private player_level_info levelInfo_ = new player_level_info();
		private player_money_info moneyInfo_ = new player_money_info();
		private player_car_table_info carTableInfo_ = new player_car_table_info();
		private player_cup_class_rank_table_info rankTable_ = new player_cup_class_rank_table_info();
		private player_daily_quest_table_info dailyQuestTableInfo_ = new player_daily_quest_table_info();
		/// <summary>
		/// The limited-item block is the last field of this message on the wire.
		/// </summary>
		private game_limited_item_info limitedItemInfo_ = new game_limited_item_info();
		public gc_ls_player_cup_race_finish_v3_ans() {}
		public gc_ls_player_cup_race_finish_v3_ans(gc_ls_player_cup_race_finish_v3_ans from) {
			MergeFrom(from);
		}

		//ObjectBase
		private static readonly TypeInfo gc_ls_player_cup_race_finish_v3_ansTypeInfo_ = new TypeInfo( 91520131, 1, "tellalix.protocol.gc_ls_player_cup_race_finish_v3_ans");
		public static TypeInfo StaticTypeInfo() {
			return gc_ls_player_cup_race_finish_v3_ansTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo() {
			return StaticTypeInfo();
		}
		public IObjectBase NewInstance() {
			return new gc_ls_player_cup_race_finish_v3_ans();
		}
		public IObjectBase Clone() {
			return new gc_ls_player_cup_race_finish_v3_ans(this);
		}

		/// <summary>
		/// Resets the result to 0 and clears all seven nested blocks in place. No block is
		/// replaced.
		/// </summary>
		public void Clear() {
			result_ = 0;
			answerInfo_.Clear();
			levelInfo_.Clear();
			moneyInfo_.Clear();
			carTableInfo_.Clear();
			rankTable_.Clear();
			dailyQuestTableInfo_.Clear();
			limitedItemInfo_.Clear();
		}

		public bool Initialized() {
			return true;
		}

		public int Size() {
			int Size = 0;

			// Adds the eight field sizes in wire order, so the total matches the bytes Serialize
			// writes for the same contents.
			Size += Internal.Size( result_ );
			Size += Internal.Size( answerInfo_ );
			Size += Internal.Size( levelInfo_ );
			Size += Internal.Size( moneyInfo_ );
			Size += Internal.Size( carTableInfo_ );
			Size += Internal.Size( rankTable_ );
			Size += Internal.Size( dailyQuestTableInfo_ );
			Size += Internal.Size( limitedItemInfo_ );

			return Size;
		}
		public void CopyFrom(IObjectBase from) {
			CopyFrom((gc_ls_player_cup_race_finish_v3_ans)from);
		}
		public void CopyFrom(gc_ls_player_cup_race_finish_v3_ans from) {
			// With a null source, the self check does not match, so Clear runs before MergeFrom
			// dereferences it. The NullReferenceException then surfaces with this message already
			// cleared.
			if (from == this) return;
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from) {
			MergeFrom((gc_ls_player_cup_race_finish_v3_ans)from);
		}
		public  void MergeFrom(gc_ls_player_cup_race_finish_v3_ans from) {
			if (from == this) return;
			SetResult(from.GetResult());
			SetAnswerInfo(from.GetAnswerInfo());
			SetLevelInfo(from.GetLevelInfo());
			SetMoneyInfo(from.GetMoneyInfo());
			SetCarTableInfo(from.GetCarTableInfo());
			SetRankTable(from.GetRankTable());
			SetDailyQuestTableInfo(from.GetDailyQuestTableInfo());
			SetLimitedItemInfo(from.GetLimitedItemInfo());
		}

		public bool Serialize(Stream stream) {
			BinaryWriter writer = new BinaryWriter(stream);

			// Fields are written in a fixed order: result, answer, level, money, car table, rank
			// table, daily quest table, limited item. A reader that stops after the first few
			// fields still sees them in this order.
			if (!Internal.Serialize(writer, result_ )) {
				return false;
			}
			if (!Internal.Serialize(writer, answerInfo_ )) {
				return false;
			}
			if (!Internal.Serialize(writer, levelInfo_ )) {
				return false;
			}
			if (!Internal.Serialize(writer, moneyInfo_ )) {
				return false;
			}
			if (!Internal.Serialize(writer, carTableInfo_ )) {
				return false;
			}
			if (!Internal.Serialize(writer, rankTable_ )) {
				return false;
			}
			if (!Internal.Serialize(writer, dailyQuestTableInfo_ )) {
				return false;
			}
			if (!Internal.Serialize(writer, limitedItemInfo_ )) {
				return false;
			}
		
			return true;
		}
		public bool Deserialize(Stream stream) {
			BinaryReader reader = new BinaryReader(stream);

			// Reads the eight fields in the same order Serialize wrote them. A false return at any
			// step leaves the earlier fields filled and the later ones unchanged.
			if (!Internal.Deserialize(reader, out result_ )) {
				return false;
			}
			if (!Internal.Deserialize(reader, answerInfo_ )) {
				return false;
			}
			if (!Internal.Deserialize(reader, levelInfo_ )) {
				return false;
			}
			if (!Internal.Deserialize(reader, moneyInfo_ )) {
				return false;
			}
			if (!Internal.Deserialize(reader, carTableInfo_ )) {
				return false;
			}
			if (!Internal.Deserialize(reader, rankTable_ )) {
				return false;
			}
			if (!Internal.Deserialize(reader, dailyQuestTableInfo_ )) {
				return false;
			}
			if (!Internal.Deserialize(reader, limitedItemInfo_ )) {
				return false;
			}
			return true;
		}

		public short GetResult() {
			return result_;
		}
		public void SetResult(short value) {
			result_ = value;
		}
		public player_answer_info GetAnswerInfo() {
			return answerInfo_;
		}
		public void SetAnswerInfo(player_answer_info value) {
			answerInfo_ = value;
		}
		public player_level_info GetLevelInfo() {
			return levelInfo_;
		}
		public void SetLevelInfo(player_level_info value) {
			levelInfo_ = value;
		}
		public player_money_info GetMoneyInfo() {
			return moneyInfo_;
		}
		public void SetMoneyInfo(player_money_info value) {
			moneyInfo_ = value;
		}
		public player_car_table_info GetCarTableInfo() {
			return carTableInfo_;
		}
		public void SetCarTableInfo(player_car_table_info value) {
			carTableInfo_ = value;
		}
		public player_cup_class_rank_table_info GetRankTable() {
			return rankTable_;
		}
		public void SetRankTable(player_cup_class_rank_table_info value) {
			rankTable_ = value;
		}
		public player_daily_quest_table_info GetDailyQuestTableInfo() {
			return dailyQuestTableInfo_;
		}
		public void SetDailyQuestTableInfo(player_daily_quest_table_info value) {
			dailyQuestTableInfo_ = value;
		}
		/// <summary>
		/// Returns the stored object itself, not a copy, so a caller can fill it in place before
		/// Serialize.
		/// </summary>
		public game_limited_item_info GetLimitedItemInfo() {
			return limitedItemInfo_;
		}
		public void SetLimitedItemInfo(game_limited_item_info value) {
			limitedItemInfo_ = value;
		}
	}

} // namespace
