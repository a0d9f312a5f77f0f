/*
 * Carries the answer to a clan request and converts it to and from a binary stream. Its fields are
 * a short result code followed by answer and money records, a full clan record, a simpler record
 * for the enemy clan and two match-result records. Size, Serialize and Deserialize visit these
 * seven fields in the same fixed order, and that order is the wire layout. The result code is read
 * through an out parameter, while the six records are filled in place. The copy constructor,
 * Clone, CopyFrom and MergeFrom all assign through the setters, so copies share the six records
 * with their source.
 */
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    /// <summary>
    /// Answer to the clan request: the clan, the enemy clan and the last two match results.
    /// </summary>
    public class gc_ls_player_clan_ans : IObjectBase
    {
        /// <summary>
        /// Starts at 0 and Clear sets it back to 0; it is written before every record.
        /// </summary>
        private short result_;
        /// <summary>
        /// Each record starts as a new empty object, so the getters return non-null values unless a
        /// setter is given null.
        /// </summary>
        private player_answer_info answerInfo_ = new player_answer_info();
        private player_money_info moneyInfo_ = new player_money_info();
        private clan_info clanInfo_ = new clan_info();
        /// <summary>
        /// Uses clan_simple_info, not clan_info, so the enemy clan is read and written with a
        /// different layout from the player's clan.
        /// </summary>
        private clan_simple_info enemyClanInfo_ = new clan_simple_info();
        /// <summary>
        /// matchResult_ and latestMatchResult_ have the same type, so swapping their order in
        /// Serialize or Deserialize would fail no read and would silently exchange the two results.
        /// </summary>
        private clan_match_result_info matchResult_ = new clan_match_result_info();
        private clan_match_result_info latestMatchResult_ = new clan_match_result_info();
        public gc_ls_player_clan_ans()
        {
        }
        /// <summary>
        /// Copies the result code by value and shares the six records with from; a null from throws
        /// NullReferenceException.
        /// </summary>
        public gc_ls_player_clan_ans(gc_ls_player_clan_ans from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// One TypeInfo for the class, returned by both StaticTypeInfo and RuntimeTypeInfo; its id
        /// and name go to TypeInfo unchanged.
        /// </summary>
        private static TypeInfo gc_ls_player_clan_ansTypeInfo_ = new TypeInfo(2883523,1,"tellalix.protocol.gc_ls_player_clan_ans");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_clan_ansTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            // Returns an empty answer with fresh records; Clone instead returns one that shares
            // this answer's records.
            return new gc_ls_player_clan_ans();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_player_clan_ans(this);
        }

        /// <summary>
        /// Nested objects are cleared in place rather than replaced.
        /// </summary>
        public void Clear()
        {
            // The result code is a value, so it is reset by assignment rather than by a Clear
            // call.
            result_ = 0;
            answerInfo_.Clear();
            moneyInfo_.Clear();
            clanInfo_.Clear();
            enemyClanInfo_.Clear();
            matchResult_.Clear();
            latestMatchResult_.Clear();
        }

        public bool Initialized()
        {
            // No field is checked, so an answer with every record empty still reports true.
            return true;
        }

        public int Size()
        {
            // Sums the sizes of the same seven fields, in the same order, that Serialize writes;
            // adding a field to only one of them makes the size wrong.
            int size_ = 0;
            size_ += Internal.Size(result_);
            size_ += Internal.Size(answerInfo_);
            size_ += Internal.Size(moneyInfo_);
            size_ += Internal.Size(clanInfo_);
            size_ += Internal.Size(enemyClanInfo_);
            size_ += Internal.Size(matchResult_);
            size_ += Internal.Size(latestMatchResult_);
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            // A source of another message type throws InvalidCastException here.
            CopyFrom((gc_ls_player_clan_ans)from);
        }

        public void CopyFrom(gc_ls_player_clan_ans from)
        {
            // Without this check, Clear would wipe this object and MergeFrom would then copy the
            // wiped values back into it.
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // Clear empties the six records held until now in place, so any other message sharing
            // them sees them emptied; MergeFrom then replaces every field.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_clan_ans)from);
        }

        /// <summary>
        /// Nested objects are shared by reference with the source after the merge.
        /// </summary>
        public void MergeFrom(gc_ls_player_clan_ans from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            SetResult(from.GetResult());
            SetAnswerInfo(from.GetAnswerInfo());
            SetMoneyInfo(from.GetMoneyInfo());
            SetClanInfo(from.GetClanInfo());
            SetEnemyClanInfo(from.GetEnemyClanInfo());
            // Both match results are taken from the same-named getters, so the two stay in their
            // own slots in the copy.
            SetMatchResult(from.GetMatchResult());
            SetLatestMatchResult(from.GetLatestMatchResult());
        }

        public bool Serialize(Stream stream)
        {
            // Not disposed, because disposing a BinaryWriter also closes the caller's stream.
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            // If a later field fails, the bytes already written for the earlier fields stay in the
            // stream.
            if( !Internal.Serialize(binaryWriter, result_) )
                return false;
            if( !Internal.Serialize(binaryWriter, answerInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, moneyInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, clanInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, enemyClanInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, matchResult_) )
                return false;
            if( !Internal.Serialize(binaryWriter, latestMatchResult_) )
                return false;

            return true;
        }

        /// <summary>
        /// Nested objects are read in place; stops with false at the first field that fails.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader binaryReader = new BinaryReader(stream);

            // Fields read before a failure keep their new values and the rest keep their old ones,
            // so a false return can leave the answer part old and part new.
            if( !Internal.Deserialize(binaryReader, out result_) )
                return false;
            if( !Internal.Deserialize(binaryReader, answerInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, moneyInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, clanInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, enemyClanInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, matchResult_) )
                return false;
            if( !Internal.Deserialize(binaryReader, latestMatchResult_) )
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

        public clan_info GetClanInfo()
        {
            return clanInfo_;
        }

        public void SetClanInfo(clan_info value)
        {
            clanInfo_ = value;
        }

        public clan_simple_info GetEnemyClanInfo()
        {
            return enemyClanInfo_;
        }

        public void SetEnemyClanInfo(clan_simple_info value)
        {
            // Stores the given reference without a copy, like every record setter here, so changes
            // made later through that reference show up in this answer.
            enemyClanInfo_ = value;
        }

        public clan_match_result_info GetMatchResult()
        {
            return matchResult_;
        }

        public void SetMatchResult(clan_match_result_info value)
        {
            matchResult_ = value;
        }

        public clan_match_result_info GetLatestMatchResult()
        {
            return latestMatchResult_;
        }

        public void SetLatestMatchResult(clan_match_result_info value)
        {
            latestMatchResult_ = value;
        }
    }
}
