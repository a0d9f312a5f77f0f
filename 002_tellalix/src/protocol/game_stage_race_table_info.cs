/*
 * Indexes game_stage_race_info objects by short key and implements IObjectBase so the index can be
 * sized, copied and streamed. Serialize writes a uint count, then each key followed by the
 * encoding of its nested game_stage_race_info. Deserialize reverses this, building a new
 * game_stage_race_info for each entry and storing it by key. Copies share the nested objects with
 * their source. One instance is a field of gc_ls_game_table_ans.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class game_stage_race_table_info : IObjectBase
{
		public game_stage_race_table_info()
		{
		}
		public game_stage_race_table_info(game_stage_race_table_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo game_stage_race_table_infoTypeInfo_ = new TypeInfo(38775135, 1, "tellalix.protocol.game_stage_race_table_info");
		static public TypeInfo StaticTypeInfo()
		{
			return game_stage_race_table_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		private Dictionary<short, game_stage_race_info> stageRaceTable_ = new Dictionary<short, game_stage_race_info>();
		public IObjectBase NewInstance()
		{
			return new game_stage_race_table_info();
		}
		public IObjectBase Clone()
		{
			return new game_stage_race_table_info(this);
		}
		public void Clear()
		{
			stageRaceTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int size = 0;
			// Example: one entry whose value Internal.Size reports as 16 bytes gives 4 + 2 + 16 =
			// 22.
			size += 4;
			size += 2 * stageRaceTable_.Count;
			foreach (KeyValuePair<short, game_stage_race_info> item in stageRaceTable_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_stage_race_table_info)from);
		}
		public void CopyFrom(game_stage_race_table_info from)
		{
			// Without the self check, Clear would empty this table before MergeFrom read it, and a
			// self-copy would come out empty.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_stage_race_table_info)from);
		}
		public void MergeFrom(game_stage_race_table_info from)
		{
			if(from == this)
				return;
			foreach (KeyValuePair<short, game_stage_race_info> p in from.GetStageRaceTable())
			{
				SetStageRaceTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint stageRaceTableCount = (uint) stageRaceTable_.Count;
			if(!Internal.Serialize(writer, stageRaceTableCount))
				return false;
			foreach (KeyValuePair<short, game_stage_race_info> item in stageRaceTable_)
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
			uint stageRaceTableCount = 0;
			if(!Internal.Deserialize(reader, out stageRaceTableCount))
				return false;
			for (uint i = 0; i < stageRaceTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				// A new object is needed for each entry because the table keeps references;
				// reusing one object would make every key point at the last row read.
				game_stage_race_info value = new game_stage_race_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				SetStageRaceTable(key, value);
			}
			return true;
		}
		public Dictionary<short, game_stage_race_info> GetStageRaceTable()
		{
			return stageRaceTable_;
		}
		public bool GetStageRaceTable(short key, out game_stage_race_info value)
		{
			return stageRaceTable_.TryGetValue(key, out value);
		}
		public void SetStageRaceTable(short key, game_stage_race_info value)
		{
			stageRaceTable_[key] = value;
		}
}
}
