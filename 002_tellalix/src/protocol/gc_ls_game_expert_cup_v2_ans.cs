/*
 * Carries a reply with a short result code and four nested objects (answer info, cup class table,
 * expert cup class table, cup season info), and writes or reads them on a binary stream in that
 * fixed order. Size sums the same five fields. A new field has to go into Serialize and
 * Deserialize at the same position, and into Size, Clear and MergeFrom as well. Copying is by
 * reference: MergeFrom, the copy constructor and Clone hand the nested objects over through the
 * setters without duplicating them.
 */
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class gc_ls_game_expert_cup_v2_ans : IObjectBase
    {
        public gc_ls_game_expert_cup_v2_ans()
        {
        }

        public gc_ls_game_expert_cup_v2_ans(gc_ls_game_expert_cup_v2_ans from)
        {
            MergeFrom(from);
        }

	/// <summary>
	/// Single type identity for the class, returned by both type info methods.
	/// </summary>
	private static TypeInfo gc_ls_game_expert_cup_v2_ansTypeInfo_ = new TypeInfo(187959619, 1, "tellalix.protocol.gc_ls_game_expert_cup_v2_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_expert_cup_v2_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
        {
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
        {
            return new gc_ls_game_expert_cup_v2_ans();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_game_expert_cup_v2_ans(this);
        }

        public void Clear()
        {

		result_ = 0;
		// These calls empty the existing nested objects in place rather than replacing them, so
		// every message holding the same objects sees the change.
		gameAnswerInfo_.Clear();
		classTableInfo_.Clear();
		expertClassTableInfo_.Clear();
		cupSeasonInfo_.Clear();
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
		__size__ += Internal.Size(cupSeasonInfo_);
		return __size__;
        }

        // Custom copy
        public void CopyFrom(IObjectBase from)
        {
            // A message of another type makes the cast throw InvalidCastException.
            CopyFrom((gc_ls_game_expert_cup_v2_ans)from);
        }

        public void CopyFrom(gc_ls_game_expert_cup_v2_ans from)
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
            MergeFrom((gc_ls_game_expert_cup_v2_ans)from);
        }

        public void MergeFrom(gc_ls_game_expert_cup_v2_ans from)
        {
            // Check against self
            if (from == this)
            {
                return;
            }

		// The result is copied by value; the four nested objects after it become the same objects
		// as in from.
		SetResult(from.GetResult());
		SetGameAnswerInfo(from.GetGameAnswerInfo());
		SetClassTableInfo(from.GetClassTableInfo());
		SetExpertClassTableInfo(from.GetExpertClassTableInfo());
		SetCupSeasonInfo(from.GetCupSeasonInfo());
	}

        public bool Serialize(Stream stream)
	{
		// The writer is not disposed, so the caller's stream stays open.
		BinaryWriter w = new BinaryWriter(stream);

		if (!Internal.Serialize(w, result_)) return false;
		if (!Internal.Serialize(w, gameAnswerInfo_)) return false;
		if (!Internal.Serialize(w, classTableInfo_)) return false;
		if (!Internal.Serialize(w, expertClassTableInfo_)) return false;
		// Season info is written last, after the four fields this reply has in common with the
		// expert cup reply above.
		if (!Internal.Serialize(w, cupSeasonInfo_)) return false;
		return true;
	}

	public bool Deserialize(Stream stream)
	{
		BinaryReader r = new BinaryReader(stream);

		// Returns false at the first field that fails; fields read before it keep their new
		// values, and the rest keep their old ones.
		if (!Internal.Deserialize(r, out result_)) return false;
		if (!Internal.Deserialize(r, gameAnswerInfo_)) return false;
		if (!Internal.Deserialize(r, classTableInfo_)) return false;
		if (!Internal.Deserialize(r, expertClassTableInfo_)) return false;
		if (!Internal.Deserialize(r, cupSeasonInfo_)) return false;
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

	public game_cup_season_info GetCupSeasonInfo()
	{
		return cupSeasonInfo_;
	}

	public void SetCupSeasonInfo(game_cup_season_info value)
	{
	        cupSeasonInfo_ = value;
	}


private short result_;
private game_answer_info gameAnswerInfo_ = new game_answer_info();
private game_cup_class_table_info classTableInfo_ = new game_cup_class_table_info();
private game_expert_cup_class_table_info expertClassTableInfo_ = new game_expert_cup_class_table_info();
/// <summary>
/// Created empty with the message, so its getter and Serialize have an object on a fresh instance.
/// </summary>
private game_cup_season_info cupSeasonInfo_ = new game_cup_season_info();
    }
}
