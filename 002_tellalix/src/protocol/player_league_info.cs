/*
 * Holds one table of short keys to int values and moves it to and from a binary stream as a 4-byte
 * count followed by key/value pairs. Size predicts that length, and Deserialize upserts each pair
 * through SetPropTable. CopyFrom clears before MergeFrom so the result matches the source.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class player_league_info : IObjectBase
{
		public player_league_info()
		{
		}
		public player_league_info(player_league_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo player_league_infoTypeInfo_ = new TypeInfo(78583343, 1, "tellalix.protocol.player_league_info");
		static public TypeInfo StaticTypeInfo()
		{
			return player_league_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
		public IObjectBase NewInstance()
		{
			return new player_league_info();
		}
		public IObjectBase Clone()
		{
			return new player_league_info(this);
		}
		public void Clear()
		{
			propTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		/// <summary>
		/// Each entry is a 2-byte key and a 4-byte value, so three entries give 4 + 6*3 = 22 bytes.
		/// </summary>
		public int Size()
		{
			int size = 0;
			size += 4;
			size += 2 * propTable_.Count;
			size += 4 * propTable_.Count;
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_league_info)from);
		}
		public void CopyFrom(player_league_info from)
		{
			if(from == this)
				return;
			// Clearing first drops keys the source lacks, which MergeFrom alone would keep.
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_league_info)from);
		}
		public void MergeFrom(player_league_info from)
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
			// Entries go out in the dictionary's enumeration order. Deserialize only needs the
			// count and the pairs, since it inserts each pair by key.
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
			// The table is not cleared first, so reading into a used object merges into it, and a
			// repeated key keeps its last value.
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
		/// <summary>
		/// Returns 0 for a missing key, which cannot be told apart from a stored 0.
		/// </summary>
		public int GetPropTable(short key)
		{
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
