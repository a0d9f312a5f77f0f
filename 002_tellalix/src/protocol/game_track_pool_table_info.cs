/*
 * Maps int keys to game_track_pool_info objects and implements IObjectBase over the map. The
 * stream carries a uint count and then, per entry, an int key and the nested pool's encoding,
 * which Deserialize reads into a new game_track_pool_info for each key. Copies share the nested
 * pool objects with the source. gc_ls_game_table_ans holds one instance and streams it between its
 * track table and its crew table.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class game_track_pool_table_info : IObjectBase
{
		public game_track_pool_table_info()
		{
		}
		public game_track_pool_table_info(game_track_pool_table_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo game_track_pool_table_infoTypeInfo_ = new TypeInfo(266446191, 1, "tellalix.protocol.game_track_pool_table_info");
		static public TypeInfo StaticTypeInfo()
		{
			return game_track_pool_table_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		private Dictionary<int, game_track_pool_info> trackTable_ = new Dictionary<int, game_track_pool_info>();
		public IObjectBase NewInstance()
		{
			return new game_track_pool_table_info();
		}
		public IObjectBase Clone()
		{
			return new game_track_pool_table_info(this);
		}
		public void Clear()
		{
			trackTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int size = 0;
			size += 4;
			// Keys here are int, so each costs 4 bytes rather than 2; two entries whose pools
			// report 16 and 22 bytes give 4 + 8 + 38 = 50.
			size += 4 * trackTable_.Count;
			foreach (KeyValuePair<int, game_track_pool_info> item in trackTable_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_track_pool_table_info)from);
		}
		public void CopyFrom(game_track_pool_table_info from)
		{
			// Skipping self-copies matters because Clear would otherwise erase the source before
			// it is read.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_track_pool_table_info)from);
		}
		public void MergeFrom(game_track_pool_table_info from)
		{
			if(from == this)
				return;
			foreach (KeyValuePair<int, game_track_pool_info> p in from.GetTrackTable())
			{
				SetTrackTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint trackTableCount = (uint) trackTable_.Count;
			if(!Internal.Serialize(writer, trackTableCount))
				return false;
			foreach (KeyValuePair<int, game_track_pool_info> item in trackTable_)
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
			uint trackTableCount = 0;
			if(!Internal.Deserialize(reader, out trackTableCount))
				return false;
			for (uint i = 0; i < trackTableCount; ++i)
			{
				int key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				// A fresh pool object for each key is needed because SetTrackTable stores the
				// reference; a failed read returns before the partial object is stored.
				game_track_pool_info value = new game_track_pool_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				SetTrackTable(key, value);
			}
			return true;
		}
		/// <summary>
		/// Hands out the live map; edits made through it change this object's Size and Serialize
		/// output.
		/// </summary>
		public Dictionary<int, game_track_pool_info> GetTrackTable()
		{
			return trackTable_;
		}
		public bool GetTrackTable(int key, out game_track_pool_info value)
		{
			return trackTable_.TryGetValue(key, out value);
		}
		public void SetTrackTable(int key, game_track_pool_info value)
		{
			trackTable_[key] = value;
		}
}
}
