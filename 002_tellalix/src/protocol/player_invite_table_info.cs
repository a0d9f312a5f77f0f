/*
 * Holds player_invite_info records keyed by short and carries the whole table across a binary
 * stream for the Wave object framework. Serialize writes a uint count and then each key followed
 * by the record's own serialized form. Deserialize rebuilds fresh records from that layout, and
 * Size sums the same pieces. Copying runs through MergeFrom, which stores the source's record
 * objects by reference.
 */
using System.Collections.Generic;
using System.IO;

using tellalix.protocol;

using SpringCat.NET.Wave;


namespace tellalix.protocol
{
	public class player_invite_table_info : IObjectBase
	{
		public player_invite_table_info()
		{}
		
		public player_invite_table_info(player_invite_table_info from)
		{
			MergeFrom(from);
		}
		
		private static SpringCat.NET.Wave.TypeInfo player_invite_table_infoTypeInfo_ =
			new SpringCat.NET.Wave.TypeInfo((uint) 122378591, 1, "tellalix.protocol.player_invite_table_info");
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return player_invite_table_infoTypeInfo_;
		}
		
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new player_invite_table_info();
		}
		
		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new player_invite_table_info(this);
		}
		
		public void Clear()
		{
			inviteTable_.Clear();
		}
		
		public bool Initialized()
		{
			return true;
		}
		
		public int Size()
		{ 
			int dataSize = 0;
			dataSize += 4; // inviteTable_.size(...)
			const int inviteTableFixed = sizeof(short);
			// Records vary in size because of their string tables, so each one is measured, while
			// an empty table costs only the 4-byte count.
			dataSize += inviteTableFixed * inviteTable_.Count; 
			foreach (KeyValuePair<short,player_invite_info> kvp in inviteTable_)
			{
				dataSize += SpringCat.NET.Wave.Internal.Size(kvp.Value);
			}	
			return dataSize;
		}
		
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_invite_table_info) from);
		}
		
		public void CopyFrom(player_invite_table_info from)
		{
			// Early exit on self-assignment.
			if (from == this) return;
		
			// Clear removes the entries from this table but leaves the record objects themselves
			// untouched, so the source may still hold them.
			Clear();
			MergeFrom(from);
		}
		
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_invite_table_info) from);
		}
		
		public void MergeFrom(player_invite_table_info from)
		{
			// Early exit on self-assignment.
			if (from == this) return;

			foreach (KeyValuePair<short,player_invite_info> kvp in from.GetInviteTable())
			{
				// The same player_invite_info object is placed in both tables, so changing a
				// record through one table changes it in the other.
				SetInviteTable(kvp.Key, kvp.Value);
			}
		}
		
		public bool Serialize(Stream stream)
		{
			var binWriter = new BinaryWriter(stream);
			uint count = 0;

			//inviteTable_
			count = (uint) inviteTable_.Count;
			if (!SpringCat.NET.Wave.Internal.Serialize(binWriter, count)) return false;
			foreach (KeyValuePair<short,player_invite_info> kvp in inviteTable_)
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

			//inviteTable_
			count = 0;
			if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, out count)) return false;
			for (uint i1 = 0; i1 < count; ++i1)
			{
				short key=default(short);
				if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, out key)) return false;
				// A new record is made for each entry, so each key gets its own instance filled
				// from the stream.
				player_invite_info value=new player_invite_info();
				if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, value)) return false;
				// Keys already present, whether from earlier in the stream or from before the
				// call, are overwritten, and all other keys are kept.
				SetInviteTable(key, value);
			}
			return true;
		}
		public Dictionary<short,player_invite_info> GetInviteTable()
		{
			return inviteTable_;
		}
		
		public bool GetInviteTable(short key, out player_invite_info value)
		{
			return inviteTable_.TryGetValue(key, out value);	
		}
		
		public void SetInviteTable(short key, player_invite_info value)
		{
			inviteTable_[key] = value;
		}


		private Dictionary<short,player_invite_info> inviteTable_ = new Dictionary<short,player_invite_info>();
	}
}
