/*
 * Holds player_car_info objects under short keys and reads or writes them as a binary stream.
 * Serialize emits a uint count and then key, nested car pairs. Deserialize reverses this and gives
 * each entry its own new player_car_info, filled through Internal.Deserialize. Size adds 4 for the
 * count, 2 per key and the nested sizes. Merge and copy put the source's references into this
 * table rather than duplicating the nested cars.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class player_car_table_info : IObjectBase
{
		public player_car_table_info()
		{
		}
		public player_car_table_info(player_car_table_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo player_car_table_infoTypeInfo_ = new TypeInfo(245608815, 1, "tellalix.protocol.player_car_table_info");
		static public TypeInfo StaticTypeInfo()
		{
			return player_car_table_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		/// <summary>
		/// Values are references, so a car fetched with GetCarTable and then changed is also
		/// changed inside the table.
		/// </summary>
		private Dictionary<short, player_car_info> carTable_ = new Dictionary<short, player_car_info>();
		public IObjectBase NewInstance()
		{
			return new player_car_table_info();
		}
		public IObjectBase Clone()
		{
			return new player_car_table_info(this);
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
			size += 4;
			// An empty table sizes to 4, and each car adds 2 for its key plus what Internal.Size
			// returns for it.
			size += 2 * carTable_.Count;
			foreach (KeyValuePair<short, player_car_info> item in carTable_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_car_table_info)from);
		}
		public void CopyFrom(player_car_table_info from)
		{
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_car_table_info)from);
		}
		public void MergeFrom(player_car_table_info from)
		{
			if(from == this)
				return;
			foreach (KeyValuePair<short, player_car_info> p in from.GetCarTable())
			{
				SetCarTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint carTableCount = (uint) carTable_.Count;
			// A failed write returns false at once, and bytes already written stay in the stream.
			if(!Internal.Serialize(writer, carTableCount))
				return false;
			foreach (KeyValuePair<short, player_car_info> item in carTable_)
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
				player_car_info value = new player_car_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				// A key repeated in the stream replaces the car read earlier for it.
				SetCarTable(key, value);
			}
			return true;
		}
		public Dictionary<short, player_car_info> GetCarTable()
		{
			return carTable_;
		}
		public bool GetCarTable(short key, out player_car_info value)
		{
			return carTable_.TryGetValue(key, out value);
		}
		public void SetCarTable(short key, player_car_info value)
		{
			carTable_[key] = value;
		}
}
}
