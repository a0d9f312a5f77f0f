/*
 * Reply message carrying a short result code, an answer info object and a track pool table,
 * written to and read from a binary stream in that fixed order. Size adds up the same three
 * fields. Copying through MergeFrom, the copy constructor or Clone is shallow, because the nested
 * objects are handed over by reference.
 */
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class gc_ls_game_track_pool_ans : IObjectBase
    {
        public gc_ls_game_track_pool_ans()
        {
        }

        public gc_ls_game_track_pool_ans(gc_ls_game_track_pool_ans from)
        {
            MergeFrom(from);
        }

	/// <summary>
	/// Static type identity, returned by both type info methods.
	/// </summary>
	private static TypeInfo gc_ls_game_track_pool_ansTypeInfo_ = new TypeInfo(243336003, 1, "tellalix.protocol.gc_ls_game_track_pool_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_track_pool_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
        {
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
        {
            return new gc_ls_game_track_pool_ans();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_game_track_pool_ans(this);
        }

        public void Clear()
        {

		result_ = 0;
		// Clears the current nested objects in place; messages sharing them after a merge are
		// emptied too.
		answerInfo_.Clear();
		trackPoolTableInfo_.Clear();
	}

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int __size__ = 0;


		__size__ += Internal.Size(result_);
		__size__ += Internal.Size(answerInfo_);
		__size__ += Internal.Size(trackPoolTableInfo_);
		return __size__;
        }

        // Custom copy
        public void CopyFrom(IObjectBase from)
        {
            // A message of another type makes this cast throw InvalidCastException.
            CopyFrom((gc_ls_game_track_pool_ans)from);
        }

        public void CopyFrom(gc_ls_game_track_pool_ans from)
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
            MergeFrom((gc_ls_game_track_pool_ans)from);
        }

        public void MergeFrom(gc_ls_game_track_pool_ans from)
        {
            // Check against self
            if (from == this)
            {
                return;
            }

		// Only the short result is copied by value; the two nested objects are shared with from.
		SetResult(from.GetResult());
		SetAnswerInfo(from.GetAnswerInfo());
		SetTrackPoolTableInfo(from.GetTrackPoolTableInfo());
	}

        public bool Serialize(Stream stream)
	{
		// The writer is not disposed, so the caller's stream remains open.
		BinaryWriter w = new BinaryWriter(stream);

		if (!Internal.Serialize(w, result_)) return false;
		if (!Internal.Serialize(w, answerInfo_)) return false;
		if (!Internal.Serialize(w, trackPoolTableInfo_)) return false;
		return true;
	}

	public bool Deserialize(Stream stream)
	{
		BinaryReader r = new BinaryReader(stream);

		// Reading stops at the first failing field and returns false, leaving later fields as they
		// were.
		if (!Internal.Deserialize(r, out result_)) return false;
		if (!Internal.Deserialize(r, answerInfo_)) return false;
		if (!Internal.Deserialize(r, trackPoolTableInfo_)) return false;
		return true;
	}


	public short GetResult()
	{
		return result_;
	}

	public void SetResult(short value)
	{
	        result_ = value;
	}

	public game_answer_info GetAnswerInfo()
	{
		return answerInfo_;
	}

	public void SetAnswerInfo(game_answer_info value)
	{
	        answerInfo_ = value;
	}

	public game_track_pool_table_info GetTrackPoolTableInfo()
	{
		return trackPoolTableInfo_;
	}

	public void SetTrackPoolTableInfo(game_track_pool_table_info value)
	{
	        trackPoolTableInfo_ = value;
	}


private short result_;
private game_answer_info answerInfo_ = new game_answer_info();
/// <summary>
/// Created empty, so a new reply can be sized and serialized without setting it first.
/// </summary>
private game_track_pool_table_info trackPoolTableInfo_ = new game_track_pool_table_info();
    }
}
