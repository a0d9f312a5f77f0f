/*
 * Holds a reply made of a short result code and three nested table objects, and moves it to and
 * from a binary stream in a fixed order: result, answer info, cup class table, expert cup class
 * table. Size adds up the same four fields, and Deserialize must read them in the order Serialize
 * writes them. Copying is shallow: MergeFrom, the copy constructor and Clone pass the nested
 * objects by reference through the setters, so two messages can end up sharing one table object.
 */
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class gc_ls_game_expert_cup_ans : IObjectBase
    {
        public gc_ls_game_expert_cup_ans()
        {
        }

        public gc_ls_game_expert_cup_ans(gc_ls_game_expert_cup_ans from)
        {
            MergeFrom(from);
        }

	/// <summary>
	/// Type identity shared by every instance, and returned by both StaticTypeInfo and
	/// RuntimeTypeInfo.
	/// </summary>
	private static TypeInfo gc_ls_game_expert_cup_ansTypeInfo_ = new TypeInfo(99716627, 1, "tellalix.protocol.gc_ls_game_expert_cup_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_expert_cup_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
        {
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
        {
            return new gc_ls_game_expert_cup_ans();
        }

        public IObjectBase Clone()
        {
            // The clone holds the same nested tables as this message, because the copy constructor
            // merges by reference.
            return new gc_ls_game_expert_cup_ans(this);
        }

        /// <summary>
        /// Replaces the nested tables with new empty ones, so tables shared with another message
        /// keep their data.
        /// </summary>
        public void Clear()
        {

		// Replacement matters in CopyFrom, which runs Clear before MergeFrom: if this message
		// already shares tables with from, clearing them in place would empty from's data before
		// it is copied.
		result_ = 0;
		gameAnswerInfo_ = new game_answer_info();
		classTableInfo_ = new game_cup_class_table_info();
		expertClassTableInfo_ = new game_expert_cup_class_table_info();
	}

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int __size__ = 0;


		__size__ += Internal.Size(result_);
		__size__ += Internal.Size(gameAnswerInfo_);
		__size__ += Internal.Size(classTableInfo_);
		__size__ += Internal.Size(expertClassTableInfo_);
		return __size__;
        }

        // Custom copy
        public void CopyFrom(IObjectBase from)
        {
            // The cast throws InvalidCastException when from is another message type, and a null
            // from gets through the self check and fails on the first getter in MergeFrom.
            CopyFrom((gc_ls_game_expert_cup_ans)from);
        }

        public void CopyFrom(gc_ls_game_expert_cup_ans from)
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
            MergeFrom((gc_ls_game_expert_cup_ans)from);
        }

        public void MergeFrom(gc_ls_game_expert_cup_ans from)
        {
            // Check against self
            if (from == this)
            {
                return;
            }

		SetResult(from.GetResult());
		SetGameAnswerInfo(from.GetGameAnswerInfo());
		SetClassTableInfo(from.GetClassTableInfo());
		SetExpertClassTableInfo(from.GetExpertClassTableInfo());
	}

        public bool Serialize(Stream stream)
	{
		// The writer is left undisposed, so the caller's stream stays open after the call.
		BinaryWriter w = new BinaryWriter(stream);

		// Stops at the first field that fails and returns false, leaving whatever was already
		// written in the stream.
		if (!Internal.Serialize(w, result_)) return false;
		if (!Internal.Serialize(w, gameAnswerInfo_)) return false;
		if (!Internal.Serialize(w, classTableInfo_)) return false;
		if (!Internal.Serialize(w, expertClassTableInfo_)) return false;
		return true;
	}

	public bool Deserialize(Stream stream)
	{
		BinaryReader r = new BinaryReader(stream);

		// The short result is read through out, while the nested tables are filled in place; on a
		// failure, fields read earlier keep their new values.
		if (!Internal.Deserialize(r, out result_)) return false;
		if (!Internal.Deserialize(r, gameAnswerInfo_)) return false;
		if (!Internal.Deserialize(r, classTableInfo_)) return false;
		if (!Internal.Deserialize(r, expertClassTableInfo_)) return false;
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

	public game_answer_info GetGameAnswerInfo()
	{
		return gameAnswerInfo_;
	}

	public void SetGameAnswerInfo(game_answer_info value)
	{
	        gameAnswerInfo_ = value;
	}

	public game_cup_class_table_info GetClassTableInfo()
	{
		return classTableInfo_;
	}

	public void SetClassTableInfo(game_cup_class_table_info value)
	{
	        classTableInfo_ = value;
	}

	public game_expert_cup_class_table_info GetExpertClassTableInfo()
	{
		return expertClassTableInfo_;
	}

	public void SetExpertClassTableInfo(game_expert_cup_class_table_info value)
	{
	        expertClassTableInfo_ = value;
	}


private short result_;
/// <summary>
/// Each nested field starts as an empty instance, so a fresh message can be sized and serialized at
/// once; the setters store whatever they are given without checks.
/// </summary>
private game_answer_info gameAnswerInfo_ = new game_answer_info();
private game_cup_class_table_info classTableInfo_ = new game_cup_class_table_info();
private game_expert_cup_class_table_info expertClassTableInfo_ = new game_expert_cup_class_table_info();
    }
}
