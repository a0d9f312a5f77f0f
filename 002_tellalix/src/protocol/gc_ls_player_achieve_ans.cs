/*
 * Carries a reply with a short result, an answer record and an achievement table, and writes them
 * to or reads them from a binary stream in that order. Size walks the same three fields in the
 * same order, so all three methods, Clear and MergeFrom have to change together when a field is
 * added. Clone and CopyFrom both go through MergeFrom, which copies the result value but shares
 * the two nested objects by reference.
 */
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix
{
    namespace protocol
    {
        public class gc_ls_player_achieve_ans : IObjectBase
        {
            /// <summary>
            /// Defaults to 0 and is reset to 0 by Clear; on the stream it comes before both nested
            /// objects.
            /// </summary>
            private short result_ = 0;

            private player_answer_info answerInfo_ = new player_answer_info();

            private player_achieve_table_info achieveTable_ = new player_achieve_table_info();

            public gc_ls_player_achieve_ans()
            {
            }

            public gc_ls_player_achieve_ans(gc_ls_player_achieve_ans from)
            {
                // The copy shares answerInfo_ and achieveTable_ with from, so changing either
                // table through one message shows up in the other.
                MergeFrom(from);
            }

            //消息ID = 106819635
            static TypeInfo gc_ls_player_achieve_ansTypeInfo_ = new TypeInfo(106819635, 1, "tellalix.protocol.gc_ls_player_achieve_ans");
            /// <summary>
            /// RuntimeTypeInfo hands back this same static instance, so the type and each of its
            /// objects report one identical TypeInfo.
            /// </summary>
            static new public TypeInfo StaticTypeInfo()
            {
                return gc_ls_player_achieve_ansTypeInfo_;
            }
            public TypeInfo RuntimeTypeInfo()
            {
                return StaticTypeInfo();
            }
            public IObjectBase NewInstance() { return new gc_ls_player_achieve_ans(); }
            public IObjectBase Clone() { return new gc_ls_player_achieve_ans(this); }

            /// <summary>
            /// Calls Clear on the current nested instances, which may be shared with another
            /// message after a merge, rather than creating new ones.
            /// </summary>
            public void Clear()
            {
                this.result_ = 0;
                this.answerInfo_.Clear();
                this.achieveTable_.Clear();
            }

            public bool Initialized()
            {
                return true;
            }

            public int Size()
            {
                int ret = 0;
                ret += Internal.Size(result_);
                ret += Internal.Size(answerInfo_);
                ret += Internal.Size(achieveTable_);

                return ret;
            }

            /// <summary>
            /// A message of another type throws InvalidCastException here; null is only caught
            /// later, as a NullReferenceException inside MergeFrom.
            /// </summary>
            new public void CopyFrom(IObjectBase from)
            {
                CopyFrom((gc_ls_player_achieve_ans)from);
            }

            public void CopyFrom(gc_ls_player_achieve_ans from)
            {
                // Returning early matters, because Clear on itself would wipe the very fields
                // MergeFrom is about to read.
                if (from == this)

                    return;
                Clear();
                MergeFrom(from);
            }

            new public void MergeFrom(IObjectBase from)
            {
                MergeFrom((gc_ls_player_achieve_ans)from);
            }

            public void MergeFrom(gc_ls_player_achieve_ans from)
            {
                if (from == this)

                    return;
                SetResult(from.GetResult());
                SetAnswerInfo(from.GetAnswerInfo());
                SetAchieveTable(from.GetAchieveTable());
            }

            public bool Serialize(Stream stream)
            {
                BinaryWriter writer = new BinaryWriter(stream);
                // Returns false at the first failing field, and whatever was already written stays
                // in the stream.
                if (!Internal.Serialize(writer, result_)) return false;
                if (!Internal.Serialize(writer, answerInfo_)) return false;
                if (!Internal.Serialize(writer, achieveTable_)) return false;
                return true;
            }

            public bool Deserialize(Stream stream)
            {
                BinaryReader reader = new BinaryReader(stream);
                // Fields are filled one by one, so a failure partway through leaves result_ and
                // any nested object read before it already changed.
                if (!Internal.Deserialize(reader, out result_)) return false;
                if (!Internal.Deserialize(reader, answerInfo_)) return false;
                if (!Internal.Deserialize(reader, achieveTable_)) return false;
                return true;
            }

            //Get & Set
            public short GetResult()
            {
                return result_;
            }

            public void SetResult(short value)
            {
                result_ = value;
            }

            public player_answer_info GetAnswerInfo()
            {
                return answerInfo_;
            }

            public void SetAnswerInfo(player_answer_info value)
            {
                answerInfo_ = value;
            }

            public player_achieve_table_info GetAchieveTable()
            {
                return achieveTable_;
            }

            public void SetAchieveTable(player_achieve_table_info value)
            {
                achieveTable_ = value;
            }

        }
    }
}
