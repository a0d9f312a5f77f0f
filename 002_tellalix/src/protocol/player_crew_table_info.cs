/*
 * Maps short keys to nested player_crew_info records and serializes the whole table, handing each
 * record's bytes to Internal helpers. Serialize writes a count and then key and record pairs.
 * Deserialize builds a fresh player_crew_info for each pair before storing it, and Size adds each
 * record's reported size to the fixed parts. MergeFrom and Clone copy references, so a clone and
 * its source share the same crew records.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class player_crew_table_info : IObjectBase
{
		public player_crew_table_info()
		{
		}
		public player_crew_table_info(player_crew_table_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo player_crew_table_infoTypeInfo_ = new TypeInfo(193757599, 1, "tellalix.protocol.player_crew_table_info");
		static public TypeInfo StaticTypeInfo()
		{
			return player_crew_table_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		/// <summary>
		/// Values are object references; changing a record through one table changes it for every
		/// table that holds it.
		/// </summary>
		private Dictionary<short, player_crew_info> crewTable_ = new Dictionary<short, player_crew_info>();
		public IObjectBase NewInstance()
		{
			return new player_crew_table_info();
		}
		public IObjectBase Clone()
		{
			return new player_crew_table_info(this);
		}
		public void Clear()
		{
			crewTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int size = 0;
			size += 4;
			// The fixed cost is 4 bytes of count plus 2 per key, and record bytes are whatever
			// Internal.Size reports, so two keys whose records each report 10 give 4 + 4 + 20 =
			// 28.
			size += 2 * crewTable_.Count;
			foreach (KeyValuePair<short, player_crew_info> item in crewTable_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_crew_table_info)from);
		}
		public void CopyFrom(player_crew_table_info from)
		{
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_crew_table_info)from);
		}
		public void MergeFrom(player_crew_table_info from)
		{
			if(from == this)
				return;
			foreach (KeyValuePair<short, player_crew_info> p in from.GetCrewTable())
			{
				SetCrewTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint crewTableCount = (uint) crewTable_.Count;
			if(!Internal.Serialize(writer, crewTableCount))
				return false;
			foreach (KeyValuePair<short, player_crew_info> item in crewTable_)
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
			uint crewTableCount = 0;
			if(!Internal.Deserialize(reader, out crewTableCount))
				return false;
			for (uint i = 0; i < crewTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				// A new record per entry keeps decoded values from sharing one object; a failed
				// record read returns false before the key is stored.
				player_crew_info value = new player_crew_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				SetCrewTable(key, value);
			}
			return true;
		}
		public Dictionary<short, player_crew_info> GetCrewTable()
		{
			return crewTable_;
		}
		public bool GetCrewTable(short key, out player_crew_info value)
		{
			return crewTable_.TryGetValue(key, out value);
		}
		public void SetCrewTable(short key, player_crew_info value)
		{
			crewTable_[key] = value;
		}
}
}
