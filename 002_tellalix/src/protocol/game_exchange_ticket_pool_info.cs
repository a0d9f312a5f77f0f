/*
 * Holds a short-to-int prop table and a short-keyed table of nested card-ratio objects, and moves
 * both to and from a binary stream. Each table is written as a uint count followed by its pairs,
 * props first. Deserialize must read them in that exact order. Size mirrors the layout byte by
 * byte. MergeFrom is the single copy path for CopyFrom, Clone and the copy constructor.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class game_exchange_ticket_pool_info : IObjectBase
{
		public game_exchange_ticket_pool_info()
		{
		}
		public game_exchange_ticket_pool_info(game_exchange_ticket_pool_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo game_exchange_ticket_pool_infoTypeInfo_ = new TypeInfo(244071391, 1, "tellalix.protocol.game_exchange_ticket_pool_info");
		static public TypeInfo StaticTypeInfo()
		{
			return game_exchange_ticket_pool_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		/// <summary>
		/// Both tables use short keys, and Size counts 2 bytes for each key.
		/// </summary>
		private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
		private Dictionary<short, game_card_ratio_info> cardRatioTable_ = new Dictionary<short, game_card_ratio_info>();
		public IObjectBase NewInstance()
		{
			return new game_exchange_ticket_pool_info();
		}
		public IObjectBase Clone()
		{
			return new game_exchange_ticket_pool_info(this);
		}
		public void Clear()
		{
			propTable_.Clear();
			cardRatioTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			// The props cost a 4-byte count plus 6 bytes per entry. The ratio table costs a 4-byte
			// count, 2 bytes per key and each nested object's own size. Two props and one 10-byte
			// ratio give 4 + 12 + 4 + 2 + 10 = 32 bytes.
			int size = 0;
			size += 4;
			size += 2 * propTable_.Count;
			size += 4 * propTable_.Count;
			size += 4;
			size += 2 * cardRatioTable_.Count;
			foreach (KeyValuePair<short, game_card_ratio_info> item in cardRatioTable_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_exchange_ticket_pool_info)from);
		}
		public void CopyFrom(game_exchange_ticket_pool_info from)
		{
			// Skipping a self-copy avoids emptying both tables before the merge reads them.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_exchange_ticket_pool_info)from);
		}
		public void MergeFrom(game_exchange_ticket_pool_info from)
		{
			// Int props are copied by value, but ratio objects are stored by reference. A Clone
			// therefore shares its ratio entries with the original.
			if(from == this)
				return;
			foreach (KeyValuePair<short, int> p in from.GetPropTable())
			{
				SetPropTable(p.Key, p.Value);
			}
			foreach (KeyValuePair<short, game_card_ratio_info> p in from.GetCardRatioTable())
			{
				SetCardRatioTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			// The writer stays undisposed so the caller's stream remains open. Any failed write
			// returns false at once.
			BinaryWriter writer = new BinaryWriter(stream);
			uint propTableCount = (uint) propTable_.Count;
			if(!Internal.Serialize(writer, propTableCount))
				return false;
			foreach (System.Collections.Generic.KeyValuePair<short, int> item in propTable_)
			{
				if(!Internal.Serialize(writer, item.Key))
					return false;
				if(!Internal.Serialize(writer, item.Value))
					return false;
			}
			uint cardRatioTableCount = (uint) cardRatioTable_.Count;
			if(!Internal.Serialize(writer, cardRatioTableCount))
				return false;
			foreach (System.Collections.Generic.KeyValuePair<short, game_card_ratio_info> item in cardRatioTable_)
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
			// Nothing is cleared before reading, so decoded entries merge into the current tables.
			// Each ratio entry is decoded into a fresh object. On failure, the pairs read so far
			// remain.
			BinaryReader reader = new BinaryReader(stream);
			uint propTableCount = 0;
			if(!Internal.Deserialize(reader, out propTableCount))
				return false;
			for (uint i = 0; i < propTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				int value;
				if(!Internal.Deserialize(reader, out value))
					return false;
				SetPropTable(key, value);
			}
			uint cardRatioTableCount = 0;
			if(!Internal.Deserialize(reader, out cardRatioTableCount))
				return false;
			for (uint i = 0; i < cardRatioTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				game_card_ratio_info value = new game_card_ratio_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				SetCardRatioTable(key, value);
			}
			return true;
		}
		public Dictionary<short, int> GetPropTable()
		{
			return propTable_;
		}
		public bool GetPropTable(short key, out int value)
		{
			return propTable_.TryGetValue(key, out value);
		}
		public int GetPropTable(short key)
		{
			// A missing key yields 0, just like a stored 0. The bool overload reports whether the
			// key exists.
			int value = (int)0;
			propTable_.TryGetValue(key, out value);
			return value;
		}
		public void SetPropTable(short key, int value)
		{
			propTable_[key] = value;
		}
		/// <summary>
		/// Callers get the live dictionary, and edits through it affect this object.
		/// </summary>
		public Dictionary<short, game_card_ratio_info> GetCardRatioTable()
		{
			return cardRatioTable_;
		}
		public bool GetCardRatioTable(short key, out game_card_ratio_info value)
		{
			return cardRatioTable_.TryGetValue(key, out value);
		}
		public void SetCardRatioTable(short key, game_card_ratio_info value)
		{
			cardRatioTable_[key] = value;
		}
}
}
