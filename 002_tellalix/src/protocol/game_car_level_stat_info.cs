/*
 * Stores integer stats under short keys and writes them to a stream as a UInt32 count followed by
 * one short key and one int value per entry. The nested info class gives some of the keys readable
 * names, each one an alias of a prop constant. Copies go through MergeFrom, which upserts entries,
 * and Deserialize adds to the existing table without clearing it.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class game_car_level_stat_info : IObjectBase
{
		/// <summary>
		/// Keys of propTable_ for the stats shown in the car info panel: the same stats (prop keys) that the
		/// garage panels read as 449, 450 and 441..446.
		/// </summary>
		public static class info
		{
			/// <summary>
			/// These are compile-time aliases of prop constants, so their values follow prop
			/// whenever the code is rebuilt.
			/// </summary>
			public const short speed_max = prop.speed3;
			public const short horse_power = prop.nitro;
			public const short cornering_speed = prop.grip1;
			public const short steadiness = prop.grip2;
			public const short straight_line = prop.grip3;
			public const short coming_out = prop.accel1;
			public const short uphill_gradient = prop.accel2;
			public const short robust = prop.accel3;
		}
		public game_car_level_stat_info()
		{
		}
		public game_car_level_stat_info(game_car_level_stat_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo game_car_level_stat_infoTypeInfo_ = new TypeInfo(91831615, 1, "tellalix.protocol.game_car_level_stat_info");
		static public TypeInfo StaticTypeInfo()
		{
			return game_car_level_stat_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
		public IObjectBase NewInstance()
		{
			return new game_car_level_stat_info();
		}
		public IObjectBase Clone()
		{
			return new game_car_level_stat_info(this);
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
			int size = 0;
			// Counts 4 bytes for the count plus 6 per entry (a 2-byte key and a 4-byte int); for
			// example, 8 stats give 4 + 16 + 32 = 52.
			size += 4;
			size += 2 * propTable_.Count;
			size += 4 * propTable_.Count;
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_car_level_stat_info)from);
		}
		public void CopyFrom(game_car_level_stat_info from)
		{
			// Without this guard, Clear would wipe the table before MergeFrom could read from it.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_car_level_stat_info)from);
		}
		public void MergeFrom(game_car_level_stat_info from)
		{
			if(from == this)
				return;
			foreach (KeyValuePair<short, int> p in from.GetPropTable())
			{
				SetPropTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			// The writer is not disposed, so the caller's stream remains open.
			BinaryWriter writer = new BinaryWriter(stream);
			uint propTableCount = (uint) propTable_.Count;
			if(!Internal.Serialize(writer, propTableCount))
				return false;
			foreach (KeyValuePair<short, int> item in propTable_)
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
			uint propTableCount = 0;
			if(!Internal.Deserialize(reader, out propTableCount))
				return false;
			// A key repeated in the stream keeps the last value, and a failed read leaves the
			// pairs already added in place.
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
			// A missing key returns 0, so a missing key can't be told apart from a stored 0; use
			// the out overload to tell them apart.
			int value = 0;
			propTable_.TryGetValue(key, out value);
			return value;
		}
		public void SetPropTable(short key, int value)
		{
			propTable_[key] = value;
		}
}
}
