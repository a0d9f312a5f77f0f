/*
 * Carries a long player number, a nested request object and a short-to-string text table,
 * serialized in that order: number, request, text count, then key and string pairs. Deserialize
 * reads the identical sequence, so reordering fields changes the wire format. Size adds up the
 * same parts. Every copy path runs through MergeFrom.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class gc_as_player_verify_nickname_req : IObjectBase
{
		public gc_as_player_verify_nickname_req()
		{
		}
		public gc_as_player_verify_nickname_req(gc_as_player_verify_nickname_req from)
		{
			MergeFrom(from);
		}
		static private TypeInfo gc_as_player_verify_nickname_reqTypeInfo_ = new TypeInfo(262303697, 1, "tellalix.protocol.gc_as_player_verify_nickname_req");
		static public TypeInfo StaticTypeInfo()
		{
			return gc_as_player_verify_nickname_reqTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		private long playerNo_;
		/// <summary>
		/// The request object exists from construction, so the serialization methods can use it
		/// directly.
		/// </summary>
		private player_request_info requestInfo_ = new player_request_info();
		private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
		public IObjectBase NewInstance()
		{
			return new gc_as_player_verify_nickname_req();
		}
		public IObjectBase Clone()
		{
			return new gc_as_player_verify_nickname_req(this);
		}
		public void Clear()
		{
			// The request object is cleared in place. Any message sharing it through a Clone or
			// MergeFrom sees the same emptying.
			playerNo_ = 0;
			requestInfo_.Clear();
			textTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			// The player number and request sizes come from Internal. The text table adds a 4-byte
			// count, 2 bytes per short key and each string's encoded size. For example, with no
			// texts, the text part adds only 4 bytes.
			int size = 0;
			size += Internal.Size(playerNo_);
			size += Internal.Size(requestInfo_);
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
			CopyFrom((gc_as_player_verify_nickname_req)from);
		}
		public void CopyFrom(gc_as_player_verify_nickname_req from)
		{
			// Without this guard, a self-copy would clear the message and merge back nothing.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((gc_as_player_verify_nickname_req)from);
		}
		public void MergeFrom(gc_as_player_verify_nickname_req from)
		{
			if(from == this)
				return;
			// The number is copied by value, while the request object is shared by reference with
			// the source.
			SetPlayerNo(from.GetPlayerNo());
			SetRequestInfo(from.GetRequestInfo());
			foreach (KeyValuePair<short, string> p in from.GetTextTable())
			{
				SetTextTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			// Disposing the writer would close the caller's stream, so it is left open. Any failed
			// write returns false immediately.
			BinaryWriter writer = new BinaryWriter(stream);
			if(!Internal.Serialize(writer, playerNo_))
				return false;
			if(!Internal.Serialize(writer, requestInfo_))
				return false;
			uint textTableCount = (uint) textTable_.Count;
			if(!Internal.Serialize(writer, textTableCount))
				return false;
			foreach (System.Collections.Generic.KeyValuePair<short, string> item in textTable_)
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
			// The number is overwritten and the request is decoded into the existing object. Text
			// pairs are added to any entries already present, and a repeated key keeps its last
			// value.
			if(!Internal.Deserialize(reader, out playerNo_))
				return false;
			if(!Internal.Deserialize(reader, requestInfo_))
				return false;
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
		public player_request_info GetRequestInfo()
		{
			return requestInfo_;
		}
		public void SetRequestInfo(player_request_info value)
		{
			requestInfo_ = value;
		}
		/// <summary>
		/// This returns the live dictionary, so changes through it alter this message.
		/// </summary>
		public Dictionary<short, string> GetTextTable()
		{
			return textTable_;
		}
		public bool GetTextTable(short key, out string value)
		{
			return textTable_.TryGetValue(key, out value);
		}
		public string GetTextTable(short key)
		{
			string value = string.Empty;
			// A miss leaves the string null, so this resets it to make a missing key read as an
			// empty string.
			if(!textTable_.TryGetValue(key, out value))
				value = string.Empty;
			return value;
		}
		public void SetTextTable(short key, string value)
		{
			textTable_[key] = value;
		}
}
}
