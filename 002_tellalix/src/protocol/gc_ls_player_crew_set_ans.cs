/*
 * A reply message made of a short result code, answer info and money info, written to and read
 * from a binary stream in that order. The result is a value and is copied on merge, while the two
 * nested objects are shared by reference. Clear zeroes the result and empties the nested objects
 * in place. CopyFrom runs Clear and then MergeFrom, while the copy constructor behind Clone runs
 * MergeFrom alone.
 */
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    /// <summary>
    /// Answer to a crew team change: result, answer info, then the money info.
    /// </summary>
    public class gc_ls_player_crew_set_ans : IObjectBase
    {
        /// <summary>
        /// Defaults to 0 and is reset to 0 by Clear.
        /// </summary>
        private short result_;
        private player_answer_info answerInfo_ = new player_answer_info();
        private player_money_info moneyInfo_ = new player_money_info();
        public gc_ls_player_crew_set_ans()
        {
        }
        public gc_ls_player_crew_set_ans(gc_ls_player_crew_set_ans from)
        {
            MergeFrom(from);
        }

        private static TypeInfo gc_ls_player_crew_set_ansTypeInfo_ = new TypeInfo(7664275,1,"tellalix.protocol.gc_ls_player_crew_set_ans");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_crew_set_ansTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new gc_ls_player_crew_set_ans();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_player_crew_set_ans(this);
        }

        public void Clear()
        {
            result_ = 0;
            // Merged messages share nested objects, so clearing here also empties them as seen
            // from any message they were merged from.
            answerInfo_.Clear();
            moneyInfo_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int size_ = 0;
            // Each part's size comes from an Internal.Size overload, so the total follows whatever
            // those overloads report for a short and the two nested objects.
            size_ += Internal.Size(result_);
            size_ += Internal.Size(answerInfo_);
            size_ += Internal.Size(moneyInfo_);
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            // The cast throws InvalidCastException when the argument is a different message type.
            CopyFrom((gc_ls_player_crew_set_ans)from);
        }

        public void CopyFrom(gc_ls_player_crew_set_ans from)
        {
            // Without this guard, copying onto itself would clear the result and nested objects
            // before they are read.
            if( System.Object.ReferenceEquals(from, this) )
                return;

            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_crew_set_ans)from);
        }

        public void MergeFrom(gc_ls_player_crew_set_ans from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            SetResult(from.GetResult());
            SetAnswerInfo(from.GetAnswerInfo());
            SetMoneyInfo(from.GetMoneyInfo());
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            // The result goes first, so a reader must take the short before the answer info.
            if( !Internal.Serialize(binaryWriter, result_) )
                return false;
            if( !Internal.Serialize(binaryWriter, answerInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, moneyInfo_) )
                return false;

            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader binaryReader = new BinaryReader(stream);

            // The out overload replaces the result outright, unlike the nested objects, which are
            // filled in place.
            if( !Internal.Deserialize(binaryReader, out result_) )
                return false;
            if( !Internal.Deserialize(binaryReader, answerInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, moneyInfo_) )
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
