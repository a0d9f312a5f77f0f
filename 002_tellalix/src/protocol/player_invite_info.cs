/*
 * Holds one record, made of a long player number plus two short-keyed tables: one of int
 * properties and one of strings. It carries that record across a binary stream for the Wave object
 * framework. The three fields are written and read in the fixed order player number, prop table,
 * text table, with each table prefixed by a uint count, and Size adds up the bytes of that layout
 * in the same order. MergeFrom, reached through the copy constructor, Clone and CopyFrom,
 * overwrites the player number and unions both tables, with source values winning. Instances are
 * stored as values in player_invite_table_info.
 */
using System.Collections.Generic;
using System.IO;

using tellalix.protocol;

using SpringCat.NET.Wave;


namespace tellalix.protocol
{
	public class player_invite_info : IObjectBase
	{
		public player_invite_info()
		{}
		
		public player_invite_info(player_invite_info from)
		{
			MergeFrom(from);
		}
		
		private static SpringCat.NET.Wave.TypeInfo player_invite_infoTypeInfo_ =
			new SpringCat.NET.Wave.TypeInfo((uint) 94240463, 1, "tellalix.protocol.player_invite_info");
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return player_invite_infoTypeInfo_;
		}
		
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new player_invite_info();
		}
		
		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new player_invite_info(this);
		}
		
		public void Clear()
		{
			// Resets the player number to zero along with emptying both tables, so CopyFrom starts
			// from a blank record.
			playerNo_ = 0L;
			propTable_.Clear();
			textTable_.Clear();
		}
		
		public bool Initialized()
		{
			return true;
		}
		
		public int Size()
		{ 
			int dataSize = 0;
			dataSize += SpringCat.NET.Wave.Internal.Size(playerNo_);
			dataSize += 4; // propTable_.size(...)
			// Props have fixed-size entries of a 2-byte key plus a 4-byte value, so two props add
			// 4 + 12 = 16 bytes. Text entries vary with string length, hence the loop below.
			const int propTableFixed = sizeof(short)
				   	 + sizeof(int);
			dataSize +=  propTableFixed * propTable_.Count; 
			dataSize += 4; // textTable_.size(...)
			const int textTableFixed = sizeof(short);
			dataSize += textTableFixed * textTable_.Count; 
			foreach (KeyValuePair<short,string> kvp in textTable_)
			{
				dataSize += SpringCat.NET.Wave.Internal.SizeUnicodeString(kvp.Value);
			}	
			return dataSize;
		}
		
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_invite_info) from);
		}
		
		public void CopyFrom(player_invite_info from)
		{
			// Early exit on self-assignment.
			if (from == this) return;
		
			Clear();
			MergeFrom(from);
		}
		
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_invite_info) from);
		}
		
		public void MergeFrom(player_invite_info from)
		{
			// Early exit on self-assignment.
			if (from == this) return;

			// Unlike the tables, the player number is replaced outright, even when the source
			// holds 0.
			SetPlayerNo(from.GetPlayerNo());
			foreach (KeyValuePair<short,int> kvp in from.GetPropTable())
			{
				SetPropTable(kvp.Key, kvp.Value);
			}
			foreach (KeyValuePair<short,string> kvp in from.GetTextTable())
			{
				SetTextTable(kvp.Key, kvp.Value);
			}
		}
		
		public bool Serialize(Stream stream)
		{
			var binWriter = new BinaryWriter(stream);
			uint count = 0;

			//playerNo_
			if (!SpringCat.NET.Wave.Internal.Serialize(binWriter, playerNo_)) return false;

			//propTable_
			count = (uint) propTable_.Count;
			if (!SpringCat.NET.Wave.Internal.Serialize(binWriter, count)) return false;
			foreach (KeyValuePair<short,int> kvp in propTable_)
			{
				if (!SpringCat.NET.Wave.Internal.Serialize(binWriter, kvp.Key)) return false;
				if (!SpringCat.NET.Wave.Internal.Serialize(binWriter, kvp.Value)) return false;
			}

			//textTable_
			count = (uint) textTable_.Count;
			if (!SpringCat.NET.Wave.Internal.Serialize(binWriter, count)) return false;
			foreach (KeyValuePair<short,string> kvp in textTable_)
			{
				if (!SpringCat.NET.Wave.Internal.Serialize(binWriter, kvp.Key)) return false;
				if (!SpringCat.NET.Wave.Internal.SerializeUnicodeString(binWriter, kvp.Value)) return false;
			}
			return true;
		}
		
		public bool Deserialize(Stream stream)
		{
			var binReader = new BinaryReader(stream);
			uint count = 0;

			//playerNo_
			if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, out playerNo_)) return false;

			//propTable_
			count = 0;
			// Existing props are kept and overwritten key by key. A failed read returns false with
			// the player number and the earlier entries already stored.
			if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, out count)) return false;
			for (uint i1 = 0; i1 < count; ++i1)
			{
				short key=default(short);
				if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, out key)) return false;
				int value=default(int);
				if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, out value)) return false;
				SetPropTable(key, value);
			}

			//textTable_
			count = 0;
			if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, out count)) return false;
			for (uint i1 = 0; i1 < count; ++i1)
			{
				short key=default(short);
				if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, out key)) return false;
				string value=default(string);
				if (!SpringCat.NET.Wave.Internal.DeserializeUnicodeString(binReader, out value)) return false;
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


		private long playerNo_;
		public Dictionary<short,int> GetPropTable()
		{
			return propTable_;
		}
		
		public bool GetPropTable(short key, out int value)
		{
			return propTable_.TryGetValue(key, out value);	
		}
		
		/// <summary>
		/// A missing key yields 0, which cannot be told apart from a stored 0, but the out overload
		/// can tell them apart.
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
		public Dictionary<short,string> GetTextTable()
		{
			return textTable_;
		}
		
		public bool GetTextTable(short key, out string value)
		{
			return textTable_.TryGetValue(key, out value);	
		}
		
		/// <summary>
		/// On a missing key the result is null rather than the empty string, because TryGetValue
		/// resets its out argument to the default.
		/// </summary>
		public string GetTextTable(short key)
		{
			string value=string.Empty;
			textTable_.TryGetValue(key, out value);
			return value;
		}
		
		public void SetTextTable(short key, string value)
		{
			textTable_[key] = value;
		}


		private Dictionary<short,string> textTable_ = new Dictionary<short,string>();
	}
}
