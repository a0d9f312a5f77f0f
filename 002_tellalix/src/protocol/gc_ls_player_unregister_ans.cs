/*
 * Holds the answer to a player unregister request: a short result code and a nested answer info
 * object. Both fields are written to and read from a byte stream through SpringCat's Internal
 * helpers, result first, then answer info. Size sums the two parts in that same order. MergeFrom
 * copies the result as a value and shares the answer object by reference.
 */
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    public class gc_ls_player_unregister_ans : IObjectBase
    {
        private short result_;
        /// <summary>
        /// Built with the message, so Clear, Size and Serialize can call into it immediately.
        /// </summary>
        private player_answer_info answerInfo_ = new player_answer_info();
        public gc_ls_player_unregister_ans()
        {
        }
        public gc_ls_player_unregister_ans(gc_ls_player_unregister_ans from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// The static descriptor returned for every instance by StaticTypeInfo and RuntimeTypeInfo.
        /// </summary>
        private static TypeInfo gc_ls_player_unregister_ansTypeInfo_ = new TypeInfo(220651075,1,"tellalix.protocol.gc_ls_player_unregister_ans");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_unregister_ansTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new gc_ls_player_unregister_ans();
        }

        public IObjectBase Clone()
        {
            // The clone gets its own result code but shares the answer info object with this
            // message.
            return new gc_ls_player_unregister_ans(this);
        }

        public void Clear()
        {
            // Resets the result to 0 and empties the answer object in place.
            result_ = 0;
            answerInfo_.Clear();
        }

        public bool Initialized()
        {
            // Always reports ready; no field is validated.
            return true;
        }

        public int Size()
        {
            int size_ = 0;
            size_ += Internal.Size(result_);
            size_ += Internal.Size(answerInfo_);
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            // A message of another type throws InvalidCastException.
            CopyFrom((gc_ls_player_unregister_ans)from);
        }

        public void CopyFrom(gc_ls_player_unregister_ans from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // After Clear, MergeFrom sets both fields, so this message ends up matching the
            // source.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_unregister_ans)from);
        }

        public void MergeFrom(gc_ls_player_unregister_ans from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            SetResult(from.GetResult());
            SetAnswerInfo(from.GetAnswerInfo());
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            // A false from either write ends the call, and any bytes already written stay in the
            // stream.
            if( !Internal.Serialize(binaryWriter, result_) )
                return false;
            if( !Internal.Serialize(binaryWriter, answerInfo_) )
                return false;

            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader binaryReader = new BinaryReader(stream);

            // If the answer info read fails, the result code has already been replaced from the
            // stream.
            if( !Internal.Deserialize(binaryReader, out result_) )
                return false;
            if( !Internal.Deserialize(binaryReader, answerInfo_) )
                return false;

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
        public player_answer_info GetAnswerInfo()
        {
            return answerInfo_;
        }

        public void SetAnswerInfo(player_answer_info value)
        {
            answerInfo_ = value;
        }
    }
}
