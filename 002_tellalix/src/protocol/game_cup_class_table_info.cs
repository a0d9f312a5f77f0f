using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	/// <summary>
	/// Outer table mapping short keys to game_cup_class_info objects, each of which in turn maps
	/// short keys to game_cup_info objects. Serialize writes a UInt32 count, then each key followed
	/// by its nested object, so the whole tree is written depth-first. Deserialize creates a new
	/// game_cup_class_info for each entry and fills it through Internal.Deserialize. MergeFrom and
	/// CopyFrom copy only the outer references, so inner tables stay shared with the source.
	/// </summary>
	public class game_cup_class_table_info : IObjectBase
{
		public game_cup_class_table_info()
		{
		}
		/// <summary>
		/// The new table holds the same game_cup_class_info instances as from; changes to their cup
		/// tables show through both.
		/// </summary>
		public game_cup_class_table_info(game_cup_class_table_info from)
		{
			MergeFrom(from);
		}
		/// <summary>
		/// Shared, static type identity returned by StaticTypeInfo and RuntimeTypeInfo.
		/// </summary>
		static private TypeInfo game_cup_class_table_infoTypeInfo_ = new TypeInfo(168417535, 1, "tellalix.protocol.game_cup_class_table_info");
		static public TypeInfo StaticTypeInfo()
		{
			return game_cup_class_table_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		/// <summary>
		/// Keyed by short; values are game_cup_class_info references owned jointly with any table
		/// they were merged from.
		/// </summary>
		private Dictionary<short, game_cup_class_info> classTable_ = new Dictionary<short, game_cup_class_info>();
		public IObjectBase NewInstance()
		{
			return new game_cup_class_table_info();
		}
		/// <summary>
		/// Clone copies only the outer table, so it shares the inner class objects with the source.
		/// </summary>
		public IObjectBase Clone()
		{
			return new game_cup_class_table_info(this);
		}
		/// <summary>
		/// Drops only the outer entries; the inner objects are not cleared.
		/// </summary>
		public void Clear()
		{
			classTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int size = 0;
			size += 4;
			// Two bytes per key; the values' sizes, which include their own nested tables, are
			// added in the loop below.
			size += 2 * classTable_.Count;
			foreach (KeyValuePair<short, game_cup_class_info> item in classTable_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_cup_class_table_info)from);
		}
		public void CopyFrom(game_cup_class_table_info from)
		{
			// Prevents Clear from emptying the source before it is merged.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_cup_class_table_info)from);
		}
		public void MergeFrom(game_cup_class_table_info from)
		{
			if(from == this)
				return;
			// Each source class object replaces the reference under its key here; classes are not
			// merged recursively.
			foreach (KeyValuePair<short, game_cup_class_info> p in from.GetClassTable())
			{
				SetClassTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			// Writes the count, then each key followed by its nested object, the order Deserialize
			// reads them in.
			uint classTableCount = (uint) classTable_.Count;
			if(!Internal.Serialize(writer, classTableCount))
				return false;
			foreach (KeyValuePair<short, game_cup_class_info> item in classTable_)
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
			// Read entries are added to the existing table, not substituted for it, and a repeated
			// key keeps the last object read.
			uint classTableCount = 0;
			if(!Internal.Deserialize(reader, out classTableCount))
				return false;
			for (uint i = 0; i < classTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				// A fresh object for each entry keeps decoded classes independent of one another.
				game_cup_class_info value = new game_cup_class_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				SetClassTable(key, value);
			}
			return true;
		}
		/// <summary>
		/// Exposes the live dictionary, so callers can edit the table in place.
		/// </summary>
		public Dictionary<short, game_cup_class_info> GetClassTable()
		{
			return classTable_;
		}
		public bool GetClassTable(short key, out game_cup_class_info value)
		{
			return classTable_.TryGetValue(key, out value);
		}
		public void SetClassTable(short key, game_cup_class_info value)
		{
			classTable_[key] = value;
		}
}
}
