/*
 * Reply message with a short result code, an answer info object and an invite gift reward table,
 * written to a binary stream in that order and read back in the same order. Size totals the same
 * three fields. Clear resets the result and empties both nested objects in place. MergeFrom, the
 * copy constructor and Clone share the nested objects with the source through the setters.
 */
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class gc_ls_game_invite_gift_reward_table_ans : IObjectBase
    {
        public gc_ls_game_invite_gift_reward_table_ans()
        {
        }

        public gc_ls_game_invite_gift_reward_table_ans(gc_ls_game_invite_gift_reward_table_ans from)
        {
            MergeFrom(from);
        }

	/// <summary>
	/// Type identity returned by StaticTypeInfo and RuntimeTypeInfo alike.
	/// </summary>
	private static TypeInfo gc_ls_game_invite_gift_reward_table_ansTypeInfo_ = new TypeInfo(87087779, 1, "tellalix.protocol.gc_ls_game_invite_gift_reward_table_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_invite_gift_reward_table_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
        {
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
        {
            return new gc_ls_game_invite_gift_reward_table_ans();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_game_invite_gift_reward_table_ans(this);
        }

        public void Clear()
        {

		result_ = 0;
		// Empties the existing objects in place, so any message sharing them sees the change.
		answerInfo_.Clear();
		giftRewardTable_.Clear();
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
		__size__ += Internal.Size(giftRewardTable_);
		return __size__;
        }

        // Custom copy
        public void CopyFrom(IObjectBase from)
        {
            // The cast throws InvalidCastException for another message type.
            CopyFrom((gc_ls_game_invite_gift_reward_table_ans)from);
        }

        public void CopyFrom(gc_ls_game_invite_gift_reward_table_ans from)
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
            MergeFrom((gc_ls_game_invite_gift_reward_table_ans)from);
        }

        public void MergeFrom(gc_ls_game_invite_gift_reward_table_ans from)
        {
            // Check against self
            if (from == this)
            {
                return;
            }

		// The result is copied by value; answer info and the reward table become the same objects
		// as in from.
		SetResult(from.GetResult());
		SetAnswerInfo(from.GetAnswerInfo());
		SetGiftRewardTable(from.GetGiftRewardTable());
	}

        public bool Serialize(Stream stream)
	{
		// The writer stays undisposed, leaving the caller's stream open.
		BinaryWriter w = new BinaryWriter(stream);

		if (!Internal.Serialize(w, result_)) return false;
		if (!Internal.Serialize(w, answerInfo_)) return false;
		if (!Internal.Serialize(w, giftRewardTable_)) return false;
		return true;
	}

	public bool Deserialize(Stream stream)
	{
		BinaryReader r = new BinaryReader(stream);

		// The first failing field makes the method return false; fields already read keep their
		// new values.
		if (!Internal.Deserialize(r, out result_)) return false;
		if (!Internal.Deserialize(r, answerInfo_)) return false;
		if (!Internal.Deserialize(r, giftRewardTable_)) return false;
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

	public game_invite_gift_reward_table_info GetGiftRewardTable()
	{
		return giftRewardTable_;
	}

	public void SetGiftRewardTable(game_invite_gift_reward_table_info value)
	{
	        giftRewardTable_ = value;
	}


private short result_;
private game_answer_info answerInfo_ = new game_answer_info();
/// <summary>
/// Starts as an empty instance, so the getter, Size and Serialize have an object on a new reply.
/// </summary>
private game_invite_gift_reward_table_info giftRewardTable_ = new game_invite_gift_reward_table_info();
    }
}
