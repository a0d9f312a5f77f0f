/*
 * Maps short keys to nested ticket-pool objects and serializes them as a uint count followed by
 * key and object pairs. Deserialize consumes that same layout, and Size predicts its length.
 * Merging and copying store the source's entry objects by reference.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class game_exchange_ticket_pool_table_info : IObjectBase
{
		public game_exchange_ticket_pool_table_info()
		{
		}
		public game_exchange_ticket_pool_table_info(game_exchange_ticket_pool_table_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo game_exchange_ticket_pool_table_infoTypeInfo_ = new TypeInfo(205167727, 1, "tellalix.protocol.game_exchange_ticket_pool_table_info");
		static public TypeInfo StaticTypeInfo()
		{
			return game_exchange_ticket_pool_table_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		/// <summary>
		/// Every value is a ticket-pool object holding its own prop and ratio tables.
		/// </summary>
		private Dictionary<short, game_exchange_ticket_pool_info> tableInfo_ = new Dictionary<short, game_exchange_ticket_pool_info>();
		public IObjectBase NewInstance()
		{
			return new game_exchange_ticket_pool_table_info();
		}
		public IObjectBase Clone()
		{
			return new game_exchange_ticket_pool_table_info(this);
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
			// Each entry costs 2 bytes for its short key plus the nested object's size. For
			// example, one 32-byte pool gives 4 + 2 + 32 = 38 bytes.
			int size = 0;
			size += 4;
			size += 2 * tableInfo_.Count;
			foreach (KeyValuePair<short, game_exchange_ticket_pool_info> item in tableInfo_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_exchange_ticket_pool_table_info)from);
		}
		public void CopyFrom(game_exchange_ticket_pool_table_info from)
		{
			// Without this guard, a self-copy would clear the table first and then merge in
			// nothing.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_exchange_ticket_pool_table_info)from);
		}
		public void MergeFrom(game_exchange_ticket_pool_table_info from)
		{
			// Entries are shared and not duplicated, so editing a pool in a cloned table also
			// edits it in the source.
			if(from == this)
				return;
			foreach (KeyValuePair<short, game_exchange_ticket_pool_info> p in from.GetTableInfo())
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
			foreach (System.Collections.Generic.KeyValuePair<short, game_exchange_ticket_pool_info> item in tableInfo_)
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
			// Each key gets a freshly built pool object decoded from the stream. The existing
			// contents are kept, and a repeated key is overwritten.
			BinaryReader reader = new BinaryReader(stream);
			uint tableInfoCount = 0;
			if(!Internal.Deserialize(reader, out tableInfoCount))
				return false;
			for (uint i = 0; i < tableInfoCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				game_exchange_ticket_pool_info value = new game_exchange_ticket_pool_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				SetTableInfo(key, value);
			}
			return true;
		}
		/// <summary>
		/// This exposes the live dictionary backing this table.
		/// </summary>
		public Dictionary<short, game_exchange_ticket_pool_info> GetTableInfo()
		{
			return tableInfo_;
		}
		public bool GetTableInfo(short key, out game_exchange_ticket_pool_info value)
		{
			return tableInfo_.TryGetValue(key, out value);
		}
		public void SetTableInfo(short key, game_exchange_ticket_pool_info value)
		{
			tableInfo_[key] = value;
		}
}
}
