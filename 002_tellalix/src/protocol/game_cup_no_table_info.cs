/*
 * Holds a short-to-int table named cupNoTable_ with the same copy, merge, size and stream
 * operations as the other protocol tables. Serialize writes a UInt32 count followed by key-value
 * pairs, Deserialize reads that layout back through SetCupNoTable, and Size computes its length.
 * CopyFrom clears and then merges, and MergeFrom upserts each source entry.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class game_cup_no_table_info : IObjectBase
{
		public game_cup_no_table_info()
		{
		}
		public game_cup_no_table_info(game_cup_no_table_info from)
		{
			MergeFrom(from);
		}
		/// <summary>
		/// Static type identity shared by all instances.
		/// </summary>
		static private TypeInfo game_cup_no_table_infoTypeInfo_ = new TypeInfo(72441743, 1, "tellalix.protocol.game_cup_no_table_info");
		static public TypeInfo StaticTypeInfo()
		{
			return game_cup_no_table_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		/// <summary>
		/// Each value is an int, so copies made through MergeFrom are independent of the source.
		/// </summary>
		private Dictionary<short, int> cupNoTable_ = new Dictionary<short, int>();
		public IObjectBase NewInstance()
		{
			return new game_cup_no_table_info();
		}
		public IObjectBase Clone()
		{
			return new game_cup_no_table_info(this);
		}
		public void Clear()
		{
			cupNoTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int size = 0;
			// Four bytes for the count, two for each key and four for each value; five entries
			// take 4 + 10 + 20 = 34 bytes.
			size += 4;
			size += 2 * cupNoTable_.Count;
			size += 4 * cupNoTable_.Count;
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_cup_no_table_info)from);
		}
		public void CopyFrom(game_cup_no_table_info from)
		{
			// The self-check keeps Clear from emptying the source before the merge reads it.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_cup_no_table_info)from);
		}
		public void MergeFrom(game_cup_no_table_info from)
		{
			if(from == this)
				return;
			// Upsert only: keys missing from from are not removed here.
			foreach (KeyValuePair<short, int> p in from.GetCupNoTable())
			{
				SetCupNoTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			// Count first, then a key-value pair per entry, matching the read order in
			// Deserialize.
			uint cupNoTableCount = (uint) cupNoTable_.Count;
			if(!Internal.Serialize(writer, cupNoTableCount))
				return false;
			foreach (KeyValuePair<short, int> item in cupNoTable_)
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
			// Pairs are merged into the existing table; a repeated key in the stream ends up with
			// its last value.
			uint cupNoTableCount = 0;
			if(!Internal.Deserialize(reader, out cupNoTableCount))
				return false;
			// Iterates as many times as the stream's count says, returning false at the first
			// failed read.
			for (uint i = 0; i < cupNoTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				int value;
				if(!Internal.Deserialize(reader, out value))
					return false;
				SetCupNoTable(key, value);
			}
			return true;
		}
		public Dictionary<short, int> GetCupNoTable()
		{
			return cupNoTable_;
		}
		/// <summary>
		/// Use this overload when 0 is a meaningful stored value, since it reports whether the key
		/// exists.
		/// </summary>
		public bool GetCupNoTable(short key, out int value)
		{
			return cupNoTable_.TryGetValue(key, out value);
		}
		/// <summary>
		/// Returns 0 when the key is absent.
		/// </summary>
		public int GetCupNoTable(short key)
		{
			int value = 0;
			cupNoTable_.TryGetValue(key, out value);
			return value;
		}
		/// <summary>
		/// Inserts a new key or overwrites an existing one.
		/// </summary>
		public void SetCupNoTable(short key, int value)
		{
			cupNoTable_[key] = value;
		}
}
}
