/*
 * Holds a table of int values keyed by short and writes it to or reads it from a binary stream for
 * the Wave object framework. Every entry has a fixed size, so Size needs no loop: the layout is a
 * uint count followed by a 2-byte key and a 4-byte value per entry. Serialize and Deserialize use
 * that same order. MergeFrom, reached from the copy constructor, Clone and CopyFrom, unions the
 * source's entries into this table, and source values win on shared keys.
 */
using System.Collections.Generic;
using System.IO;

using tellalix.protocol;

using SpringCat.NET.Wave;


namespace tellalix.protocol
{
	public class player_card_coin_shop_info : IObjectBase
	{
		public player_card_coin_shop_info()
		{}
		
		public player_card_coin_shop_info(player_card_coin_shop_info from)
		{
			MergeFrom(from);
		}
		
		private static SpringCat.NET.Wave.TypeInfo player_card_coin_shop_infoTypeInfo_ =
			new SpringCat.NET.Wave.TypeInfo((uint) 36325375, 1, "tellalix.protocol.player_card_coin_shop_info");
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return player_card_coin_shop_infoTypeInfo_;
		}
		
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new player_card_coin_shop_info();
		}
		
		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new player_card_coin_shop_info(this);
		}
		
		public void Clear()
		{
			propTable_.Clear();
		}
		
		public bool Initialized()
		{
			return true;
		}
		
		public int Size()
		{ 
			int dataSize = 0;
			dataSize += 4; // propTable_.size(...)
			const int propTableFixed = sizeof(short)
				   	 + sizeof(int);
			// For three entries this gives 4 + 6 * 3 = 22 bytes, and an empty table still costs
			// the 4-byte count.
			dataSize +=  propTableFixed * propTable_.Count; 
			return dataSize;
		}
		
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_card_coin_shop_info) from);
		}
		
		public void CopyFrom(player_card_coin_shop_info from)
		{
			// Early exit on self-assignment.
			if (from == this) return;
		
			Clear();
			MergeFrom(from);
		}
		
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_card_coin_shop_info) from);
		}
		
		public void MergeFrom(player_card_coin_shop_info from)
		{
			// Early exit on self-assignment.
			if (from == this) return;

			foreach (KeyValuePair<short,int> kvp in from.GetPropTable())
			{
				SetPropTable(kvp.Key, kvp.Value);
			}
		}
		
		public bool Serialize(Stream stream)
		{
			var binWriter = new BinaryWriter(stream);
			uint count = 0;

			//propTable_
			count = (uint) propTable_.Count;
			if (!SpringCat.NET.Wave.Internal.Serialize(binWriter, count)) return false;
			foreach (KeyValuePair<short,int> kvp in propTable_)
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

			//propTable_
			count = 0;
			// Entries merge onto the current contents rather than replacing them, and a false
			// return leaves the entries read before the failure in the table.
			if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, out count)) return false;
			for (uint i1 = 0; i1 < count; ++i1)
			{
				short key=default(short);
				if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, out key)) return false;
				int value=default(int);
				if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, out value)) return false;
				SetPropTable(key, value);
			}
			return true;
		}
		public Dictionary<short,int> GetPropTable()
		{
			return propTable_;
		}
		
		public bool GetPropTable(short key, out int value)
		{
			return propTable_.TryGetValue(key, out value);	
		}
		
		/// <summary>
		/// A missing key yields 0, the same as a stored 0, so use the out overload when the two
		/// must be told apart.
		/// </summary>
		public int GetPropTable(short key)
		{
			int value=default(int);
			propTable_.TryGetValue(key, out value);
			return value;
		}
		
		public void SetPropTable(short key, int value)
		{
			propTable_[key] = value;
		}


		private Dictionary<short,int> propTable_ = new Dictionary<short,int>();
	}
}
