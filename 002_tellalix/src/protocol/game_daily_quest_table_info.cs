/*
 * Maps int keys to nested quest-info objects and writes them to a binary stream as a uint count
 * followed by key and nested-object pairs. Deserialize reads that layout back in the same order,
 * and Size predicts its length. Copies and merges store the source's entry objects themselves
 * rather than copies of them.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class game_daily_quest_table_info : IObjectBase
{
		public game_daily_quest_table_info()
		{
		}
		public game_daily_quest_table_info(game_daily_quest_table_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo game_daily_quest_table_infoTypeInfo_ = new TypeInfo(85787327, 1, "tellalix.protocol.game_daily_quest_table_info");
		static public TypeInfo StaticTypeInfo()
		{
			return game_daily_quest_table_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		/// <summary>
		/// The values are separate objects. Each one serializes itself inside this table's stream.
		/// </summary>
		private Dictionary<int, game_daily_quest_info> tableInfo_ = new Dictionary<int, game_daily_quest_info>();
		public IObjectBase NewInstance()
		{
			return new game_daily_quest_table_info();
		}
		public IObjectBase Clone()
		{
			return new game_daily_quest_table_info(this);
		}
		public void Clear()
		{
			tableInfo_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			// Each entry costs 4 bytes for its int key plus its own encoded size. For example, two
			// entries of 26 bytes each give 4 + 8 + 52 = 64 bytes.
			int size = 0;
			size += 4;
			size += 4 * tableInfo_.Count;
			foreach (KeyValuePair<int, game_daily_quest_info> item in tableInfo_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_daily_quest_table_info)from);
		}
		public void CopyFrom(game_daily_quest_table_info from)
		{
			// This guard stops a self-copy from clearing the table before reading from it.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_daily_quest_table_info)from);
		}
		public void MergeFrom(game_daily_quest_table_info from)
		{
			// Each entry's object reference is stored as is, so after Clone or MergeFrom both
			// tables point to the same entry objects and a change through one shows in the other.
			if(from == this)
				return;
			foreach (KeyValuePair<int, game_daily_quest_info> p in from.GetTableInfo())
			{
				SetTableInfo(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint tableInfoCount = (uint) tableInfo_.Count;
			if(!Internal.Serialize(writer, tableInfoCount))
				return false;
			foreach (System.Collections.Generic.KeyValuePair<int, game_daily_quest_info> item in tableInfo_)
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
			// A new entry object is built for each key read, so decoded entries share nothing with
			// objects already in the table. A repeated key replaces the earlier entry.
			BinaryReader reader = new BinaryReader(stream);
			uint tableInfoCount = 0;
			if(!Internal.Deserialize(reader, out tableInfoCount))
				return false;
			for (uint i = 0; i < tableInfoCount; ++i)
			{
				int key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				game_daily_quest_info value = new game_daily_quest_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				SetTableInfo(key, value);
			}
			return true;
		}
		/// <summary>
		/// This returns the live dictionary and not a copy.
		/// </summary>
		public Dictionary<int, game_daily_quest_info> GetTableInfo()
		{
			return tableInfo_;
		}
		public bool GetTableInfo(int key, out game_daily_quest_info value)
		{
			return tableInfo_.TryGetValue(key, out value);
		}
		public void SetTableInfo(int key, game_daily_quest_info value)
		{
			tableInfo_[key] = value;
		}
}
}
