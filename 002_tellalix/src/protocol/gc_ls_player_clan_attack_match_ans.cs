/*
 * Carries a result code and five nested objects for the attack match answer, and converts them to
 * and from a binary stream. Serialize writes result_, answerInfo_, moneyInfo_, clan1Info_,
 * clan2Info_ and infoList_ in that order, and Deserialize reads them in the same order. Size sums
 * the same fields, so all three methods must change together. Copying is shallow: the copy
 * constructor, Clone and CopyFrom all end in MergeFrom, which takes the source's nested objects by
 * reference, so two messages can share and change the same instances.
 */
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    /// <summary>
    /// Answer to the attack match request: both clans and the attack list.
    /// </summary>
    public class gc_ls_player_clan_attack_match_ans : IObjectBase
    {
        private short result_;
        /// <summary>
        /// Each nested field starts as its own empty instance because Clear calls Clear on it
        /// directly and would throw on null.
        /// </summary>
        private player_answer_info answerInfo_ = new player_answer_info();
        private player_money_info moneyInfo_ = new player_money_info();
        private clan_simple_info clan1Info_ = new clan_simple_info();
        private clan_simple_info clan2Info_ = new clan_simple_info();
        private clan_match_attack_list_info infoList_ = new clan_match_attack_list_info();
        public gc_ls_player_clan_attack_match_ans()
        {
        }
        public gc_ls_player_clan_attack_match_ans(gc_ls_player_clan_attack_match_ans from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// Built once per class from a numeric id, a 1 and the full type name; StaticTypeInfo and
        /// RuntimeTypeInfo both return this same instance.
        /// </summary>
        private static TypeInfo gc_ls_player_clan_attack_match_ansTypeInfo_ = new TypeInfo(266209139,1,"tellalix.protocol.gc_ls_player_clan_attack_match_ans");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_clan_attack_match_ansTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        /// <summary>
        /// Lets code that holds only an IObjectBase create an empty message of the same concrete
        /// type.
        /// </summary>
        public IObjectBase NewInstance()
        {
            return new gc_ls_player_clan_attack_match_ans();
        }

        /// <summary>
        /// Goes through the copy constructor, so after var c = m.Clone(), c's clan1Info_ and m's
        /// clan1Info_ are one object and editing either changes both.
        /// </summary>
        public IObjectBase Clone()
        {
            return new gc_ls_player_clan_attack_match_ans(this);
        }

        /// <summary>
        /// Nested objects are cleared in place rather than replaced.
        /// </summary>
        public void Clear()
        {
            result_ = 0;
            answerInfo_.Clear();
            moneyInfo_.Clear();
            clan1Info_.Clear();
            clan2Info_.Clear();
            infoList_.Clear();
        }

        /// <summary>
        /// No field is checked, so this reports true for any state.
        /// </summary>
        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// Adds Internal.Size for each field in the order Serialize writes them; a field added to
        /// Serialize must be added here as well.
        /// </summary>
        public int Size()
        {
            int size_ = 0;
            size_ += Internal.Size(result_);
            size_ += Internal.Size(answerInfo_);
            size_ += Internal.Size(moneyInfo_);
            size_ += Internal.Size(clan1Info_);
            size_ += Internal.Size(clan2Info_);
            size_ += Internal.Size(infoList_);
            return size_;
        }

        /// <summary>
        /// A message of another type throws InvalidCastException at this cast; null passes it and
        /// fails in MergeFrom at the first getter.
        /// </summary>
        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((gc_ls_player_clan_attack_match_ans)from);
        }

        public void CopyFrom(gc_ls_player_clan_attack_match_ans from)
        {
            // Without this guard, CopyFrom(this) would clear the data and then merge from the
            // emptied self.
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // Clear empties the nested objects held now, including any shared with another
            // message, before MergeFrom swaps in the source's references.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_clan_attack_match_ans)from);
        }

        /// <summary>
        /// Nested objects are shared by reference with the source after the merge.
        /// </summary>
        public void MergeFrom(gc_ls_player_clan_attack_match_ans from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            SetResult(from.GetResult());
            SetAnswerInfo(from.GetAnswerInfo());
            SetMoneyInfo(from.GetMoneyInfo());
            SetClan1Info(from.GetClan1Info());
            SetClan2Info(from.GetClan2Info());
            SetInfoList(from.GetInfoList());
        }

        public bool Serialize(Stream stream)
        {
            // A new writer wraps the caller's stream on each call and is never disposed, so the
            // stream stays open and its position moves forward by what is written.
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            // On false, the fields before the failing one are already written, so the stream holds
            // a partial message.
            if( !Internal.Serialize(binaryWriter, result_) )
                return false;
            if( !Internal.Serialize(binaryWriter, answerInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, moneyInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, clan1Info_) )
                return false;
            if( !Internal.Serialize(binaryWriter, clan2Info_) )
                return false;
            if( !Internal.Serialize(binaryWriter, infoList_) )
                return false;

            return true;
        }

        /// <summary>
        /// Nested objects are read in place; stops with false at the first field that fails.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader binaryReader = new BinaryReader(stream);

            // A failure leaves the fields read so far with new values and the rest with their old
            // ones.
            if( !Internal.Deserialize(binaryReader, out result_) )
                return false;
            // Reading in place means that a nested object shared with another message through
            // MergeFrom also changes for that message.
            if( !Internal.Deserialize(binaryReader, answerInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, moneyInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, clan1Info_) )
                return false;
            if( !Internal.Deserialize(binaryReader, clan2Info_) )
                return false;
            if( !Internal.Deserialize(binaryReader, infoList_) )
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

        /// <summary>
        /// Returns the live instance, not a copy, so changes made through it alter this message.
        /// </summary>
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

        public clan_simple_info GetClan1Info()
        {
            return clan1Info_;
        }

        public void SetClan1Info(clan_simple_info value)
        {
            clan1Info_ = value;
        }

        public clan_simple_info GetClan2Info()
        {
            return clan2Info_;
        }

        public void SetClan2Info(clan_simple_info value)
        {
            clan2Info_ = value;
        }

        public clan_match_attack_list_info GetInfoList()
        {
            return infoList_;
        }

        /// <summary>
        /// The value is stored without a null check; a null here makes a later Clear throw.
        /// </summary>
        public void SetInfoList(clan_match_attack_list_info value)
        {
            infoList_ = value;
        }
    }
}
