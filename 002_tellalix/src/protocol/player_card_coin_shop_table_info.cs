/*
 * Holds a table of player_card_coin_shop_info objects keyed by short and moves it to and from a
 * binary stream for the Wave object framework. The wire layout is a uint count followed by, for
 * each entry, a short key and the nested object's own serialized form. Serialize, Deserialize and
 * Size must agree on that layout. MergeFrom, used by the copy constructor, Clone and CopyFrom,
 * adds the source's nested objects by reference, so a copy and its source share them.
 */
using System.Collections.Generic;
using System.IO;

using tellalix.protocol;

using SpringCat.NET.Wave;


namespace tellalix.protocol
{
	public class player_card_coin_shop_table_info : IObjectBase
	{
		public player_card_coin_shop_table_info()
		{}
		
		public player_card_coin_shop_table_info(player_card_coin_shop_table_info from)
		{
			MergeFrom(from);
		}
		
		private static SpringCat.NET.Wave.TypeInfo player_card_coin_shop_table_infoTypeInfo_ =
			new SpringCat.NET.Wave.TypeInfo((uint) 10264591, 1, "tellalix.protocol.player_card_coin_shop_table_info");
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return player_card_coin_shop_table_infoTypeInfo_;
		}
		
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new player_card_coin_shop_table_info();
		}
		
		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new player_card_coin_shop_table_info(this);
		}
		
		public void Clear()
		{
			coinShopTable_.Clear();
		}
		
		public bool Initialized()
		{
			return true;
		}
		
		public int Size()
		{ 
			int dataSize = 0;
			// Each entry costs its 2-byte key plus whatever Internal.Size reports for the nested
			// object, so an empty table measures 4 bytes.
			dataSize += 4; // coinShopTable_.size(...)
			const int coinShopTableFixed = sizeof(short);
			dataSize += coinShopTableFixed * coinShopTable_.Count; 
			foreach (KeyValuePair<short,player_card_coin_shop_info> kvp in coinShopTable_)
			{
				dataSize += SpringCat.NET.Wave.Internal.Size(kvp.Value);
			}	
			return dataSize;
		}
		
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_card_coin_shop_table_info) from);
		}
		
		public void CopyFrom(player_card_coin_shop_table_info from)
		{
			// Early exit on self-assignment.
			if (from == this) return;
		
			// Clear runs only after the self check, because clearing first would leave nothing in
			// the source to merge.
			Clear();
			MergeFrom(from);
		}
		
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_card_coin_shop_table_info) from);
		}
		
		public void MergeFrom(player_card_coin_shop_table_info from)
		{
			// Early exit on self-assignment.
			if (from == this) return;

			foreach (KeyValuePair<short,player_card_coin_shop_info> kvp in from.GetCoinShopTable())
			{
				SetCoinShopTable(kvp.Key, kvp.Value);
			}
		}
		
		public bool Serialize(Stream stream)
		{
			var binWriter = new BinaryWriter(stream);
			uint count = 0;

			//coinShopTable_
			count = (uint) coinShopTable_.Count;
			if (!SpringCat.NET.Wave.Internal.Serialize(binWriter, count)) return false;
			foreach (KeyValuePair<short,player_card_coin_shop_info> kvp in coinShopTable_)
			{
				if (!SpringCat.NET.Wave.Internal.Serialize(binWriter, kvp.Key)) return false;
				if (!SpringCat.NET.Wave.Internal.Serialize(binWriter, kvp.Value)) return false;
			}
			return true;
		}
		
		public bool Deserialize(Stream stream)
		{
			var binReader = new BinaryReader(stream);
			uint count = 0;

			//coinShopTable_
			count = 0;
			if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, out count)) return false;
			for (uint i1 = 0; i1 < count; ++i1)
			{
				short key=default(short);
				if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, out key)) return false;
				// A fresh object is made for each entry so that each key gets its own instance,
				// and Deserialize fills it from the stream.
				player_card_coin_shop_info value=new player_card_coin_shop_info();
				if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, value)) return false;
				// Duplicate keys in the stream overwrite earlier ones, and entries present before
				// the call are kept.
				SetCoinShopTable(key, value);
			}
			return true;
		}
		public Dictionary<short,player_card_coin_shop_info> GetCoinShopTable()
		{
			return coinShopTable_;
		}
		
		/// <summary>
		/// Returns false and sets value to null when the key is absent.
		/// </summary>
		public bool GetCoinShopTable(short key, out player_card_coin_shop_info value)
		{
			return coinShopTable_.TryGetValue(key, out value);	
		}
		
		public void SetCoinShopTable(short key, player_card_coin_shop_info value)
		{
			coinShopTable_[key] = value;
		}


		private Dictionary<short,player_card_coin_shop_info> coinShopTable_ = new Dictionary<short,player_card_coin_shop_info>();
	}
}
