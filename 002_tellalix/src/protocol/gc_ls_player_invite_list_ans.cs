/*
 * Holds the answer to an invite list request: a short result code plus nested answer, money and
 * invite table objects. It is encoded to and decoded from a byte stream through SpringCat's
 * Internal helpers. Serialize, Deserialize and Size agree on one field order: result, answer info,
 * money info, invite table. That order is the byte layout the other end must read. Copies made
 * with MergeFrom or Clone share the three nested objects with their source by reference.
 */
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    public class gc_ls_player_invite_list_ans : IObjectBase
    {
        private short result_;
        private player_answer_info answerInfo_ = new player_answer_info();
        private player_money_info moneyInfo_ = new player_money_info();
        /// <summary>
        /// The invite table is one nested object; its row count and layout are handled by its own
        /// type through Internal.
        /// </summary>
        private player_invite_table_info inviteTableInfo_ = new player_invite_table_info();
        public gc_ls_player_invite_list_ans()
        {
        }
        public gc_ls_player_invite_list_ans(gc_ls_player_invite_list_ans from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// The static descriptor returned by StaticTypeInfo and RuntimeTypeInfo, shared by every
        /// instance of this message.
        /// </summary>
        private static TypeInfo gc_ls_player_invite_list_ansTypeInfo_ = new TypeInfo(188357939,1,"tellalix.protocol.gc_ls_player_invite_list_ans");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_invite_list_ansTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            // Returns an empty message, with result 0 and freshly built nested objects.
            return new gc_ls_player_invite_list_ans();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_player_invite_list_ans(this);
        }

        public void Clear()
        {
            // Sets the result to 0 and clears each nested object in place. The objects are not
            // replaced, so anything sharing them also sees the cleared state.
            result_ = 0;
            answerInfo_.Clear();
            moneyInfo_.Clear();
            inviteTableInfo_.Clear();
        }

        public bool Initialized()
        {
            // No required fields are checked; the method always returns true.
            return true;
        }

        public int Size()
        {
            int size_ = 0;
            // Each part's size is added in the same order Serialize writes the parts.
            size_ += Internal.Size(result_);
            size_ += Internal.Size(answerInfo_);
            size_ += Internal.Size(moneyInfo_);
            size_ += Internal.Size(inviteTableInfo_);
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            // A message of another type throws InvalidCastException at this cast.
            CopyFrom((gc_ls_player_invite_list_ans)from);
        }

        public void CopyFrom(gc_ls_player_invite_list_ans from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // MergeFrom overwrites every field after the Clear, so the result matches the source.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_invite_list_ans)from);
        }

        public void MergeFrom(gc_ls_player_invite_list_ans from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // The result code is copied as a value. The answer, money and invite table objects are
            // shared with the source from here on.
            SetResult(from.GetResult());
            SetAnswerInfo(from.GetAnswerInfo());
            SetMoneyInfo(from.GetMoneyInfo());
            SetInviteTableInfo(from.GetInviteTableInfo());
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            // The write order is fixed and must match Deserialize. A false from any step ends the
            // call early with a partly written stream.
            if( !Internal.Serialize(binaryWriter, result_) )
                return false;
            if( !Internal.Serialize(binaryWriter, answerInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, moneyInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, inviteTableInfo_) )
                return false;

            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader binaryReader = new BinaryReader(stream);

            // The reads follow the write order. A failure returns false after any earlier fields
            // have already been replaced.
            if( !Internal.Deserialize(binaryReader, out result_) )
                return false;
            if( !Internal.Deserialize(binaryReader, answerInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, moneyInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, inviteTableInfo_) )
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
        public player_invite_table_info GetInviteTableInfo()
        {
            return inviteTableInfo_;
        }

        public void SetInviteTableInfo(player_invite_table_info value)
        {
            inviteTableInfo_ = value;
        }
    }
}
