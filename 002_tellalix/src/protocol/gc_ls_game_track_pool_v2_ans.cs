/*
 * Holds one reply message made of a short result and three nested objects, an answer record and
 * two track-pool tables of the same type, and moves it to and from a binary stream. Serialize and
 * Deserialize walk the four fields in one fixed order, and Size adds up the same four fields in
 * that order, so a new field has to be added to all three and also to Clear and MergeFrom. Copies
 * made by Clone, CopyFrom or MergeFrom share the nested objects by reference instead of
 * duplicating them.
 */
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix
{
    namespace protocol
    {
        public class gc_ls_game_track_pool_v2_ans : IObjectBase
        {
            /// <summary>
            /// Starts at 0, and Clear puts it back to 0; it is always the first field written and
            /// the first one read.
            /// </summary>
            private short result_ = 0;

            private game_answer_info answerInfo_ = new game_answer_info();

            private game_track_pool_table_info trackPoolTableInfo_ = new game_track_pool_table_info();

            /// <summary>
            /// Has the same type as trackPoolTableInfo_, so only its position tells the two apart
            /// on the stream: it is always the last field written and read.
            /// </summary>
            private game_track_pool_table_info raceTrackPoolTableInfo_ = new game_track_pool_table_info();

            public gc_ls_game_track_pool_v2_ans()
            {
            }

            public gc_ls_game_track_pool_v2_ans(gc_ls_game_track_pool_v2_ans from)
            {
                // Clone goes through this constructor, so the new message holds the same nested
                // instances as from, not copies of them.
                MergeFrom(from);
            }

            //消息ID = 63422531
            static TypeInfo gc_ls_game_track_pool_v2_ansTypeInfo_ = new TypeInfo(63422531, 1, "tellalix.protocol.gc_ls_game_track_pool_v2_ans");
            /// <summary>
            /// RuntimeTypeInfo returns this same static object, so a message reached through
            /// IObjectBase reports the same id and name as the class itself.
            /// </summary>
            static new public TypeInfo StaticTypeInfo()
            {
                return gc_ls_game_track_pool_v2_ansTypeInfo_;
            }
            public TypeInfo RuntimeTypeInfo()
            {
                return StaticTypeInfo();
            }
            public IObjectBase NewInstance() { return new gc_ls_game_track_pool_v2_ans(); }
            public IObjectBase Clone() { return new gc_ls_game_track_pool_v2_ans(this); }

            /// <summary>
            /// Empties the nested objects in place instead of replacing them, so any message that
            /// shares them after a Clone or MergeFrom sees them emptied too.
            /// </summary>
            public void Clear()
            {
                this.result_ = 0;
                this.answerInfo_.Clear();
                this.trackPoolTableInfo_.Clear();
                this.raceTrackPoolTableInfo_.Clear();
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
                ret += Internal.Size(trackPoolTableInfo_);
                ret += Internal.Size(raceTrackPoolTableInfo_);

                return ret;
            }

            /// <summary>
            /// The cast is unchecked: another message type throws InvalidCastException, and null
            /// passes the cast and then throws NullReferenceException when MergeFrom reads from it.
            /// </summary>
            new public void CopyFrom(IObjectBase from)
            {
                CopyFrom((gc_ls_game_track_pool_v2_ans)from);
            }

            public void CopyFrom(gc_ls_game_track_pool_v2_ans from)
            {
                // Without this check, Clear would empty this message's own fields before MergeFrom
                // read them, and the message would end up blank.
                if (from == this)

                    return;
                Clear();
                MergeFrom(from);
            }

            new public void MergeFrom(IObjectBase from)
            {
                MergeFrom((gc_ls_game_track_pool_v2_ans)from);
            }

            public void MergeFrom(gc_ls_game_track_pool_v2_ans from)
            {
                if (from == this)

                    return;
                // Each setter stores the reference it is given, so afterwards both messages point
                // at the same three nested objects.
                SetResult(from.GetResult());
                SetAnswerInfo(from.GetAnswerInfo());
                SetTrackPoolTableInfo(from.GetTrackPoolTableInfo());
                SetRaceTrackPoolTableInfo(from.GetRaceTrackPoolTableInfo());
            }

            public bool Serialize(Stream stream)
            {
                BinaryWriter writer = new BinaryWriter(stream);
                if (!Internal.Serialize(writer, result_)) return false;
                if (!Internal.Serialize(writer, answerInfo_)) return false;
                if (!Internal.Serialize(writer, trackPoolTableInfo_)) return false;
                if (!Internal.Serialize(writer, raceTrackPoolTableInfo_)) return false;
                return true;
            }

            public bool Deserialize(Stream stream)
            {
                BinaryReader reader = new BinaryReader(stream);
                // Reads into the existing nested instances, in the order Serialize wrote them; if
                // a step fails, the fields read before it keep their new values.
                if (!Internal.Deserialize(reader, out result_)) return false;
                if (!Internal.Deserialize(reader, answerInfo_)) return false;
                if (!Internal.Deserialize(reader, trackPoolTableInfo_)) return false;
                if (!Internal.Deserialize(reader, raceTrackPoolTableInfo_)) return false;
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

            public game_track_pool_table_info GetRaceTrackPoolTableInfo()
            {
                return raceTrackPoolTableInfo_;
            }

            public void SetRaceTrackPoolTableInfo(game_track_pool_table_info value)
            {
                raceTrackPoolTableInfo_ = value;
            }

        }
    }
}
