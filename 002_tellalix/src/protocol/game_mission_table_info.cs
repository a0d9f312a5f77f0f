/*
 * Keeps a short-keyed table of game_mission_info objects and streams it as a uint count followed
 * by each 2-byte key and its nested object via Internal.Serialize. Size adds 4 for the count, 2
 * per key and Internal.Size of each value, matching what Serialize writes and Deserialize reads.
 * Merging shares the value objects, while deserializing creates a new one per entry.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class game_mission_table_info : IObjectBase
{
		public game_mission_table_info()
		{
		}
		public game_mission_table_info(game_mission_table_info from)
		{
			MergeFrom(from);
		}
		/// <summary>
		/// One TypeInfo instance serves the whole class.
		/// </summary>
		static private TypeInfo game_mission_table_infoTypeInfo_ = new TypeInfo(62792799, 1, "tellalix.protocol.game_mission_table_info");
		static public TypeInfo StaticTypeInfo()
		{
			return game_mission_table_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		private Dictionary<short, game_mission_info> missionTable_ = new Dictionary<short, game_mission_info>();
		public IObjectBase NewInstance()
		{
			return new game_mission_table_info();
		}
		public IObjectBase Clone()
		{
			return new game_mission_table_info(this);
		}
		public void Clear()
		{
			missionTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int size = 0;
			// Example: one entry whose mission is 30 bytes gives 4 + 2 + 30 = 36.
			size += 4;
			size += 2 * missionTable_.Count;
			foreach (KeyValuePair<short, game_mission_info> item in missionTable_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_mission_table_info)from);
		}
		public void CopyFrom(game_mission_table_info from)
		{
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_mission_table_info)from);
		}
		public void MergeFrom(game_mission_table_info from)
		{
			if(from == this)
				return;
			// Source values are stored by reference, so a mission edited through either table
			// changes in both.
			foreach (KeyValuePair<short, game_mission_info> p in from.GetMissionTable())
			{
				SetMissionTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint missionTableCount = (uint) missionTable_.Count;
			if(!Internal.Serialize(writer, missionTableCount))
				return false;
			foreach (KeyValuePair<short, game_mission_info> item in missionTable_)
			{
				if(!Internal.Serialize(writer, item.Key))
					return false;
				if(!Internal.Serialize(writer, item.Value))
					return false;
			}
			return true;
		}
		public bool Deserialize(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream);
			uint missionTableCount = 0;
			// Existing entries are kept and decoded keys overwrite them. A false return leaves a
			// partial table.
			if(!Internal.Deserialize(reader, out missionTableCount))
				return false;
			for (uint i = 0; i < missionTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				game_mission_info value = new game_mission_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				SetMissionTable(key, value);
			}
			return true;
		}
		/// <summary>
		/// Live dictionary, so edits through it change what Serialize writes.
		/// </summary>
		public Dictionary<short, game_mission_info> GetMissionTable()
		{
			return missionTable_;
		}
		public bool GetMissionTable(short key, out game_mission_info value)
		{
			return missionTable_.TryGetValue(key, out value);
		}
		public void SetMissionTable(short key, game_mission_info value)
		{
			missionTable_[key] = value;
		}
}
}
