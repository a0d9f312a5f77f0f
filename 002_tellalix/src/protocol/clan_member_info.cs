/*
 * Holds one clan member as a long player number, an Int16-to-int property table and an
 * Int16-to-string text table, and converts it to and from a binary stream. Serialize writes the
 * player number, then the property count and pairs, then the text count and each key with its
 * string. Deserialize reads in the same order, and Size adds up the same parts. Copying and
 * merging go entry by entry through the setters, and the dictionary fields are never reassigned,
 * so two instances never share their dictionaries.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class clan_member_info : IObjectBase
{
		public clan_member_info()
		{
		}
		public clan_member_info(clan_member_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo clan_member_infoTypeInfo_ = new TypeInfo(116322191, 1, "tellalix.protocol.clan_member_info");
		static public TypeInfo StaticTypeInfo()
		{
			return clan_member_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		private long playerNo_;
		private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
		private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
		public IObjectBase NewInstance()
		{
			return new clan_member_info();
		}
		public IObjectBase Clone()
		{
			// The copy constructor merges into a new instance, which gives the clone its own
			// dictionaries holding the same entries.
			return new clan_member_info(this);
		}
		public void Clear()
		{
			playerNo_ = 0;
			propTable_.Clear();
			textTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int size = 0;
			size += Internal.Size(playerNo_);
			// This is 4 bytes for the UInt32 property count, then 2 per short key and 4 per int
			// value; two properties give 4 + 4 + 8 = 16 bytes.
			size += 4;
			size += 2 * propTable_.Count;
			size += 4 * propTable_.Count;
			// This is 4 bytes for the text count and 2 per key; each string adds whatever
			// SizeUnicodeString reports for it.
			size += 4;
			size += 2 * textTable_.Count;
			foreach (KeyValuePair<short, string> item in textTable_)
			{
				size += Internal.SizeUnicodeString(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((clan_member_info)from);
		}
		public void CopyFrom(clan_member_info from)
		{
			// Without this check, Clear would empty the source as well, since it is this same
			// object.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((clan_member_info)from);
		}
		public void MergeFrom(clan_member_info from)
		{
			if(from == this)
				return;
			// The player number is always overwritten, while table keys that from lacks are kept.
			SetPlayerNo(from.GetPlayerNo());
			foreach (KeyValuePair<short, int> p in from.GetPropTable())
			{
				SetPropTable(p.Key, p.Value);
			}
			foreach (KeyValuePair<short, string> p in from.GetTextTable())
			{
				SetTextTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			if(!Internal.Serialize(writer, playerNo_))
				return false;
			// The count goes first so that Deserialize knows how many pairs follow.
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
			uint textTableCount = (uint) textTable_.Count;
			if(!Internal.Serialize(writer, textTableCount))
				return false;
			foreach (KeyValuePair<short, string> item in textTable_)
			{
				if(!Internal.Serialize(writer, item.Key))
					return false;
				if(!Internal.SerializeUnicodeString(writer, item.Value))
					return false;
			}
			return true;
		}
		public bool Deserialize(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream);
			// The out parameter assigns playerNo_ even when the read fails and false is returned,
			// so the field can change while the tables stay as they were.
			if(!Internal.Deserialize(reader, out playerNo_))
				return false;
			uint propTableCount = 0;
			if(!Internal.Deserialize(reader, out propTableCount))
				return false;
			// Entries merge into the existing tables and nothing is cleared first, so keys already
			// held but absent from the stream remain.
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
			uint textTableCount = 0;
			if(!Internal.Deserialize(reader, out textTableCount))
				return false;
			for (uint i = 0; i < textTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				string value;
				if(!Internal.DeserializeUnicodeString(reader, out value))
					return false;
				SetTextTable(key, value);
			}
			return true;
		}
		public long GetPlayerNo()
		{
			return playerNo_;
		}
		public void SetPlayerNo(long value)
		{
			playerNo_ = value;
		}
		/// <summary>
		/// Returns the live dictionary, so edits made through it change what Size and Serialize
		/// see.
		/// </summary>
		public Dictionary<short, int> GetPropTable()
		{
			return propTable_;
		}
		/// <summary>
		/// TryGetValue sets value to 0 when the key is missing.
		/// </summary>
		public bool GetPropTable(short key, out int value)
		{
			return propTable_.TryGetValue(key, out value);
		}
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
		public Dictionary<short, string> GetTextTable()
		{
			return textTable_;
		}
		/// <summary>
		/// On a miss, value is set to null.
		/// </summary>
		public bool GetTextTable(short key, out string value)
		{
			return textTable_.TryGetValue(key, out value);
		}
		/// <summary>
		/// Missing keys read as null.
		/// </summary>
		public string GetTextTable(short key)
		{
			string value = null;
			textTable_.TryGetValue(key, out value);
			return value;
		}
		public void SetTextTable(short key, string value)
		{
			textTable_[key] = value;
		}
}
}
