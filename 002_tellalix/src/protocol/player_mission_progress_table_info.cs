/*
 * Keeps mission progress records keyed by short and moves them to and from a binary stream as a
 * uint count followed by key/value pairs. Size totals that layout from the count, the 2-byte keys
 * and each value's own size. Clone and the copy constructor go through MergeFrom, which writes key
 * by key through SetProgressTable. CopyFrom clears first, while MergeFrom and Deserialize keep the
 * entries already present.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class player_mission_progress_table_info : IObjectBase
{
		public player_mission_progress_table_info()
		{
		}
		/// <summary>
		/// Starts empty and merges every entry of from, storing the same value instances from holds
		/// rather than new ones. A null from throws at from.GetProgressTable().
		/// </summary>
		public player_mission_progress_table_info(player_mission_progress_table_info from)
		{
			MergeFrom(from);
		}
		/// <summary>
		/// One static instance is returned by both StaticTypeInfo and RuntimeTypeInfo, so every
		/// object of this class reports the same type info.
		/// </summary>
		static private TypeInfo player_mission_progress_table_infoTypeInfo_ = new TypeInfo(2575295, 1, "tellalix.protocol.player_mission_progress_table_info");
		static public TypeInfo StaticTypeInfo()
		{
			return player_mission_progress_table_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		/// <summary>
		/// Holds at most one record per key, because every write goes through the indexer in
		/// SetProgressTable.
		/// </summary>
		private Dictionary<short, player_mission_progress_info> progressTable_ = new Dictionary<short, player_mission_progress_info>();
		public IObjectBase NewInstance()
		{
			return new player_mission_progress_table_info();
		}
		public IObjectBase Clone()
		{
			return new player_mission_progress_table_info(this);
		}
		public void Clear()
		{
			progressTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			// Example: two entries whose values each size 12 give 4 + 2*2 + 24 = 32.
			int size = 0;
			size += 4;
			size += 2 * progressTable_.Count;
			foreach (KeyValuePair<short, player_mission_progress_info> item in progressTable_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_mission_progress_table_info)from);
		}
		public void CopyFrom(player_mission_progress_table_info from)
		{
			// Without this, Clear() would empty the source before MergeFrom reads it, leaving the
			// object empty.
			if(from == this)
				return;
			// A null from gets past the guard and is cleared here, then throws in MergeFrom, so
			// the table ends up empty.
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_mission_progress_table_info)from);
		}
		public void MergeFrom(player_mission_progress_table_info from)
		{
			if(from == this)
				return;
			// Keys present in from replace matching keys here, and keys found only here are kept.
			foreach (KeyValuePair<short, player_mission_progress_info> p in from.GetProgressTable())
			{
				SetProgressTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			// The count goes first so Deserialize knows how many pairs to read. Count is never
			// negative, so the uint cast keeps its value.
			uint progressTableCount = (uint) progressTable_.Count;
			if(!Internal.Serialize(writer, progressTableCount))
				return false;
			foreach (KeyValuePair<short, player_mission_progress_info> item in progressTable_)
			{
				// Returns false at the first failed write. Nothing already written to the stream
				// is undone here.
				if(!Internal.Serialize(writer, item.Key))
					return false;
				if(!Internal.Serialize(writer, item.Value))
					return false;
			}
			return true;
		}
		/// <summary>
		/// Adds to the current table without clearing it, and a key repeated in the stream keeps
		/// its last value. On failure it returns false with the pairs read so far already stored.
		/// </summary>
		public bool Deserialize(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream);
			uint progressTableCount = 0;
			if(!Internal.Deserialize(reader, out progressTableCount))
				return false;
			for (uint i = 0; i < progressTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				// A new record for each pair, so no two entries share an instance.
				player_mission_progress_info value = new player_mission_progress_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				SetProgressTable(key, value);
			}
			return true;
		}
		/// <summary>
		/// Returns the live dictionary, not a copy, so a caller's changes to it change this object.
		/// </summary>
		public Dictionary<short, player_mission_progress_info> GetProgressTable()
		{
			return progressTable_;
		}
		public bool GetProgressTable(short key, out player_mission_progress_info value)
		{
			return progressTable_.TryGetValue(key, out value);
		}
		public void SetProgressTable(short key, player_mission_progress_info value)
		{
			progressTable_[key] = value;
		}
}
}
