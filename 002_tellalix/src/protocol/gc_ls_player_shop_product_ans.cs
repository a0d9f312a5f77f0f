/*
 * Carries a short result, a player_answer_info, a player_money_info and a table of
 * game_shop_product_info keyed by short, and writes and reads them as a binary stream in that
 * order. The table goes on the wire as a uint count followed by key and value pairs, and Size
 * counts the same bytes. MergeFrom takes the result and both nested objects from the source and
 * upserts its table entries, so product values end up shared by reference. CopyFrom clears first,
 * so afterwards the table holds only the source's keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    /// <summary>
    /// Answer to a shop product request: the products by product number, and the pack state in the answer info.
    /// </summary>
    public class gc_ls_player_shop_product_ans : IObjectBase
    {
        private short result_;
        private player_answer_info answerInfo_ = new player_answer_info();
        private player_money_info moneyInfo_ = new player_money_info();
        /// <summary>
        /// A dictionary keeps keys unique, so each product number is written at most once.
        /// </summary>
        private Dictionary<short, game_shop_product_info> productTable_ = new Dictionary<short, game_shop_product_info>();
        public gc_ls_player_shop_product_ans()
        {
        }
        public gc_ls_player_shop_product_ans(gc_ls_player_shop_product_ans from)
        {
            // The table starts empty, so the new message gets exactly the source's entries, each
            // value object shared with it.
            MergeFrom(from);
        }

        private static TypeInfo gc_ls_player_shop_product_ansTypeInfo_ = new TypeInfo(107303139,1,"tellalix.protocol.gc_ls_player_shop_product_ans");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_shop_product_ansTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new gc_ls_player_shop_product_ans();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_player_shop_product_ans(this);
        }

        /// <summary>
        /// Nested objects are cleared in place rather than replaced.
        /// </summary>
        public void Clear()
        {
            result_ = 0;
            answerInfo_.Clear();
            moneyInfo_.Clear();
            // The dictionary is emptied but kept; a reference obtained from GetProductTable sees
            // it empty.
            productTable_.Clear();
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
            // 4 bytes for the uint count, then 2 per short key plus each value's own size; three
            // products give 4 + 6 plus the three value sizes.
            size_ += 4;
            size_ += 2 * productTable_.Count;
            foreach (KeyValuePair<short, game_shop_product_info> item in productTable_)
                size_ += Internal.Size(item.Value);
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((gc_ls_player_shop_product_ans)from);
        }

        public void CopyFrom(gc_ls_player_shop_product_ans from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // Without Clear the table would keep keys the source lacks, since MergeFrom only adds
            // or overwrites.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_shop_product_ans)from);
        }

        /// <summary>
        /// Nested objects are shared by reference with the source; arrays are appended and
        /// table entries upserted.
        /// </summary>
        public void MergeFrom(gc_ls_player_shop_product_ans from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            SetResult(from.GetResult());
            SetAnswerInfo(from.GetAnswerInfo());
            SetMoneyInfo(from.GetMoneyInfo());
            // Values are shared, not copied: changing a product object through either message
            // changes it in both.
            foreach (KeyValuePair<short, game_shop_product_info> item in from.GetProductTable())
                SetProductTable(item.Key, item.Value);
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            if( !Internal.Serialize(binaryWriter, result_) )
                return false;
            if( !Internal.Serialize(binaryWriter, answerInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, moneyInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, (uint)productTable_.Count) )
                return false;
            // Dictionary does not promise an order, so pairs may go out in any order; the reader
            // upserts by key, so the result does not depend on it.
            foreach (KeyValuePair<short, game_shop_product_info> item in productTable_)
            {
                if( !Internal.Serialize(binaryWriter, item.Key) )
                    return false;
                if( !Internal.Serialize(binaryWriter, item.Value) )
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Nested objects are read in place; stops with false at the first field that fails.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader binaryReader = new BinaryReader(stream);

            if( !Internal.Deserialize(binaryReader, out result_) )
                return false;
            if( !Internal.Deserialize(binaryReader, answerInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, moneyInfo_) )
                return false;
            // The table is not emptied before reading: entries already present stay unless the
            // stream repeats their key, and a key read twice keeps the last value.
            uint productTableCount = 0;
            if( !Internal.Deserialize(binaryReader, out productTableCount) )
                return false;
            // The count is not capped, so the loop runs until that many pairs are read or a read
            // fails.
            for (uint i = 0; i < productTableCount; ++i)
            {
                short key;
                if( !Internal.Deserialize(binaryReader, out key) )
                    return false;
                // A fresh value object per entry keeps entries from sharing one instance.
                game_shop_product_info value = new game_shop_product_info();
                if( !Internal.Deserialize(binaryReader, value) )
                    return false;
                // On a failure partway, the pairs read so far are already in the table.
                SetProductTable(key, value);
            }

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

        public Dictionary<short, game_shop_product_info> GetProductTable()
        {
            // Returns the live dictionary; adding or removing through it changes what Serialize
            // writes.
            return productTable_;
        }

        public void SetProductTable(short key, game_shop_product_info value)
        {
            // Indexer assignment adds a new key or replaces the value of an existing one.
            productTable_[key] = value;
        }
    }
}
