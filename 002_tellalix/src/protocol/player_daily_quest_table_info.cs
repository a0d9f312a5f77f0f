/*
 * Holds daily-quest records keyed by 32-bit id, next to a short-keyed integer table, and moves
 * them through the same IObjectBase contract. Each record is a nested player_daily_quest_info
 * stored right after its key, so Size, Serialize and Deserialize hand the nested object to
 * Internal helpers. A stored record can be null, because MergeFrom passes nulls through and
 * SetTableInfo accepts one. MergeFrom clones non-null records, while SetTableInfo stores the
 * reference it is given.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;

namespace tellalix
{
namespace protocol
{
	public class player_daily_quest_table_info : IObjectBase
	{
		Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
		Dictionary<Int32, player_daily_quest_info> tableInfo_ = new Dictionary<Int32, player_daily_quest_info>();

		public player_daily_quest_table_info()
		{
		}

		public player_daily_quest_table_info(player_daily_quest_table_info from)
		{
			MergeFrom(from);
		}

		#region TypeInfo

		static TypeInfo player_daily_quest_table_infoTypeInfo_ = new TypeInfo(192410831, 1, "tellalix.protocol.player_daily_quest_table_info");

		public static TypeInfo StaticTypeInfo()
		{
			return player_daily_quest_table_infoTypeInfo_;
		}

		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		#endregion

		#region IObjectBase

		public IObjectBase NewInstance()
		{
			return new player_daily_quest_table_info();
		}

		public IObjectBase Clone()
		{
			return new player_daily_quest_table_info(this);
		}

		public void Clear()
		{
			propTable_.Clear();
			tableInfo_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		public Int32 Size()
		{
			Int32 size = 0;

			size += sizeof(UInt32);
			size += (sizeof(UInt16) + sizeof(Int32)) * propTable_.Count;

			// Four bytes for the record count and four per key, plus each record's size as
			// reported by Internal.Size: with 2 integer entries and 1 record, the fixed part is 4
			// + 2 * 6 + 4 + 4 = 24 bytes before the record itself.
			size += sizeof(UInt32);
			size += (sizeof(Int32)) * tableInfo_.Count;
			foreach (var pair in tableInfo_)
			{
				size += Internal.Size((IObjectBase)pair.Value);
			}

			return size;
		}

		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_daily_quest_table_info)from);
		}

		public void CopyFrom(player_daily_quest_table_info from)
		{
			// Without this guard, Clear would empty the source before the merge reads it.
			if (from == this) return;
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_daily_quest_table_info)from);
		}

		/// <summary>
		/// Entry objects are cloned, so Clone and CopyFrom give each table its own
		/// player_daily_quest_info instances; changing one does not change the other.
		/// </summary>
		public void MergeFrom(player_daily_quest_table_info from)
		{
			if (from == this) return;

			foreach (var pair in from.GetPropTable())
			{
				SetPropTable(pair.Key, pair.Value);
			}
			foreach (var pair in from.GetTableInfo())
			{
				// When a key is in both tables, its record is replaced whole by the clone and is
				// not merged field by field.
				SetTableInfo(pair.Key, pair.Value == null ? null : (player_daily_quest_info)pair.Value.Clone());
			}
		}

		public Boolean Serialize(Stream stream)
		{
			BinaryWriter bw = new BinaryWriter(stream);

			{
				UInt32 size = (uint)propTable_.Count;
				if (false == Internal.Serialize(bw, size)) return false;
			}
			foreach (var pair in propTable_)
			{
				if (false == Internal.Serialize(bw, pair.Key)) return false;
				if (false == Internal.Serialize(bw, pair.Value)) return false;
			}

			{
				UInt32 size = (uint)tableInfo_.Count;
				if (false == Internal.Serialize(bw, size)) return false;
			}
			foreach (var pair in tableInfo_)
			{
				if (false == Internal.Serialize(bw, pair.Key)) return false;
				// The record follows its 4-byte key and is written by Internal.Serialize; the
				// first failure returns false with earlier bytes left in the stream.
				if (false == Internal.Serialize(bw, (IObjectBase)pair.Value)) return false;
			}

			return true;
		}

		public Boolean Deserialize(Stream stream)
		{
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
					Int32 key;
					if (false == Internal.Deserialize(br, out key)) return false;
					// Each entry gets a fresh record, so deserialized records never share
					// instances; nothing is cleared first, and a repeated key keeps the last
					// record read.
					player_daily_quest_info value = new player_daily_quest_info();
					if (false == Internal.Deserialize(br, (IObjectBase)value)) return false;
					SetTableInfo(key, value);
				}
			}

			return true;
		}

		#endregion

		public Dictionary<Int16, Int32> GetPropTable()
		{
			return propTable_;
		}

		public Boolean GetPropTable(Int16 key, out Int32 value)
		{
			return propTable_.TryGetValue(key, out value);
		}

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

		/// <summary>
		/// Returns the live dictionary, so the records reached through it are the stored instances,
		/// not copies.
		/// </summary>
		public Dictionary<Int32, player_daily_quest_info> GetTableInfo()
		{
			return tableInfo_;
		}

		/// <summary>
		/// This table has no defaulting overload; a missing key gives false and a null record.
		/// </summary>
		public Boolean GetTableInfo(Int32 key, out player_daily_quest_info value)
		{
			return tableInfo_.TryGetValue(key, out value);
		}

		/// <summary>
		/// Stores the given reference without cloning, so later changes to that record show in this
		/// table.
		/// </summary>
		public void SetTableInfo(Int32 key, player_daily_quest_info value)
		{
			tableInfo_[key] = value;
		}
	}
}
}
