/*
 * Carries a short result, a nested answer object and a short-to-string text table, and writes them
 * to a binary stream in that order: result, answer, text count, then key and string pairs.
 * Deserialize reads the same sequence, so the field order is part of the format. Size totals the
 * same fields. CopyFrom clears and then merges, and Clone merges into an empty instance.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class gc_as_player_verify_nickname_ans : IObjectBase
{
		public gc_as_player_verify_nickname_ans()
		{
		}
		public gc_as_player_verify_nickname_ans(gc_as_player_verify_nickname_ans from)
		{
			MergeFrom(from);
		}
		static private TypeInfo gc_as_player_verify_nickname_ansTypeInfo_ = new TypeInfo(262295875, 1, "tellalix.protocol.gc_as_player_verify_nickname_ans");
		static public TypeInfo StaticTypeInfo()
		{
			return gc_as_player_verify_nickname_ansTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		private short result_;
		/// <summary>
		/// The answer object is created up front, so Clear, Size, Serialize and Deserialize can use
		/// it without a null check.
		/// </summary>
		private player_answer_info answerInfo_ = new player_answer_info();
		private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
		public IObjectBase NewInstance()
		{
			return new gc_as_player_verify_nickname_ans();
		}
		public IObjectBase Clone()
		{
			return new gc_as_player_verify_nickname_ans(this);
		}
		public void Clear()
		{
			// The answer object is emptied in place rather than replaced. Another message holding
			// the same object after a Clone or MergeFrom sees it emptied too.
			result_ = 0;
			answerInfo_.Clear();
			textTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			// The result and answer sizes come from Internal. The text table adds a 4-byte count,
			// 2 bytes per key and each string's encoded size.
			int size = 0;
			size += Internal.Size(result_);
			size += Internal.Size(answerInfo_);
			size += 4;
			size += 2 * textTable_.Count;
			foreach (KeyValuePair<short, string> item in textTable_)
			{
				size += Internal.SizeUnicodeString(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((gc_as_player_verify_nickname_ans)from);
		}
		public void CopyFrom(gc_as_player_verify_nickname_ans from)
		{
			// This guard stops a self-copy from clearing the data that it then reads.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((gc_as_player_verify_nickname_ans)from);
		}
		public void MergeFrom(gc_as_player_verify_nickname_ans from)
		{
			if(from == this)
				return;
			// The result is copied by value, but the answer object is taken by reference, so both
			// messages then hold the same answer instance.
			SetResult(from.GetResult());
			SetAnswerInfo(from.GetAnswerInfo());
			foreach (KeyValuePair<short, string> p in from.GetTextTable())
			{
				SetTextTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			// The writer is left undisposed so the caller's stream stays open. A failed write
			// returns false with part of the message already written.
			BinaryWriter writer = new BinaryWriter(stream);
			if(!Internal.Serialize(writer, result_))
				return false;
			if(!Internal.Serialize(writer, answerInfo_))
				return false;
			uint textTableCount = (uint) textTable_.Count;
			if(!Internal.Serialize(writer, textTableCount))
				return false;
			foreach (System.Collections.Generic.KeyValuePair<short, string> item in textTable_)
			{
				if(!Internal.Serialize(writer, item.Key))
					return false;
				if(!Internal.SerializeUnicodeString(writer, item.Value))
					return false;
			}
			return true;
		}
		public bool Deserialize(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream);
			// The result is overwritten and the answer is decoded into the existing object. Text
			// entries, however, are merged into the current table, so call Clear first for a clean
			// decode.
			if(!Internal.Deserialize(reader, out result_))
				return false;
			if(!Internal.Deserialize(reader, answerInfo_))
				return false;
			uint textTableCount = 0;
			if(!Internal.Deserialize(reader, out textTableCount))
				return false;
			for (uint i = 0; i < textTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				string value;
				if(!Internal.DeserializeUnicodeString(reader, out value))
					return false;
				SetTextTable(key, value);
			}
			return true;
		}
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
		public Dictionary<short, string> GetTextTable()
		{
			return textTable_;
		}
		public bool GetTextTable(short key, out string value)
		{
			return textTable_.TryGetValue(key, out value);
		}
		public string GetTextTable(short key)
		{
			string value = string.Empty;
			// TryGetValue leaves null on a miss, so this turns a missing key into an empty string.
			if(!textTable_.TryGetValue(key, out value))
				value = string.Empty;
			return value;
		}
		public void SetTextTable(short key, string value)
		{
			textTable_[key] = value;
		}
}
}
