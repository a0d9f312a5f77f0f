/*
 * Holds the reply to finishing a mission race: a short result code followed by seven nested
 * objects. The nested objects are answer, level, money, car table, card table, mission progress
 * and limited item info. Serialize and Deserialize use that exact order, and Size adds the same
 * fields in that order, so any field added, removed or moved must change all three together.
 * CopyFrom clears and then merges. MergeFrom and the copy constructor take the source's nested
 * objects by reference, so copies and clones share them with their source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    /// <summary>
    /// Answer to a special mission race finish: level, money, cars, cards, mission progress and limited item.
    /// </summary>
    public class gc_ls_player_mission_race_finish_ans : IObjectBase
    {
        /// <summary>
        /// Written and read first, ahead of every nested object; starts at 0 and Clear resets it to
        /// 0.
        /// </summary>
        private short result_;
        /// <summary>
        /// Each nested object starts non-null so Clear, Size and Deserialize work on a fresh
        /// instance. Deserialize fills these same instances in place.
        /// </summary>
        private player_answer_info answerInfo_ = new player_answer_info();
        private player_level_info levelInfo_ = new player_level_info();
        private player_money_info moneyInfo_ = new player_money_info();
        private player_car_table_info carTableInfo_ = new player_car_table_info();
        private player_card_table_info cardTableInfo_ = new player_card_table_info();
        /// <summary>
        /// Progress and limited item info come last on the wire; moving either field changes the
        /// byte layout both sides expect.
        /// </summary>
        private player_mission_progress_info progressInfo_ = new player_mission_progress_info();
        private game_limited_item_info limitedItemInfo_ = new game_limited_item_info();
        public gc_ls_player_mission_race_finish_ans()
        {
        }
        /// <summary>
        /// The fields are fresh when MergeFrom runs, so the new answer holds the source's own
        /// nested objects.
        /// </summary>
        public gc_ls_player_mission_race_finish_ans(gc_ls_player_mission_race_finish_ans from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// One descriptor shared by StaticTypeInfo and RuntimeTypeInfo, so every instance reports
        /// the same type info.
        /// </summary>
        private static TypeInfo gc_ls_player_mission_race_finish_ansTypeInfo_ = new TypeInfo(237689875,1,"tellalix.protocol.gc_ls_player_mission_race_finish_ans");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_mission_race_finish_ansTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new gc_ls_player_mission_race_finish_ans();
        }

        public IObjectBase Clone()
        {
            // Through the copy constructor the clone shares all seven nested objects with this
            // instance.
            return new gc_ls_player_mission_race_finish_ans(this);
        }

        /// <summary>
        /// Nested objects are cleared in place rather than replaced.
        /// </summary>
        public void Clear()
        {
            result_ = 0;
            // Clearing in place also empties these objects for any message sharing them through
            // MergeFrom or Clone.
            answerInfo_.Clear();
            levelInfo_.Clear();
            moneyInfo_.Clear();
            carTableInfo_.Clear();
            cardTableInfo_.Clear();
            progressInfo_.Clear();
            limitedItemInfo_.Clear();
        }

        public bool Initialized()
        {
            // Returns true whatever the fields hold.
            return true;
        }

        public int Size()
        {
            int size_ = 0;
            // Must list the same eight fields as Serialize, in the same order, for the total to
            // equal the bytes written.
            size_ += Internal.Size(result_);
            size_ += Internal.Size(answerInfo_);
            size_ += Internal.Size(levelInfo_);
            size_ += Internal.Size(moneyInfo_);
            size_ += Internal.Size(carTableInfo_);
            size_ += Internal.Size(cardTableInfo_);
            size_ += Internal.Size(progressInfo_);
            size_ += Internal.Size(limitedItemInfo_);
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            // The cast throws InvalidCastException when from is another message type.
            CopyFrom((gc_ls_player_mission_race_finish_ans)from);
        }

        public void CopyFrom(gc_ls_player_mission_race_finish_ans from)
        {
            // Without this check, Clear would empty the nested objects before they are merged back
            // into this instance.
            if( System.Object.ReferenceEquals(from, this) )
                return;

            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_mission_race_finish_ans)from);
        }

        /// <summary>
        /// Nested objects are shared by reference with the source; arrays are appended and
        /// table entries upserted.
        /// </summary>
        public void MergeFrom(gc_ls_player_mission_race_finish_ans from)
        {
            // A null from passes this check and throws NullReferenceException on from.GetResult().
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // Each setter stores the source's reference, so level, money, tables, progress and
            // limited item info become shared.
            SetResult(from.GetResult());
            SetAnswerInfo(from.GetAnswerInfo());
            SetLevelInfo(from.GetLevelInfo());
            SetMoneyInfo(from.GetMoneyInfo());
            SetCarTableInfo(from.GetCarTableInfo());
            SetCardTableInfo(from.GetCardTableInfo());
            SetProgressInfo(from.GetProgressInfo());
            SetLimitedItemInfo(from.GetLimitedItemInfo());
        }

        public bool Serialize(Stream stream)
        {
            // The writer is not disposed, so the caller's stream stays open after return.
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            // Each step returns false at the first failing field; bytes from earlier fields stay
            // in the stream.
            if( !Internal.Serialize(binaryWriter, result_) )
                return false;
            if( !Internal.Serialize(binaryWriter, answerInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, levelInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, moneyInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, carTableInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, cardTableInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, progressInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, limitedItemInfo_) )
                return false;

            return true;
        }

        /// <summary>
        /// Nested objects are read in place; stops with false at the first field that fails.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader binaryReader = new BinaryReader(stream);

            // On failure, fields read so far keep their new values and the rest keep their old
            // ones. For example, if progress info fails, level and money info are already
            // replaced.
            if( !Internal.Deserialize(binaryReader, out result_) )
                return false;
            if( !Internal.Deserialize(binaryReader, answerInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, levelInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, moneyInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, carTableInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, cardTableInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, progressInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, limitedItemInfo_) )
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
        /// Returns the live object, not a copy; changes made through it alter this answer.
        /// </summary>
        public player_answer_info GetAnswerInfo()
        {
            return answerInfo_;
        }

        /// <summary>
        /// Stores the reference as given, with no copy and no null check.
        /// </summary>
        public void SetAnswerInfo(player_answer_info value)
        {
            answerInfo_ = value;
        }

        public player_level_info GetLevelInfo()
        {
            return levelInfo_;
        }

        public void SetLevelInfo(player_level_info value)
        {
            levelInfo_ = value;
        }

        public player_money_info GetMoneyInfo()
        {
            return moneyInfo_;
        }

        public void SetMoneyInfo(player_money_info value)
        {
            moneyInfo_ = value;
        }

        public player_car_table_info GetCarTableInfo()
        {
            return carTableInfo_;
        }

        public void SetCarTableInfo(player_car_table_info value)
        {
            carTableInfo_ = value;
        }

        public player_card_table_info GetCardTableInfo()
        {
            return cardTableInfo_;
        }

        public void SetCardTableInfo(player_card_table_info value)
        {
            cardTableInfo_ = value;
        }

        /// <summary>
        /// Returns the live progress object shared with any message merged from this one.
        /// </summary>
        public player_mission_progress_info GetProgressInfo()
        {
            return progressInfo_;
        }

        public void SetProgressInfo(player_mission_progress_info value)
        {
            progressInfo_ = value;
        }

        public game_limited_item_info GetLimitedItemInfo()
        {
            return limitedItemInfo_;
        }

        /// <summary>
        /// Stores the reference as given; a later Clear on this answer empties that same object.
        /// </summary>
        public void SetLimitedItemInfo(game_limited_item_info value)
        {
            limitedItemInfo_ = value;
        }
    }
}
