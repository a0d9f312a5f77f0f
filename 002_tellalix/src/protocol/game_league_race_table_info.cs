/*
 * Maps short keys to game_league_race_info objects, each wrapping one race track, and implements
 * IObjectBase for the map. Serialize writes a uint count and then each key with its nested race
 * record; Deserialize reads that order back and builds a new race object per key. CopyFrom clears
 * then reuses MergeFrom, which shares race objects by reference, and since each race in turn
 * shares its track on merge, copies and clones share tracks with their source.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class game_league_race_table_info : IObjectBase
{
		public game_league_race_table_info()
		{
		}
		public game_league_race_table_info(game_league_race_table_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo game_league_race_table_infoTypeInfo_ = new TypeInfo(180530623, 1, "tellalix.protocol.game_league_race_table_info");
		static public TypeInfo StaticTypeInfo()
		{
			return game_league_race_table_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		/// <summary>
		/// One race record per short key; setting an existing key replaces it.
		/// </summary>
		private Dictionary<short, game_league_race_info> leagueRaceTable_ = new Dictionary<short, game_league_race_info>();
		public IObjectBase NewInstance()
		{
			return new game_league_race_table_info();
		}
		public IObjectBase Clone()
		{
			return new game_league_race_table_info(this);
		}
		public void Clear()
		{
			leagueRaceTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int size = 0;
			// 4 for the count, 2 per key, plus each race's nested size; two races whose tracks
			// hold one prop each give 4 + 4 + 2 × 10 = 28.
			size += 4;
			size += 2 * leagueRaceTable_.Count;
			foreach (KeyValuePair<short, game_league_race_info> item in leagueRaceTable_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_league_race_table_info)from);
		}
		public void CopyFrom(game_league_race_table_info from)
		{
			// Guard for self-copy; Clear would otherwise empty the source before merging.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_league_race_table_info)from);
		}
		public void MergeFrom(game_league_race_table_info from)
		{
			if(from == this)
				return;
			// Upserts the source's race objects into this map by reference.
			foreach (KeyValuePair<short, game_league_race_info> p in from.GetLeagueRaceTable())
			{
				SetLeagueRaceTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint leagueRaceTableCount = (uint) leagueRaceTable_.Count;
			if(!Internal.Serialize(writer, leagueRaceTableCount))
				return false;
			// Writes in enumeration order and returns false on the first failure, with partial
			// data left behind.
			foreach (KeyValuePair<short, game_league_race_info> item in leagueRaceTable_)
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
			uint leagueRaceTableCount = 0;
			if(!Internal.Deserialize(reader, out leagueRaceTableCount))
				return false;
			// Adds decoded races over existing entries; a failure part way keeps those already
			// stored, and a zero count adds nothing.
			for (uint i = 0; i < leagueRaceTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				// Each key gets its own race object, so decoded entries never share a track.
				game_league_race_info value = new game_league_race_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				SetLeagueRaceTable(key, value);
			}
			return true;
		}
		public Dictionary<short, game_league_race_info> GetLeagueRaceTable()
		{
			return leagueRaceTable_;
		}
		public bool GetLeagueRaceTable(short key, out game_league_race_info value)
		{
			return leagueRaceTable_.TryGetValue(key, out value);
		}
		public void SetLeagueRaceTable(short key, game_league_race_info value)
		{
			leagueRaceTable_[key] = value;
		}
}
}
