/*
 * Keeps a table from short keys to int values and provides the IObjectBase operations on it. Size
 * is fixed per entry since both key and value are plain numbers, and Serialize writes a uint count
 * followed by every key and value. Deserialize reads them back through SetItemTable, while the
 * copy constructor, Clone and CopyFrom all funnel into MergeFrom. This table is the value type
 * inside the reward tables in this group.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class game_item_info : IObjectBase
{
		public game_item_info()
		{
		}
		public game_item_info(game_item_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo game_item_infoTypeInfo_ = new TypeInfo(115633343, 1, "tellalix.protocol.game_item_info");
		static public TypeInfo StaticTypeInfo()
		{
			return game_item_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		/// <summary>
		/// Each short key holds one int; a later set overwrites.
		/// </summary>
		private Dictionary<short, int> itemTable_ = new Dictionary<short, int>();
		public IObjectBase NewInstance()
		{
			return new game_item_info();
		}
		public IObjectBase Clone()
		{
			return new game_item_info(this);
		}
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
			// 4 for the count, then 6 per entry (2 key + 4 value); five entries give 4 + 10 + 20 =
			// 34.
			size += 4;
			size += 2 * itemTable_.Count;
			size += 4 * itemTable_.Count;
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_item_info)from);
		}
		public void CopyFrom(game_item_info from)
		{
			// Returning on self avoids Clear wiping the source before the merge.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_item_info)from);
		}
		public void MergeFrom(game_item_info from)
		{
			if(from == this)
				return;
			foreach (KeyValuePair<short, int> p in from.GetItemTable())
			{
				SetItemTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint itemTableCount = (uint) itemTable_.Count;
			if(!Internal.Serialize(writer, itemTableCount))
				return false;
			// Returns false at the first write that fails, with earlier pairs already written.
			foreach (KeyValuePair<short, int> item in itemTable_)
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
			uint itemTableCount = 0;
			if(!Internal.Deserialize(reader, out itemTableCount))
				return false;
			// Does not clear first, so decoded pairs merge into existing ones; a zero count
			// changes nothing.
			for (uint i = 0; i < itemTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				int value;
				if(!Internal.Deserialize(reader, out value))
					return false;
				SetItemTable(key, value);
			}
			return true;
		}
		public Dictionary<short, int> GetItemTable()
		{
			return itemTable_;
		}
		public bool GetItemTable(short key, out int value)
		{
			return itemTable_.TryGetValue(key, out value);
		}
		/// <summary>
		/// Reports 0 for an absent key, which is indistinguishable from a stored 0.
		/// </summary>
		public int GetItemTable(short key)
		{
			int value = 0;
			itemTable_.TryGetValue(key, out value);
			return value;
		}
		public void SetItemTable(short key, int value)
		{
			itemTable_[key] = value;
		}
}
}
