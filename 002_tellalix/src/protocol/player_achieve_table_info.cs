/*
 * Maps short keys to nested player_achieve_info objects and writes them to, or reads them from, a
 * binary stream. The layout is a uint count and then, for each entry, the key followed by the
 * nested object through Internal.Serialize. Deserialize builds a fresh nested object for each
 * entry before filling it. Merge and copy store the same nested references, so a Clone shares its
 * inner objects with the source.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class player_achieve_table_info : IObjectBase
{
		public player_achieve_table_info()
		{
		}
		public player_achieve_table_info(player_achieve_table_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo player_achieve_table_infoTypeInfo_ = new TypeInfo(215940111, 1, "tellalix.protocol.player_achieve_table_info");
		static public TypeInfo StaticTypeInfo()
		{
			return player_achieve_table_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		private Dictionary<short, player_achieve_info> achieveTable_ = new Dictionary<short, player_achieve_info>();
		public IObjectBase NewInstance()
		{
			return new player_achieve_table_info();
		}
		public IObjectBase Clone()
		{
			return new player_achieve_table_info(this);
		}
		public void Clear()
		{
			achieveTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int size = 0;
			// The count takes 4 bytes and each key takes 2; each nested object adds whatever
			// Internal.Size reports for it.
			size += 4;
			size += 2 * achieveTable_.Count;
			foreach (KeyValuePair<short, player_achieve_info> item in achieveTable_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_achieve_table_info)from);
		}
		public void CopyFrom(player_achieve_table_info from)
		{
			if(from == this)
				return;
			// Clearing first turns the merge into a full replace, so keys absent from the source
			// are dropped.
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_achieve_table_info)from);
		}
		public void MergeFrom(player_achieve_table_info from)
		{
			if(from == this)
				return;
			foreach (KeyValuePair<short, player_achieve_info> p in from.GetAchieveTable())
			{
				// This stores the source's object reference, so later edits made through either
				// table are seen by both.
				SetAchieveTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint achieveTableCount = (uint) achieveTable_.Count;
			if(!Internal.Serialize(writer, achieveTableCount))
				return false;
			foreach (KeyValuePair<short, player_achieve_info> item in achieveTable_)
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
			uint achieveTableCount = 0;
			if(!Internal.Deserialize(reader, out achieveTableCount))
				return false;
			for (uint i = 0; i < achieveTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				// A new instance for each entry keeps entries from sharing one object.
				player_achieve_info value = new player_achieve_info();
				// If a read fails, the entries added before it stay in the table.
				if(!Internal.Deserialize(reader, value))
					return false;
				SetAchieveTable(key, value);
			}
			return true;
		}
		public Dictionary<short, player_achieve_info> GetAchieveTable()
		{
			return achieveTable_;
		}
		public bool GetAchieveTable(short key, out player_achieve_info value)
		{
			return achieveTable_.TryGetValue(key, out value);
		}
		public void SetAchieveTable(short key, player_achieve_info value)
		{
			achieveTable_[key] = value;
		}
}
}
