/*
 * Request message whose whole body is one request info object, written to or read from a binary
 * stream. Size, Serialize and Deserialize each handle that single field. MergeFrom, the copy
 * constructor and Clone pass it on by reference, so copies share it with their source.
 */
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class gc_ls_game_track_pool_req : IObjectBase
    {
        public gc_ls_game_track_pool_req()
        {
        }

        public gc_ls_game_track_pool_req(gc_ls_game_track_pool_req from)
        {
            MergeFrom(from);
        }

	/// <summary>
	/// Type identity shared by all instances and returned by both type info methods.
	/// </summary>
	private static TypeInfo gc_ls_game_track_pool_reqTypeInfo_ = new TypeInfo(243350993, 1, "tellalix.protocol.gc_ls_game_track_pool_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_track_pool_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
        {
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
        {
            return new gc_ls_game_track_pool_req();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_game_track_pool_req(this);
        }

        public void Clear()
        {

		// Empties the existing request info in place rather than swapping in a new one, which also
		// empties it for any message sharing it.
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
            CopyFrom((gc_ls_game_track_pool_req)from);
        }

        public void CopyFrom(gc_ls_game_track_pool_req from)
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
            MergeFrom((gc_ls_game_track_pool_req)from);
        }

        public void MergeFrom(gc_ls_game_track_pool_req from)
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
		// Undisposed, so the caller's stream stays open after writing.
		BinaryWriter w = new BinaryWriter(stream);

		if (!Internal.Serialize(w, requestInfo_)) return false;
		return true;
	}

	public bool Deserialize(Stream stream)
	{
		BinaryReader r = new BinaryReader(stream);

		// Fills the existing request info object rather than a new one.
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
/// Non-null from construction, so Size and Serialize need no earlier setter call.
/// </summary>
private game_request_info requestInfo_ = new game_request_info();
    }
}
