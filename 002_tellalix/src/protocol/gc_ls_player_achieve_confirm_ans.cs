/*
 * Represents a reply that carries a short result followed by three nested objects: an answer
 * record, an achievement record and a money record. Serialize writes the four fields in that
 * order, Deserialize reads them back in the same order into the existing instances, and Size adds
 * up the same four fields, so their order has to stay the same in all three. Clone and CopyFrom
 * build on MergeFrom, whose setters store references, so copies share the nested objects with
 * their source.
 */
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix
{
    namespace protocol
    {
        public class gc_ls_player_achieve_confirm_ans : IObjectBase
        {
            /// <summary>
            /// Zero by default and after Clear; it is the first value on the stream.
            /// </summary>
            private short result_ = 0;

            private player_answer_info answerInfo_ = new player_answer_info();

            private player_achieve_info achieveInfo_ = new player_achieve_info();

            /// <summary>
            /// The same money type also appears in the confirm request, but here it is the fourth
            /// and last field written.
            /// </summary>
            private player_money_info moneyInfo_ = new player_money_info();

            public gc_ls_player_achieve_confirm_ans()
            {
            }

            public gc_ls_player_achieve_confirm_ans(gc_ls_player_achieve_confirm_ans from)
            {
                // Because MergeFrom only assigns references, this copy and from share answerInfo_,
                // achieveInfo_ and moneyInfo_.
                MergeFrom(from);
            }

            //消息ID = 225515251
            static TypeInfo gc_ls_player_achieve_confirm_ansTypeInfo_ = new TypeInfo(225515251, 1, "tellalix.protocol.gc_ls_player_achieve_confirm_ans");
            static new public TypeInfo StaticTypeInfo()
            {
                return gc_ls_player_achieve_confirm_ansTypeInfo_;
            }
            public TypeInfo RuntimeTypeInfo()
            {
                return StaticTypeInfo();
            }
            public IObjectBase NewInstance() { return new gc_ls_player_achieve_confirm_ans(); }
            /// <summary>
            /// Produces a copy that shares its three nested objects with this one; only result_ is
            /// copied by value.
            /// </summary>
            public IObjectBase Clone() { return new gc_ls_player_achieve_confirm_ans(this); }

            public void Clear()
            {
                this.result_ = 0;
                this.answerInfo_.Clear();
                this.achieveInfo_.Clear();
                this.moneyInfo_.Clear();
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
                ret += Internal.Size(achieveInfo_);
                ret += Internal.Size(moneyInfo_);

                return ret;
            }

            /// <summary>
            /// Casts without a type check, so passing another message type throws
            /// InvalidCastException.
            /// </summary>
            new public void CopyFrom(IObjectBase from)
            {
                CopyFrom((gc_ls_player_achieve_confirm_ans)from);
            }

            public void CopyFrom(gc_ls_player_achieve_confirm_ans from)
            {
                // Stops Clear from emptying the source when a message is copied onto itself.
                if (from == this)

                    return;
                Clear();
                MergeFrom(from);
            }

            new public void MergeFrom(IObjectBase from)
            {
                MergeFrom((gc_ls_player_achieve_confirm_ans)from);
            }

            public void MergeFrom(gc_ls_player_achieve_confirm_ans from)
            {
                if (from == this)

                    return;
                // Copies result_ by value and the three nested objects by reference.
                SetResult(from.GetResult());
                SetAnswerInfo(from.GetAnswerInfo());
                SetAchieveInfo(from.GetAchieveInfo());
                SetMoneyInfo(from.GetMoneyInfo());
            }

            public bool Serialize(Stream stream)
            {
                BinaryWriter writer = new BinaryWriter(stream);
                // Writes result_, answerInfo_, achieveInfo_, then moneyInfo_; the first failure
                // returns false and leaves the bytes already written in the stream.
                if (!Internal.Serialize(writer, result_)) return false;
                if (!Internal.Serialize(writer, answerInfo_)) return false;
                if (!Internal.Serialize(writer, achieveInfo_)) return false;
                if (!Internal.Serialize(writer, moneyInfo_)) return false;
                return true;
            }

            public bool Deserialize(Stream stream)
            {
                BinaryReader reader = new BinaryReader(stream);
                // The read order must match Serialize exactly; a failure partway through leaves
                // the fields read before it already overwritten.
                if (!Internal.Deserialize(reader, out result_)) return false;
                if (!Internal.Deserialize(reader, answerInfo_)) return false;
                if (!Internal.Deserialize(reader, achieveInfo_)) return false;
                if (!Internal.Deserialize(reader, moneyInfo_)) return false;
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

            public player_achieve_info GetAchieveInfo()
            {
                return achieveInfo_;
            }

            public void SetAchieveInfo(player_achieve_info value)
            {
                achieveInfo_ = value;
            }

            public player_money_info GetMoneyInfo()
            {
                return moneyInfo_;
            }

            public void SetMoneyInfo(player_money_info value)
            {
                moneyInfo_ = value;
            }

        }
    }
}
