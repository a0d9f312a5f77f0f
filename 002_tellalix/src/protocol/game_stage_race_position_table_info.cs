/*
 * Maps short keys to game_race_position_table_info objects behind the IObjectBase methods, so the
 * whole table can be sized, copied and streamed. The stream form is a uint count followed by one
 * key and one value per entry; Size, Serialize and Deserialize all follow that layout. Deserialize
 * creates a fresh value object for each entry before filling it. Merge and copy store the source's
 * value objects by reference. The answer message uses this type for both its stage and mission
 * race position tables.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class game_stage_race_position_table_info : IObjectBase
{
		public game_stage_race_position_table_info()
		{
		}
		public game_stage_race_position_table_info(game_stage_race_position_table_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo game_stage_race_position_table_infoTypeInfo_ = new TypeInfo(45703631, 1, "tellalix.protocol.game_stage_race_position_table_info");
		static public TypeInfo StaticTypeInfo()
		{
			return game_stage_race_position_table_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		private Dictionary<short, game_race_position_table_info> racePositionTable_ = new Dictionary<short, game_race_position_table_info>();
		public IObjectBase NewInstance()
		{
			return new game_stage_race_position_table_info();
		}
		public IObjectBase Clone()
		{
			return new game_stage_race_position_table_info(this);
		}
		public void Clear()
		{
			racePositionTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int size = 0;
			// With four entries whose values each report 8 bytes, the total is 4 + 2 × 4 + 32 =
			// 44.
			size += 4;
			size += 2 * racePositionTable_.Count;
			foreach (KeyValuePair<short, game_race_position_table_info> item in racePositionTable_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_stage_race_position_table_info)from);
		}
		public void CopyFrom(game_stage_race_position_table_info from)
		{
			// Returning on self keeps Clear from wiping the table that MergeFrom would then
			// iterate.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_stage_race_position_table_info)from);
		}
		public void MergeFrom(game_stage_race_position_table_info from)
		{
			if(from == this)
				return;
			foreach (KeyValuePair<short, game_race_position_table_info> p in from.GetRacePositionTable())
			{
				SetRacePositionTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint racePositionTableCount = (uint) racePositionTable_.Count;
			if(!Internal.Serialize(writer, racePositionTableCount))
				return false;
			foreach (KeyValuePair<short, game_race_position_table_info> item in racePositionTable_)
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
			uint racePositionTableCount = 0;
			if(!Internal.Deserialize(reader, out racePositionTableCount))
				return false;
			// Each pair read is upserted, so duplicates in the stream keep the last value and
			// earlier contents survive. A false return can leave the table partly filled.
			for (uint i = 0; i < racePositionTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				game_race_position_table_info value = new game_race_position_table_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				SetRacePositionTable(key, value);
			}
			return true;
		}
		/// <summary>
		/// Returns the live dictionary, not a copy; changes made through it are what Size and
		/// Serialize see afterward.
		/// </summary>
		public Dictionary<short, game_race_position_table_info> GetRacePositionTable()
		{
			return racePositionTable_;
		}
		public bool GetRacePositionTable(short key, out game_race_position_table_info value)
		{
			return racePositionTable_.TryGetValue(key, out value);
		}
		public void SetRacePositionTable(short key, game_race_position_table_info value)
		{
			racePositionTable_[key] = value;
		}
}
}
