/*
 * Maps short keys to game_item_info objects and writes them as a UInt32 count followed by each key
 * and its item's serialized form. Deserialize creates a new game_item_info for each entry, fills
 * it through Internal.Deserialize, and stores it with SetItemTable. MergeFrom and CopyFrom copy
 * references, so tables produced from one another hold the same item instances. Size adds 4 for
 * the count, 2 per key, and each item's reported size.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class game_daily_reward_table_info : IObjectBase
{
		public game_daily_reward_table_info()
		{
		}
		/// <summary>
		/// The copy shares its game_item_info objects with from, so editing an item through either
		/// table changes both.
		/// </summary>
		public game_daily_reward_table_info(game_daily_reward_table_info from)
		{
			MergeFrom(from);
		}
		/// <summary>
		/// Static type identity returned by both type accessors.
		/// </summary>
		static private TypeInfo game_daily_reward_table_infoTypeInfo_ = new TypeInfo(183061551, 1, "tellalix.protocol.game_daily_reward_table_info");
		static public TypeInfo StaticTypeInfo()
		{
			return game_daily_reward_table_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		/// <summary>
		/// Holds item references that may also be held by tables this one was merged from or into.
		/// </summary>
		private Dictionary<short, game_item_info> itemTable_ = new Dictionary<short, game_item_info>();
		public IObjectBase NewInstance()
		{
			return new game_daily_reward_table_info();
		}
		public IObjectBase Clone()
		{
			return new game_daily_reward_table_info(this);
		}
		/// <summary>
		/// Only the dictionary entries are removed; the item objects themselves are not reset.
		/// </summary>
		public void Clear()
		{
			itemTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int size = 0;
			// Four bytes for the count and two per key, plus each item's own size; two items
			// reporting 8 bytes each give 4 + 4 + 16 = 24.
			size += 4;
			size += 2 * itemTable_.Count;
			foreach (KeyValuePair<short, game_item_info> item in itemTable_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_daily_reward_table_info)from);
		}
		public void CopyFrom(game_daily_reward_table_info from)
		{
			// Prevents Clear from erasing the source table before it is merged.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_daily_reward_table_info)from);
		}
		public void MergeFrom(game_daily_reward_table_info from)
		{
			if(from == this)
				return;
			// Each source item reference replaces whatever is stored under the same key here.
			foreach (KeyValuePair<short, game_item_info> p in from.GetItemTable())
			{
				SetItemTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			// Writes each key immediately before its item, the order Deserialize reads them back
			// in.
			uint itemTableCount = (uint) itemTable_.Count;
			if(!Internal.Serialize(writer, itemTableCount))
				return false;
			foreach (KeyValuePair<short, game_item_info> item in itemTable_)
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
			// Decoded entries are added to the current table, and a failure leaves the entries
			// read before it.
			uint itemTableCount = 0;
			if(!Internal.Deserialize(reader, out itemTableCount))
				return false;
			for (uint i = 0; i < itemTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				// Each entry gets a fresh item, and it is stored only if its deserialization
				// succeeds.
				game_item_info value = new game_item_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				SetItemTable(key, value);
			}
			return true;
		}
		/// <summary>
		/// Returns the live dictionary, so changes through it affect this object directly.
		/// </summary>
		public Dictionary<short, game_item_info> GetItemTable()
		{
			return itemTable_;
		}
		/// <summary>
		/// On a miss, returns false and sets value to null.
		/// </summary>
		public bool GetItemTable(short key, out game_item_info value)
		{
			return itemTable_.TryGetValue(key, out value);
		}
		public void SetItemTable(short key, game_item_info value)
		{
			itemTable_[key] = value;
		}
}
}
