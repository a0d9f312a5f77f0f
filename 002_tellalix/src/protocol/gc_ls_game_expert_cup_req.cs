/*
 * Wraps one request info object in a request message and writes or reads it as the message's whole
 * binary body. Size, Serialize and Deserialize each handle only that one field. MergeFrom copies
 * its reference, so a copied or cloned request shares the same request info object as its source.
 */
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class gc_ls_game_expert_cup_req : IObjectBase
    {
        public gc_ls_game_expert_cup_req()
        {
        }

        public gc_ls_game_expert_cup_req(gc_ls_game_expert_cup_req from)
        {
            MergeFrom(from);
        }

	/// <summary>
	/// Static type identity returned by both StaticTypeInfo and RuntimeTypeInfo.
	/// </summary>
	private static TypeInfo gc_ls_game_expert_cup_reqTypeInfo_ = new TypeInfo(99725953, 1, "tellalix.protocol.gc_ls_game_expert_cup_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_expert_cup_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
        {
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
        {
            return new gc_ls_game_expert_cup_req();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_game_expert_cup_req(this);
        }

        public void Clear()
        {

		// Empties the current request info in place instead of replacing it, so any other message
		// holding the same object sees it emptied as well.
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
            CopyFrom((gc_ls_game_expert_cup_req)from);
        }

        public void CopyFrom(gc_ls_game_expert_cup_req from)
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
            MergeFrom((gc_ls_game_expert_cup_req)from);
        }

        public void MergeFrom(gc_ls_game_expert_cup_req from)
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
		// The writer is not disposed, which keeps the caller's stream open.
		BinaryWriter w = new BinaryWriter(stream);

		if (!Internal.Serialize(w, requestInfo_)) return false;
		return true;
	}

	public bool Deserialize(Stream stream)
	{
		BinaryReader r = new BinaryReader(stream);

		// Fills the existing request info object instead of creating a new one.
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
/// Starts non-null, so a freshly built request can be sized and serialized at once.
/// </summary>
private game_request_info requestInfo_ = new game_request_info();
    }
}
