/*
 * Holds the outer level of a two-level table: short keys map to game_expert_cup_class_info
 * objects, each of which maps short keys to game_expert_cup_info. Size, Serialize and Deserialize
 * each walk this table and hand every value to Internal for its own nested handling, so the wire
 * form is a uint count followed by key and nested class table pairs. Copying and cloning go
 * through MergeFrom, which stores the source's class objects by reference, so a clone and its
 * source share every inner table.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class game_expert_cup_class_table_info : IObjectBase
{
		public game_expert_cup_class_table_info()
		{
		}
		public game_expert_cup_class_table_info(game_expert_cup_class_table_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo game_expert_cup_class_table_infoTypeInfo_ = new TypeInfo(230608991, 1, "tellalix.protocol.game_expert_cup_class_table_info");
		static public TypeInfo StaticTypeInfo()
		{
			return game_expert_cup_class_table_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		/// <summary>
		/// Unique short keys; SetExpertClassTable overwrites on a repeated key.
		/// </summary>
		private Dictionary<short, game_expert_cup_class_info> expertClassTable_ = new Dictionary<short, game_expert_cup_class_info>();
		public IObjectBase NewInstance()
		{
			return new game_expert_cup_class_table_info();
		}
		public IObjectBase Clone()
		{
			return new game_expert_cup_class_table_info(this);
		}
		public void Clear()
		{
			expertClassTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int size = 0;
			// Count prefix takes 4, each key 2, and each class table adds its own nested size, so
			// one entry whose inner size is 34 totals 4 + 2 + 34 = 40.
			size += 4;
			size += 2 * expertClassTable_.Count;
			foreach (KeyValuePair<short, game_expert_cup_class_info> item in expertClassTable_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_expert_cup_class_table_info)from);
		}
		public void CopyFrom(game_expert_cup_class_table_info from)
		{
			// Copying onto itself returns early; clearing first would wipe the data being copied.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_expert_cup_class_table_info)from);
		}
		public void MergeFrom(game_expert_cup_class_table_info from)
		{
			if(from == this)
				return;
			// Upserts each source pair; keys present only here are kept.
			foreach (KeyValuePair<short, game_expert_cup_class_info> p in from.GetExpertClassTable())
			{
				SetExpertClassTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint expertClassTableCount = (uint) expertClassTable_.Count;
			if(!Internal.Serialize(writer, expertClassTableCount))
				return false;
			// Stops at the first failed write and returns false, leaving a partial record in the
			// stream.
			foreach (KeyValuePair<short, game_expert_cup_class_info> item in expertClassTable_)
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
			uint expertClassTableCount = 0;
			if(!Internal.Deserialize(reader, out expertClassTableCount))
				return false;
			// Reads into the current table without clearing it; a failure part way keeps the pairs
			// already decoded, and a zero count leaves the table untouched.
			for (uint i = 0; i < expertClassTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				// Fresh inner table per key, filled by Internal.Deserialize before it is stored.
				game_expert_cup_class_info value = new game_expert_cup_class_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				SetExpertClassTable(key, value);
			}
			return true;
		}
		/// <summary>
		/// Hands out the live dictionary rather than a copy.
		/// </summary>
		public Dictionary<short, game_expert_cup_class_info> GetExpertClassTable()
		{
			return expertClassTable_;
		}
		public bool GetExpertClassTable(short key, out game_expert_cup_class_info value)
		{
			return expertClassTable_.TryGetValue(key, out value);
		}
		public void SetExpertClassTable(short key, game_expert_cup_class_info value)
		{
			expertClassTable_[key] = value;
		}
}
}
