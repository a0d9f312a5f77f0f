/*
 * Holds a player's profile as an int property table, a nested player_crew_table_info record and a
 * string table, and carries it across a binary stream for the Wave object framework. Serialize and
 * Deserialize handle the three parts in the order props, crew record, text table. The crew record
 * is written in its own serialized form between the two count-prefixed tables, and Size adds up
 * the same pieces. Unlike the other table holders, MergeFrom clones the nested crew record, so
 * copies made through the copy constructor, Clone or CopyFrom do not share it with the source.
 */
using System.Collections.Generic;
using System.IO;

using tellalix.protocol;

using SpringCat.NET.Wave;


namespace tellalix.protocol
{
	public class player_profile : IObjectBase
	{
		public player_profile()
		{}
		
		/// <summary>
		/// The copy constructor takes a copy of the crew record object from the source.
		/// </summary>
		public player_profile(player_profile from)
		{
			MergeFrom(from);
		}
		
		private static SpringCat.NET.Wave.TypeInfo player_profileTypeInfo_ =
			new SpringCat.NET.Wave.TypeInfo((uint) 265339189, 1, "tellalix.protocol.player_profile");
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return player_profileTypeInfo_;
		}
		
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new player_profile();
		}
		
		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new player_profile(this);
		}
		
		public void Clear()
		{
			// crewTableInfo_.Clear() needs a non-null crew record. That holds from construction,
			// but not after SetCrewTableInfo(null) or after a merge from a profile without one.
			propTable_.Clear();
			crewTableInfo_.Clear();
			textTable_.Clear();
		}
		
		public bool Initialized()
		{
			return true;
		}
		
		public int Size()
		{ 
			int dataSize = 0;
			dataSize += 4; // propTable_.size(...)
			// Two props add 4 + 6 * 2 = 16 bytes before the crew record's size is counted.
			const int propTableFixed = sizeof(short)
				   	 + sizeof(int);
			dataSize +=  propTableFixed * propTable_.Count; 
			dataSize += SpringCat.NET.Wave.Internal.Size(crewTableInfo_);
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
			CopyFrom((player_profile) from);
		}
		
		/// <summary>
		/// Clear empties the crew record in place before the merge replaces the reference, so an
		/// object shared through SetCrewTableInfo gets emptied too.
		/// </summary>
		public void CopyFrom(player_profile from)
		{
			// Early exit on self-assignment.
			if (from == this) return;
		
			Clear();
			MergeFrom(from);
		}
		
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_profile) from);
		}
		
		/// <summary>
		/// Props and texts are unioned with source values winning, while the crew record is
		/// replaced outright by a copy of the source's.
		/// </summary>
		public void MergeFrom(player_profile from)
		{
			// Early exit on self-assignment.
			if (from == this) return;

			foreach (KeyValuePair<short,int> kvp in from.GetPropTable())
			{
				SetPropTable(kvp.Key, kvp.Value);
			}
			player_crew_table_info crew = from.GetCrewTableInfo();
			// A null crew record on the source is copied as null, rather than leaving this
			// profile's record in place.
			SetCrewTableInfo(crew == null ? null : (player_crew_table_info) crew.Clone());
			foreach (KeyValuePair<short,string> kvp in from.GetTextTable())
			{
				SetTextTable(kvp.Key, kvp.Value);
			}
		}
		
		public bool Serialize(Stream stream)
		{
			var binWriter = new BinaryWriter(stream);
			uint count = 0;

			//propTable_
			count = (uint) propTable_.Count;
			if (!SpringCat.NET.Wave.Internal.Serialize(binWriter, count)) return false;
			foreach (KeyValuePair<short,int> kvp in propTable_)
			{
				if (!SpringCat.NET.Wave.Internal.Serialize(binWriter, kvp.Key)) return false;
				if (!SpringCat.NET.Wave.Internal.Serialize(binWriter, kvp.Value)) return false;
			}
			// The crew record sits between the two tables on the wire, so moving this line means
			// moving the matching read in Deserialize and the matching term in Size.
			if (!SpringCat.NET.Wave.Internal.Serialize(binWriter, crewTableInfo_)) return false;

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

			//propTable_
			count = 0;
			// Props and texts read here merge with any already present rather than replacing them,
			// and a false return leaves the parts read so far applied.
			if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, out count)) return false;
			for (uint i1 = 0; i1 < count; ++i1)
			{
				short key=default(short);
				if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, out key)) return false;
				int value=default(int);
				if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, out value)) return false;
				SetPropTable(key, value);
			}
			// Whatever object crewTableInfo_ points to receives the data, including one shared
			// through SetCrewTableInfo.
			if (!SpringCat.NET.Wave.Internal.Deserialize(binReader, crewTableInfo_)) return false;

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
		public Dictionary<short,int> GetPropTable()
		{
			return propTable_;
		}
		
		public bool GetPropTable(short key, out int value)
		{
			return propTable_.TryGetValue(key, out value);	
		}
		
		/// <summary>
		/// A missing key yields 0, the same as a stored 0, but the out overload tells them apart.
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
		public player_crew_table_info GetCrewTableInfo()
		{
			return crewTableInfo_;
		}
		
		/// <summary>
		/// Stores the reference as given, so the caller and this profile share the record until a
		/// MergeFrom or CopyFrom swaps in a clone.
		/// </summary>
		public void SetCrewTableInfo(player_crew_table_info value)
		{
			crewTableInfo_ = value;
		}


		private player_crew_table_info crewTableInfo_ = new player_crew_table_info();
		public Dictionary<short,string> GetTextTable()
		{
			return textTable_;
		}
		
		public bool GetTextTable(short key, out string value)
		{
			return textTable_.TryGetValue(key, out value);	
		}
		
		/// <summary>
		/// A missing key gives null, not the empty string, because TryGetValue sets its out
		/// argument to the default.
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
