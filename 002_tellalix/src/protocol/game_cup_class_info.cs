/*
 * Maps short keys to game_cup_info objects, with copy, merge, size and stream round-trip support.
 * The stream layout is a UInt32 count followed by each key and the nested object's serialized
 * form. Merging and copying store the source's references, so clones share their game_cup_info
 * objects, while Deserialize builds a new game_cup_info for each entry.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class game_cup_class_info : IObjectBase
{
		public game_cup_class_info()
		{
		}
		public game_cup_class_info(game_cup_class_info from)
		{
			MergeFrom(from);
		}
		/// <summary>
		/// Returned by both StaticTypeInfo and RuntimeTypeInfo, so every instance reports the same
		/// type identity.
		/// </summary>
		static private TypeInfo game_cup_class_infoTypeInfo_ = new TypeInfo(190807919, 1, "tellalix.protocol.game_cup_class_info");
		static public TypeInfo StaticTypeInfo()
		{
			return game_cup_class_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		/// <summary>
		/// Starts empty; entries are added only through SetCupTable, MergeFrom, Deserialize or the
		/// live dictionary returned by GetCupTable.
		/// </summary>
		private Dictionary<short, game_cup_info> cupTable_ = new Dictionary<short, game_cup_info>();
		public IObjectBase NewInstance()
		{
			return new game_cup_class_info();
		}
		public IObjectBase Clone()
		{
			return new game_cup_class_info(this);
		}
		public void Clear()
		{
			cupTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int size = 0;
			// Four for the uint count and two per short key, plus each value's own size; one entry
			// whose value reports 16 bytes gives 4 + 2 + 16 = 22.
			size += 4;
			size += 2 * cupTable_.Count;
			foreach (KeyValuePair<short, game_cup_info> item in cupTable_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_cup_class_info)from);
		}
		public void CopyFrom(game_cup_class_info from)
		{
			// A self-copy would otherwise Clear the very table it is about to read.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_cup_class_info)from);
		}
		public void MergeFrom(game_cup_class_info from)
		{
			if(from == this)
				return;
			// Upserts by key, so existing keys absent from from survive the merge.
			foreach (KeyValuePair<short, game_cup_info> p in from.GetCupTable())
			{
				SetCupTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			// The Count cannot be negative, so the uint cast keeps its value; the loop then writes
			// each key before its value.
			uint cupTableCount = (uint) cupTable_.Count;
			if(!Internal.Serialize(writer, cupTableCount))
				return false;
			foreach (KeyValuePair<short, game_cup_info> item in cupTable_)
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
			// Does not clear the table, so decoded entries are added to what is already there; a
			// failed read leaves earlier entries in place.
			uint cupTableCount = 0;
			if(!Internal.Deserialize(reader, out cupTableCount))
				return false;
			for (uint i = 0; i < cupTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				// Each entry gets its own instance, stored only if Internal.Deserialize succeeds.
				game_cup_info value = new game_cup_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				SetCupTable(key, value);
			}
			return true;
		}
		/// <summary>
		/// The caller receives the live dictionary, not a snapshot.
		/// </summary>
		public Dictionary<short, game_cup_info> GetCupTable()
		{
			return cupTable_;
		}
		public bool GetCupTable(short key, out game_cup_info value)
		{
			return cupTable_.TryGetValue(key, out value);
		}
		public void SetCupTable(short key, game_cup_info value)
		{
			cupTable_[key] = value;
		}
}
}
