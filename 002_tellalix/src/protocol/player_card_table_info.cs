/*
 * Keeps player_card_info objects by short key and streams them as a uint count followed by key,
 * nested card pairs. Serialize and Deserialize walk the entries in step and stop with false at the
 * first failing call, and Deserialize allocates one new player_card_info per entry. Copy clears
 * and then merges. Merging stores source references, so both tables point at the same nested
 * cards.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class player_card_table_info : IObjectBase
{
		public player_card_table_info()
		{
		}
		public player_card_table_info(player_card_table_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo player_card_table_infoTypeInfo_ = new TypeInfo(253526687, 1, "tellalix.protocol.player_card_table_info");
		static public TypeInfo StaticTypeInfo()
		{
			return player_card_table_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		private Dictionary<short, player_card_info> cardTable_ = new Dictionary<short, player_card_info>();
		public IObjectBase NewInstance()
		{
			return new player_card_table_info();
		}
		public IObjectBase Clone()
		{
			return new player_card_table_info(this);
		}
		public void Clear()
		{
			cardTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int size = 0;
			size += 4;
			size += 2 * cardTable_.Count;
			// Each entry costs 2 bytes of key plus the nested card's size as Internal.Size reports
			// it; the 4 before that is the count.
			foreach (KeyValuePair<short, player_card_info> item in cardTable_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_card_table_info)from);
		}
		public void CopyFrom(player_card_table_info from)
		{
			if(from == this)
				return;
			// Clear runs first, so keys missing from the source do not survive the copy.
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_card_table_info)from);
		}
		public void MergeFrom(player_card_table_info from)
		{
			if(from == this)
				return;
			foreach (KeyValuePair<short, player_card_info> p in from.GetCardTable())
			{
				SetCardTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			// The count goes first so a reader knows how many pairs follow.
			uint cardTableCount = (uint) cardTable_.Count;
			if(!Internal.Serialize(writer, cardTableCount))
				return false;
			foreach (KeyValuePair<short, player_card_info> item in cardTable_)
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
			uint cardTableCount = 0;
			if(!Internal.Deserialize(reader, out cardTableCount))
				return false;
			for (uint i = 0; i < cardTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				// Each entry gets its own object; reusing one would make every key point at the
				// last card read.
				player_card_info value = new player_card_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				SetCardTable(key, value);
			}
			return true;
		}
		public Dictionary<short, player_card_info> GetCardTable()
		{
			return cardTable_;
		}
		/// <summary>
		/// Returns false and a null value when the key is absent.
		/// </summary>
		public bool GetCardTable(short key, out player_card_info value)
		{
			return cardTable_.TryGetValue(key, out value);
		}
		public void SetCardTable(short key, player_card_info value)
		{
			cardTable_[key] = value;
		}
}
}
