/*
 * Request message with one request info object as its whole binary body; apart from its type info
 * it matches the non-v2 track pool request. Size, Serialize and Deserialize handle only that
 * field. Copies made through MergeFrom, the copy constructor or Clone share the request info
 * object with their source.
 */
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class gc_ls_game_track_pool_v2_req : IObjectBase
    {
        public gc_ls_game_track_pool_v2_req()
        {
        }

        public gc_ls_game_track_pool_v2_req(gc_ls_game_track_pool_v2_req from)
        {
            MergeFrom(from);
        }

	/// <summary>
	/// Static type identity returned by both type info methods.
	/// </summary>
	private static TypeInfo gc_ls_game_track_pool_v2_reqTypeInfo_ = new TypeInfo(63406289, 1, "tellalix.protocol.gc_ls_game_track_pool_v2_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_track_pool_v2_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
        {
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
        {
            return new gc_ls_game_track_pool_v2_req();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_game_track_pool_v2_req(this);
        }

        public void Clear()
        {

		// Clears the current object in place, so a message sharing it after a merge sees it
		// emptied too.
		requestInfo_.Clear();
	}

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int __size__ = 0;


		__size__ += Internal.Size(requestInfo_);
		return __size__;
        }

        // Custom copy
        public void CopyFrom(IObjectBase from)
        {
            // The cast throws InvalidCastException when given another message type.
            CopyFrom((gc_ls_game_track_pool_v2_req)from);
        }

        public void CopyFrom(gc_ls_game_track_pool_v2_req from)
        {
            // Check against self
            if (from == this)
            {
                return;
            }

            // Clear self
            Clear();

            // Run standard merge
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_game_track_pool_v2_req)from);
        }

        public void MergeFrom(gc_ls_game_track_pool_v2_req from)
        {
            // Check against self
            if (from == this)
            {
                return;
            }

		SetRequestInfo(from.GetRequestInfo());
	}

        public bool Serialize(Stream stream)
	{
		// The writer is not disposed, so the caller's stream stays open.
		BinaryWriter w = new BinaryWriter(stream);

		if (!Internal.Serialize(w, requestInfo_)) return false;
		return true;
	}

	public bool Deserialize(Stream stream)
	{
		BinaryReader r = new BinaryReader(stream);

		// Reads into the existing request info object rather than a new one.
		if (!Internal.Deserialize(r, requestInfo_)) return false;
		return true;
	}


	public game_request_info GetRequestInfo()
	{
		return requestInfo_;
	}

	public void SetRequestInfo(game_request_info value)
	{
	        requestInfo_ = value;
	}


/// <summary>
/// Starts non-null, so a new request can be sized and serialized at once.
/// </summary>
private game_request_info requestInfo_ = new game_request_info();
    }
}
