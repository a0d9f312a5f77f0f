/*
 * Keeps a short-to-int dictionary, carTable_, and round-trips it through a binary stream. The wire
 * layout is a uint count followed by key, value pairs. Serialize writes it, Deserialize reads it
 * and upserts each pair, and Size gives its length in bytes. CopyFrom clears and then merges,
 * while MergeFrom alone only adds or overwrites keys.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class player_car_collection_info : IObjectBase
{
		public player_car_collection_info()
		{
		}
		public player_car_collection_info(player_car_collection_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo player_car_collection_infoTypeInfo_ = new TypeInfo(49092943, 1, "tellalix.protocol.player_car_collection_info");
		static public TypeInfo StaticTypeInfo()
		{
			return player_car_collection_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		private Dictionary<short, int> carTable_ = new Dictionary<short, int>();
		public IObjectBase NewInstance()
		{
			return new player_car_collection_info();
		}
		public IObjectBase Clone()
		{
			return new player_car_collection_info(this);
		}
		public void Clear()
		{
			carTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int size = 0;
			// The count field is 4 bytes and each pair adds 2 for the key and 4 for the value, so
			// 10 pairs make 4 + 20 + 40 = 64.
			size += 4;
			size += 2 * carTable_.Count;
			size += 4 * carTable_.Count;
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_car_collection_info)from);
		}
		public void CopyFrom(player_car_collection_info from)
		{
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_car_collection_info)from);
		}
		public void MergeFrom(player_car_collection_info from)
		{
			if(from == this)
				return;
			foreach (KeyValuePair<short, int> p in from.GetCarTable())
			{
				SetCarTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint carTableCount = (uint) carTable_.Count;
			if(!Internal.Serialize(writer, carTableCount))
				return false;
			// Pairs go out in the dictionary's enumeration order, and the first failed write ends
			// the method with false.
			foreach (KeyValuePair<short, int> item in carTable_)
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
			uint carTableCount = 0;
			if(!Internal.Deserialize(reader, out carTableCount))
				return false;
			for (uint i = 0; i < carTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				int value;
				if(!Internal.Deserialize(reader, out value))
					return false;
				SetCarTable(key, value);
			}
			return true;
		}
		/// <summary>
		/// This returns the live dictionary, so changes a caller makes go straight into this
		/// object.
		/// </summary>
		public Dictionary<short, int> GetCarTable()
		{
			return carTable_;
		}
		public bool GetCarTable(short key, out int value)
		{
			return carTable_.TryGetValue(key, out value);
		}
		/// <summary>
		/// A missing key and a key stored with 0 both return 0; the bool overload tells them apart.
		/// </summary>
		public int GetCarTable(short key)
		{
			int value = 0;
			carTable_.TryGetValue(key, out value);
			return value;
		}
		public void SetCarTable(short key, int value)
		{
			carTable_[key] = value;
		}
}
}
