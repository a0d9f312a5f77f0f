/*
 * Holds an ordered array of clan_member_info and writes it to a stream as a UInt32 count followed
 * by each member in turn. Deserialize collects members into a list and swaps the array in only
 * after every read succeeds. MergeFrom appends another list's members by reference.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class clan_member_list_info : IObjectBase
{
		public clan_member_list_info()
		{
		}
		public clan_member_list_info(clan_member_list_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo clan_member_list_infoTypeInfo_ = new TypeInfo(252384639, 1, "tellalix.protocol.clan_member_list_info");
		static public TypeInfo StaticTypeInfo()
		{
			return clan_member_list_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		/// <summary>
		/// Starts as an empty array rather than null, so Size, Serialize and MergeFrom can read its
		/// length at once.
		/// </summary>
		private clan_member_info[] clanMemberList_ = new clan_member_info[0];
		public IObjectBase NewInstance()
		{
			return new clan_member_list_info();
		}
		public IObjectBase Clone()
		{
			return new clan_member_list_info(this);
		}
		public void Clear()
		{
			// Array.Resize to 0 puts a new empty array in the field, so an array obtained earlier
			// from GetClanMemberList keeps its elements.
			Array.Resize<clan_member_info>(ref clanMemberList_, 0);
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int size = 0;
			// This is 4 bytes for the count, then each member's own size.
			size += 4;
			foreach (clan_member_info item in clanMemberList_)
			{
				size += Internal.Size(item);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((clan_member_list_info)from);
		}
		public void CopyFrom(clan_member_list_info from)
		{
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((clan_member_list_info)from);
		}
		public void MergeFrom(clan_member_list_info from)
		{
			// Without this check, a list merged into itself would append its own members and
			// double its length.
			if(from == this)
				return;
			int clanMemberListSize = clanMemberList_.Length;
			// Grows the array to hold both lists, then copies the other list's references into the
			// tail; with 2 existing members and 3 incoming, the new length is 5 and copying starts
			// at index 2.
			Array.Resize<clan_member_info>(ref clanMemberList_, clanMemberList_.Length + from.clanMemberList_.Length);
			Array.Copy(from.clanMemberList_, 0, clanMemberList_, clanMemberListSize, from.clanMemberList_.Length);
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint clanMemberListCount = (uint) clanMemberList_.Length;
			if(!Internal.Serialize(writer, clanMemberListCount))
				return false;
			foreach (clan_member_info item in clanMemberList_)
			{
				if(!Internal.Serialize(writer, item))
					return false;
			}
			return true;
		}
		public bool Deserialize(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream);
			uint clanMemberListCount = 0;
			if(!Internal.Deserialize(reader, out clanMemberListCount))
				return false;
			// Members go into a temporary list, so a failed read returns false and leaves the
			// current array untouched.
			List<clan_member_info> clanMemberListList = new List<clan_member_info>();
			for (uint i = 0; i < clanMemberListCount; ++i)
			{
				clan_member_info value = new clan_member_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				clanMemberListList.Add(value);
			}
			clanMemberList_ = clanMemberListList.ToArray();
			return true;
		}
		public clan_member_info[] GetClanMemberList()
		{
			return clanMemberList_;
		}
		public void SetClanMemberList(clan_member_info[] value)
		{
			// Keeps the caller's array itself, so later changes to its elements show up here.
			clanMemberList_ = value;
		}
}
}
