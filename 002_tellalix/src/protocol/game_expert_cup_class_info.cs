/*
 * Keeps a table from short keys to game_expert_cup_info objects and gives it the IObjectBase
 * operations: copy, merge, size estimate and binary round trip. Serialize writes a uint entry
 * count, then each key followed by its nested value, and Deserialize reads them back in the same
 * order through SetExpertCupTable. The copy constructor, Clone and CopyFrom all end in MergeFrom,
 * which copies references, so the nested cup objects are shared with the source.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class game_expert_cup_class_info : IObjectBase
{
		public game_expert_cup_class_info()
		{
		}
		public game_expert_cup_class_info(game_expert_cup_class_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo game_expert_cup_class_infoTypeInfo_ = new TypeInfo(252213199, 1, "tellalix.protocol.game_expert_cup_class_info");
		static public TypeInfo StaticTypeInfo()
		{
			return game_expert_cup_class_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		/// <summary>
		/// A key appears once; setting an existing key replaces its value.
		/// </summary>
		private Dictionary<short, game_expert_cup_info> expertCupTable_ = new Dictionary<short, game_expert_cup_info>();
		public IObjectBase NewInstance()
		{
			return new game_expert_cup_class_info();
		}
		public IObjectBase Clone()
		{
			return new game_expert_cup_class_info(this);
		}
		public void Clear()
		{
			expertCupTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int size = 0;
			// 4 for the uint count, 2 per short key, then each value's nested size: two entries
			// measuring 10 each give 4 + 4 + 20 = 28.
			size += 4;
			size += 2 * expertCupTable_.Count;
			foreach (KeyValuePair<short, game_expert_cup_info> item in expertCupTable_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_expert_cup_class_info)from);
		}
		public void CopyFrom(game_expert_cup_class_info from)
		{
			// Without this guard, Clear would empty the source before MergeFrom reads it.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_expert_cup_class_info)from);
		}
		public void MergeFrom(game_expert_cup_class_info from)
		{
			if(from == this)
				return;
			foreach (KeyValuePair<short, game_expert_cup_info> p in from.GetExpertCupTable())
			{
				SetExpertCupTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint expertCupTableCount = (uint) expertCupTable_.Count;
			if(!Internal.Serialize(writer, expertCupTableCount))
				return false;
			// Pairs go out in dictionary enumeration order; a failed write returns false with
			// earlier bytes already in the stream.
			foreach (KeyValuePair<short, game_expert_cup_info> item in expertCupTable_)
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
			uint expertCupTableCount = 0;
			if(!Internal.Deserialize(reader, out expertCupTableCount))
				return false;
			// Nothing is cleared first, so decoded pairs land over existing entries; a repeated
			// key keeps its last value.
			for (uint i = 0; i < expertCupTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				// A new object per entry, so decoded values are never shared.
				game_expert_cup_info value = new game_expert_cup_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				SetExpertCupTable(key, value);
			}
			return true;
		}
		/// <summary>
		/// Returns the live dictionary, so edits through it change what Size and Serialize see.
		/// </summary>
		public Dictionary<short, game_expert_cup_info> GetExpertCupTable()
		{
			return expertCupTable_;
		}
		public bool GetExpertCupTable(short key, out game_expert_cup_info value)
		{
			return expertCupTable_.TryGetValue(key, out value);
		}
		public void SetExpertCupTable(short key, game_expert_cup_info value)
		{
			expertCupTable_[key] = value;
		}
}
}
