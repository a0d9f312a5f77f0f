/*
 * Wraps an array of clan_simple_info for the stream format: a UInt32 count, then each item written
 * through Internal.Serialize. MergeFrom appends the other list's items, so CopyFrom clears first
 * to turn the merge into a replacement. Deserialize builds a new array and swaps it in only after
 * every item has been read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class clan_list_info : IObjectBase
{
		public clan_list_info()
		{
		}
		public clan_list_info(clan_list_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo clan_list_infoTypeInfo_ = new TypeInfo(40857455, 1, "tellalix.protocol.clan_list_info");
		static public TypeInfo StaticTypeInfo()
		{
			return clan_list_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		/// <summary>
		/// Starts as an empty array rather than null, so Length and foreach work before any set or
		/// read.
		/// </summary>
		private clan_simple_info[] clanList_ = new clan_simple_info[0];
		public IObjectBase NewInstance()
		{
			return new clan_list_info();
		}
		public IObjectBase Clone()
		{
			return new clan_list_info(this);
		}
		public void Clear()
		{
			Array.Resize<clan_simple_info>(ref clanList_, 0);
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int size = 0;
			// Four bytes cover the UInt32 count; each item then adds its own Internal.Size.
			size += 4;
			foreach (clan_simple_info item in clanList_)
			{
				size += Internal.Size(item);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((clan_list_info)from);
		}
		public void CopyFrom(clan_list_info from)
		{
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((clan_list_info)from);
		}
		public void MergeFrom(clan_list_info from)
		{
			if(from == this)
				return;
			int clanListSize = clanList_.Length;
			// Appends rather than replaces: 2 held items merged with 3 give 5, duplicates are not
			// checked, and the items are the same references held by the source.
			Array.Resize<clan_simple_info>(ref clanList_, clanList_.Length + from.clanList_.Length);
			Array.Copy(from.clanList_, 0, clanList_, clanListSize, from.clanList_.Length);
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint clanListCount = (uint) clanList_.Length;
			if(!Internal.Serialize(writer, clanListCount))
				return false;
			foreach (clan_simple_info item in clanList_)
			{
				if(!Internal.Serialize(writer, item))
					return false;
			}
			return true;
		}
		public bool Deserialize(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream);
			uint clanListCount = 0;
			if(!Internal.Deserialize(reader, out clanListCount))
				return false;
			List<clan_simple_info> clanListList = new List<clan_simple_info>();
			for (uint i = 0; i < clanListCount; ++i)
			{
				clan_simple_info value = new clan_simple_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				clanListList.Add(value);
			}
			// This line is reached only when every item has been read, so a failed Deserialize
			// leaves the previous list in place.
			clanList_ = clanListList.ToArray();
			return true;
		}
		public clan_simple_info[] GetClanList()
		{
			return clanList_;
		}
		public void SetClanList(clan_simple_info[] value)
		{
			// Stores the caller's array itself, so later edits to that array show up here.
			clanList_ = value;
		}
}
}
