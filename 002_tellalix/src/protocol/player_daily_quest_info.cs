/*
 * Holds one daily-quest record as two keyed tables, one mapping short keys to integers and one
 * mapping short keys to strings, and moves it through the IObjectBase contract of
 * SpringCat.NET.Wave. Size, Serialize and Deserialize walk the tables in the same order, integer
 * table first, and each table starts with a 32-bit entry count, so the three methods must change
 * together. CopyFrom clears the tables and then merges, while MergeFrom and Deserialize only add
 * or overwrite entries.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;

namespace tellalix
{
namespace protocol
{
	public class player_daily_quest_info : IObjectBase
	{
		Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
		Dictionary<Int16, String> textTable_ = new Dictionary<Int16, String>();

		public player_daily_quest_info()
		{
		}

		public player_daily_quest_info(player_daily_quest_info from)
		{
			MergeFrom(from);
		}

		#region TypeInfo

		static TypeInfo player_daily_quest_infoTypeInfo_ = new TypeInfo(163671231, 1, "tellalix.protocol.player_daily_quest_info");

		public static TypeInfo StaticTypeInfo()
		{
			return player_daily_quest_infoTypeInfo_;
		}

		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		#endregion

		#region IObjectBase

		public IObjectBase NewInstance()
		{
			return new player_daily_quest_info();
		}

		public IObjectBase Clone()
		{
			return new player_daily_quest_info(this);
		}

		public void Clear()
		{
			propTable_.Clear();
			textTable_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		public Int32 Size()
		{
			Int32 size = 0;

			// Four bytes for the entry count, then six bytes per entry: three entries give 4 + 3 *
			// 6 = 22 bytes.
			size += sizeof(UInt32);
			size += (sizeof(UInt16) + sizeof(Int32)) * propTable_.Count;

			size += sizeof(UInt32);
			// Each string entry costs a 2-byte key plus whatever Internal.SizeUnicodeString
			// reports for its value.
			size += sizeof(UInt16) * textTable_.Count;
			foreach (var pair in textTable_)
			{
				size += Internal.SizeUnicodeString(pair.Value);
			}

			return size;
		}

		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_daily_quest_info)from);
		}

		public void CopyFrom(player_daily_quest_info from)
		{
			// Without this guard, Clear would empty the source before the merge reads it.
			if (from == this) return;
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_daily_quest_info)from);
		}

		/// <summary>
		/// When a key is in both objects, the source's value wins; keys found only in this object
		/// stay.
		/// </summary>
		public void MergeFrom(player_daily_quest_info from)
		{
			if (from == this) return;

			foreach (var pair in from.GetPropTable())
			{
				SetPropTable(pair.Key, pair.Value);
			}
			foreach (var pair in from.GetTextTable())
			{
				SetTextTable(pair.Key, pair.Value);
			}
		}

		public Boolean Serialize(Stream stream)
		{
			BinaryWriter bw = new BinaryWriter(stream);

			{
				UInt32 size = (uint)propTable_.Count;
				// Writing stops at the first failed call and returns false; bytes already written
				// stay in the stream.
				if (false == Internal.Serialize(bw, size)) return false;
			}
			foreach (var pair in propTable_)
			{
				if (false == Internal.Serialize(bw, pair.Key)) return false;
				if (false == Internal.Serialize(bw, pair.Value)) return false;
			}

			{
				UInt32 size = (uint)textTable_.Count;
				if (false == Internal.Serialize(bw, size)) return false;
			}
			foreach (var pair in textTable_)
			{
				if (false == Internal.Serialize(bw, pair.Key)) return false;
				if (false == Internal.SerializeUnicodeString(bw, pair.Value)) return false;
			}

			return true;
		}

		public Boolean Deserialize(Stream stream)
		{
			// Nothing is cleared first, so the entries read are added to any existing ones, and a
			// key repeated in the stream keeps its last value; on failure the tables hold whatever
			// was read so far.
			BinaryReader br = new BinaryReader(stream);

			{
				UInt32 size;
				if (false == Internal.Deserialize(br, out size)) return false;
				for (UInt32 i = 0; i < size; ++i)
				{
					Int16 key;
					if (false == Internal.Deserialize(br, out key)) return false;
					Int32 value;
					if (false == Internal.Deserialize(br, out value)) return false;
					SetPropTable(key, value);
				}
			}

			{
				UInt32 size;
				if (false == Internal.Deserialize(br, out size)) return false;
				for (UInt32 i = 0; i < size; ++i)
				{
					Int16 key;
					if (false == Internal.Deserialize(br, out key)) return false;
					String value;
					if (false == Internal.DeserializeUnicodeString(br, out value)) return false;
					SetTextTable(key, value);
				}
			}

			return true;
		}

		#endregion

		/// <summary>
		/// Returns the live dictionary, not a copy, so changes made through it alter this object
		/// and what Serialize writes.
		/// </summary>
		public Dictionary<Int16, Int32> GetPropTable()
		{
			return propTable_;
		}

		public Boolean GetPropTable(Int16 key, out Int32 value)
		{
			return propTable_.TryGetValue(key, out value);
		}

		/// <summary>
		/// A missing key gives 0, the same as a stored 0; use the out overload to tell them apart.
		/// </summary>
		public Int32 GetPropTable(Int16 key)
		{
			Int32 value = 0;
			propTable_.TryGetValue(key, out value);
			return value;
		}

		public void SetPropTable(Int16 key, Int32 value)
		{
			propTable_[key] = value;
		}

		public Dictionary<Int16, String> GetTextTable()
		{
			return textTable_;
		}

		public Boolean GetTextTable(Int16 key, out String value)
		{
			return textTable_.TryGetValue(key, out value);
		}

		/// <summary>
		/// A missing key gives string.Empty rather than null.
		/// </summary>
		public String GetTextTable(Int16 key)
		{
			String value;
			if (false == textTable_.TryGetValue(key, out value)) value = string.Empty;
			return value;
		}

		public void SetTextTable(Int16 key, String value)
		{
			textTable_[key] = value;
		}
	}
}
}
