/*
 * Holds a short result code followed by an answer info and a money info, and reads and writes them
 * as one binary message through IObjectBase. The wire order is result, answer info, money info in
 * Serialize, Deserialize and Size alike. Clone, the copy constructor and CopyFrom all end in
 * MergeFrom, which copies the result by value but takes the nested objects by reference, so copies
 * share them with their source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    /// <summary>
    /// Answer to a race item slot purchase: the slot count now in the answer info (slot_count), the money after paying.
    /// </summary>
    public class gc_ls_player_game_item_slot_buy_ans : IObjectBase
    {
        /// <summary>
        /// Plain short, read and written directly; Clear sets it to zero, which is also its value
        /// on a new message.
        /// </summary>
        private short result_;
        /// <summary>
        /// Created empty up front, so GetAnswerInfo on a new message never returns null.
        /// </summary>
        private player_answer_info answerInfo_ = new player_answer_info();
        private player_money_info moneyInfo_ = new player_money_info();
        public gc_ls_player_game_item_slot_buy_ans()
        {
        }
        public gc_ls_player_game_item_slot_buy_ans(gc_ls_player_game_item_slot_buy_ans from)
        {
            MergeFrom(from);
        }

        private static TypeInfo gc_ls_player_game_item_slot_buy_ansTypeInfo_ = new TypeInfo(174284931,1,"tellalix.protocol.gc_ls_player_game_item_slot_buy_ans");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_game_item_slot_buy_ansTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new gc_ls_player_game_item_slot_buy_ans();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_player_game_item_slot_buy_ans(this);
        }

        /// <summary>
        /// Nested objects are cleared in place rather than replaced.
        /// </summary>
        public void Clear()
        {
            // Only result_ is overwritten; the answer and money objects are emptied in place, so
            // any other message holding the same instances sees them emptied too.
            result_ = 0;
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
            size_ += Internal.Size(result_);
            size_ += Internal.Size(answerInfo_);
            size_ += Internal.Size(moneyInfo_);
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            // Throws InvalidCastException for another message type; a null gets past the cast and
            // fails when MergeFrom reads from it.
            CopyFrom((gc_ls_player_game_item_slot_buy_ans)from);
        }

        public void CopyFrom(gc_ls_player_game_item_slot_buy_ans from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_game_item_slot_buy_ans)from);
        }

        /// <summary>
        /// Nested objects are shared by reference with the source; arrays are appended and
        /// table entries upserted.
        /// </summary>
        public void MergeFrom(gc_ls_player_game_item_slot_buy_ans from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // The result is copied as a value; the two nested objects become the same instances
            // that from holds.
            SetResult(from.GetResult());
            SetAnswerInfo(from.GetAnswerInfo());
            SetMoneyInfo(from.GetMoneyInfo());
        }

        public bool Serialize(Stream stream)
        {
            // Returns false at the first field that fails, leaving the bytes of earlier fields in
            // the stream; the writer is left undisposed so the stream stays open.
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            if( !Internal.Serialize(binaryWriter, result_) )
                return false;
            if( !Internal.Serialize(binaryWriter, answerInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, moneyInfo_) )
                return false;

            return true;
        }

        /// <summary>
        /// Nested objects are read in place; stops with false at the first field that fails.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader binaryReader = new BinaryReader(stream);

            // The result is read through out straight into the field, so a failure on a later
            // field still leaves the new result in place.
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

        /// <summary>
        /// Stores the given reference without copying; later edits to value show up in this
        /// message.
        /// </summary>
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
