/*
 * Holds a table of player_car_collection_info objects keyed by short and moves it to and from a
 * binary stream for the Wave object framework. Serialize writes a uint entry count followed by
 * each key and value, and Deserialize reads that same layout back, so the two must change
 * together. Size predicts the byte count of that layout. The copy constructor, Clone and CopyFrom
 * all copy through MergeFrom, which puts the source's value objects into this table without
 * cloning them.
 */
using System.Collections.Generic;
using System.IO;

using tellalix.protocol;

using SpringCat.NET.Wave;


namespace tellalix.protocol
{
	public class player_car_brand_collection_info : IObjectBase
	{
		public player_car_brand_collection_info()
		{}
		
		/// <summary>
		/// Entries are added by MergeFrom, so the new object holds the same value objects as the
		/// source rather than copies.
		/// </summary>
		public player_car_brand_collection_info(player_car_brand_collection_info from)
		{
			MergeFrom(from);
		}
		
		private static SpringCat.NET.Wave.TypeInfo player_car_brand_collection_infoTypeInfo_ =
			new SpringCat.NET.Wave.TypeInfo((uint) 77945039, 1, "tellalix.protocol.player_car_brand_collection_info");
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return player_car_brand_collection_infoTypeInfo_;
		}
		
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new player_car_brand_collection_info();
		}
		
		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new player_car_brand_collection_info(this);
		}
		
		public void Clear()
		{
			carBrandTable_.Clear();
		}
		
		public bool Initialized()
		{
			return true;
		}
		
		public int Size()
		{ 
			int dataSize = 0;
			// This is the uint count prefix. Each entry then adds a 2-byte key plus the value's
			// own size, so two entries whose values measure 10 and 14 bytes give 4 + 2*2 + 10 + 14
			// = 32.
			dataSize += 4; // carBrandTable_.size(...)
			const int carBrandTableFixed = sizeof(short);
			dataSize += carBrandTableFixed * carBrandTable_.Count; 
			foreach (KeyValuePair<short,player_car_collection_info> kvp in carBrandTable_)
			{
				dataSize += SpringCat.NET.Wave.Internal.Size(kvp.Value);
			}	
			return dataSize;
		}
		
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_car_brand_collection_info) from);
		}
		
		public void CopyFrom(player_car_brand_collection_info from)
		{
			// Early exit on self-assignment.
			if (from == this) return;
		
			// Without the self check above, Clear would empty the source table before MergeFrom
			// could read it.
			Clear();
			MergeFrom(from);
		}
		
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_car_brand_collection_info) from);
		}
		
		public void MergeFrom(player_car_brand_collection_info from)
		{
			// Early exit on self-assignment.
			if (from == this) return;

			foreach (KeyValuePair<short,player_car_collection_info> kvp in from.GetCarBrandTable())
			{
				SetCarBrandTable(kvp.Key, kvp.Value);
			}
		}
		
		public bool Serialize(Stream stream)
		{
			var binWriter = new BinaryWriter(stream);
			uint count = 0;

			//carBrandTable_
			count = (uint) carBrandTable_.Count;
			if (!SpringCat.NET.Wave.Internal.Serialize(binWriter, count)) return false;
			foreach (KeyValuePair<short,player_car_collection_info> kvp in carBrandTable_)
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

			//carBrandTable_
			count = 0;
			// The table is not cleared first, so entries read here are added to any already
			// present, and a key repeated in the stream keeps its last value. A failed read
			// returns false with the earlier entries already stored.
			if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, out count)) return false;
			for (uint i1 = 0; i1 < count; ++i1)
			{
				short key=default(short);
				if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, out key)) return false;
				player_car_collection_info value=new player_car_collection_info();
				if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, value)) return false;
				SetCarBrandTable(key, value);
			}
			return true;
		}
		public Dictionary<short,player_car_collection_info> GetCarBrandTable()
		{
			// Returns the live dictionary, so changes made through it show up in Serialize and
			// Size.
			return carBrandTable_;
		}
		
		public bool GetCarBrandTable(short key, out player_car_collection_info value)
		{
			return carBrandTable_.TryGetValue(key, out value);	
		}
		
		public void SetCarBrandTable(short key, player_car_collection_info value)
		{
			carBrandTable_[key] = value;
		}


		private Dictionary<short,player_car_collection_info> carBrandTable_ = new Dictionary<short,player_car_collection_info>();
	}
}
