/*
 * Keeps game_stage_info records keyed by short and moves them to and from a binary stream as a
 * uint count followed by key/value pairs. Size adds 4 for the count, 2 for each key and each
 * value's own size. Every write goes through SetStageTable. CopyFrom clears before merging, while
 * MergeFrom and Deserialize keep entries already present.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class player_stage_table_info : IObjectBase
{
		public player_stage_table_info()
		{
		}
		public player_stage_table_info(player_stage_table_info from)
		{
			MergeFrom(from);
		}
		/// <summary>
		/// Both StaticTypeInfo and RuntimeTypeInfo return this one static instance.
		/// </summary>
		static private TypeInfo player_stage_table_infoTypeInfo_ = new TypeInfo(265457023, 1, "tellalix.protocol.player_stage_table_info");
		static public TypeInfo StaticTypeInfo()
		{
			return player_stage_table_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		private Dictionary<short, game_stage_info> stageTable_ = new Dictionary<short, game_stage_info>();
		public IObjectBase NewInstance()
		{
			return new player_stage_table_info();
		}
		public IObjectBase Clone()
		{
			return new player_stage_table_info(this);
		}
		public void Clear()
		{
			stageTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			// Example: an empty table still sizes 4, while three values of size 8 give 4 + 6 + 24
			// = 34.
			int size = 0;
			size += 4;
			size += 2 * stageTable_.Count;
			foreach (KeyValuePair<short, game_stage_info> item in stageTable_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_stage_table_info)from);
		}
		public void CopyFrom(player_stage_table_info from)
		{
			// Without this, copying from itself would clear the table and then find nothing to
			// merge.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_stage_table_info)from);
		}
		public void MergeFrom(player_stage_table_info from)
		{
			if(from == this)
				return;
			// Values are stored as given, not cloned here. Keys from the source overwrite matching
			// keys.
			foreach (KeyValuePair<short, game_stage_info> p in from.GetStageTable())
			{
				SetStageTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint stageTableCount = (uint) stageTable_.Count;
			if(!Internal.Serialize(writer, stageTableCount))
				return false;
			foreach (KeyValuePair<short, game_stage_info> item in stageTable_)
			{
				// Returns false at the first failed write. Bytes written before it stay in the
				// stream.
				if(!Internal.Serialize(writer, item.Key))
					return false;
				if(!Internal.Serialize(writer, item.Value))
					return false;
			}
			return true;
		}
		/// <summary>
		/// Adds to the existing table and does not clear it. A duplicate key in the stream keeps
		/// its last value, and a count of zero reads nothing further.
		/// </summary>
		public bool Deserialize(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream);
			uint stageTableCount = 0;
			if(!Internal.Deserialize(reader, out stageTableCount))
				return false;
			for (uint i = 0; i < stageTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				// A new value for each pair, so no two keys share one instance.
				game_stage_info value = new game_stage_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				SetStageTable(key, value);
			}
			return true;
		}
		/// <summary>
		/// Returns the live dictionary. Changes to it change this object.
		/// </summary>
		public Dictionary<short, game_stage_info> GetStageTable()
		{
			return stageTable_;
		}
		public bool GetStageTable(short key, out game_stage_info value)
		{
			return stageTable_.TryGetValue(key, out value);
		}
		public void SetStageTable(short key, game_stage_info value)
		{
			stageTable_[key] = value;
		}
}
}
