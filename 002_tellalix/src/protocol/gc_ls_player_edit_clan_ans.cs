/*
 * Holds a short result code, an answer info object, a money info object and a table of strings
 * keyed by short, and moves them to and from a binary stream. Size, Serialize and Deserialize all
 * walk the fields in one order: result, answer info, money info, then the table. A change to that
 * order in one of them must be made in the other two. Every copy path goes through MergeFrom: the
 * copy constructor, Clone and CopyFrom all reach it, and CopyFrom calls Clear first. The overloads
 * taking IObjectBase cast to this class and forward to the typed ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    /// <summary>
    /// Answer to a clan edit: the settings in the answer info and the welcome text in the text table.
    /// </summary>
    public class gc_ls_player_edit_clan_ans : IObjectBase
    {
        private short result_;
        private player_answer_info answerInfo_ = new player_answer_info();
        private player_money_info moneyInfo_ = new player_money_info();
        /// <summary>
        /// Keys are unique, so a second value for a key replaces the first. Entries go on the wire
        /// in the dictionary's enumeration order, not sorted by key.
        /// </summary>
        private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
        public gc_ls_player_edit_clan_ans()
        {
        }
        public gc_ls_player_edit_clan_ans(gc_ls_player_edit_clan_ans from)
        {
            // Because this goes through MergeFrom, the new object holds the very same answer and
            // money objects as the source. Its table, though, is its own dictionary filled with
            // the source's entries.
            MergeFrom(from);
        }

        /// <summary>
        /// One descriptor serves every instance, and RuntimeTypeInfo hands back this same object.
        /// </summary>
        private static TypeInfo gc_ls_player_edit_clan_ansTypeInfo_ = new TypeInfo(150358339,1,"tellalix.protocol.gc_ls_player_edit_clan_ans");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_edit_clan_ansTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            // Returns an empty instance with fresh nested objects; unlike Clone, it copies
            // nothing.
            return new gc_ls_player_edit_clan_ans();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_player_edit_clan_ans(this);
        }

        /// <summary>
        /// Nested objects are cleared in place rather than replaced.
        /// </summary>
        public void Clear()
        {
            result_ = 0;
            // Emptying in place also empties these objects for any other instance that shares them
            // through an earlier MergeFrom or setter.
            answerInfo_.Clear();
            moneyInfo_.Clear();
            textTable_.Clear();
        }

        public bool Initialized()
        {
            // No field is checked, so every state counts as ready.
            return true;
        }

        public int Size()
        {
            int size_ = 0;
            size_ += Internal.Size(result_);
            size_ += Internal.Size(answerInfo_);
            size_ += Internal.Size(moneyInfo_);
            // uint count, then per entry a two-byte key and the encoded string.
            size_ += 4+2*textTable_.Count;
            // Example: two entries give 4+2*2 = 10 bytes before the strings, and each string then
            // adds what SizeUnicodeString reports for it.
            foreach(KeyValuePair<short, string> v in textTable_)
                size_ += Internal.SizeUnicodeString(v.Value);
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            // A source of another type makes this cast throw InvalidCastException.
            CopyFrom((gc_ls_player_edit_clan_ans)from);
        }

        public void CopyFrom(gc_ls_player_edit_clan_ans from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // Clear is needed because MergeFrom only upserts table entries. Without it, keys that
            // only this instance has would survive the copy.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_edit_clan_ans)from);
        }

        /// <summary>
        /// Nested objects are shared by reference with the source; arrays are appended and
        /// table entries upserted.
        /// </summary>
        public void MergeFrom(gc_ls_player_edit_clan_ans from)
        {
            // Merging into itself does nothing. A null source is not checked and throws at
            // from.GetResult().
            if( System.Object.ReferenceEquals(from, this) )
                return;

            SetResult(from.GetResult());
            SetAnswerInfo(from.GetAnswerInfo());
            SetMoneyInfo(from.GetMoneyInfo());
            // Source entries overwrite entries with the same key here, and keys only this instance
            // has are kept.
            foreach(KeyValuePair<short, string> v in from.GetTextTable())
                SetTextTable(v.Key, v.Value);
        }

        public bool Serialize(Stream stream)
        {
            // The writer is never disposed, so the caller's stream stays open.
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            // A false return does not undo the bytes already written for earlier fields.
            if( !Internal.Serialize(binaryWriter, result_) )
                return false;
            if( !Internal.Serialize(binaryWriter, answerInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, moneyInfo_) )
                return false;
            {
                // The count goes first so the reader knows how many key and string pairs follow.
                // An empty table writes only this count of 0.
                uint size_ = (uint)textTable_.Count;
                if( !Internal.Serialize(binaryWriter, size_) )
                    return false;
                foreach(KeyValuePair<short, string> v in textTable_)
                {
                    if( !Internal.Serialize(binaryWriter, v.Key) )
                        return false;
                    if( !Internal.SerializeUnicodeString(binaryWriter, v.Value) )
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Nested objects are read in place; stops with false at the first field that fails.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader binaryReader = new BinaryReader(stream);

            // Fields read before a failing one keep their new values, so a false return can leave
            // the object partly filled.
            if( !Internal.Deserialize(binaryReader, out result_) )
                return false;
            if( !Internal.Deserialize(binaryReader, answerInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, moneyInfo_) )
                return false;
            {
                uint size_ = 0;
                if( !Internal.Deserialize(binaryReader, out size_) )
                    return false;
                // The table is not cleared before reading, so reading into a used instance adds to
                // or overwrites its entries. A count of 0 reads nothing more.
                for(uint index_=0; index_<size_; ++index_)
                {
                    short key_;
                    if( !Internal.Deserialize(binaryReader, out key_) )
                        return false;
                    string value_;
                    if( !Internal.DeserializeUnicodeString(binaryReader, out value_) )
                        return false;
                    // A key that repeats in the stream keeps its last value.
                    SetTextTable(key_, value_);
                }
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
            // Returns the live object, so edits made through it change this instance.
            return answerInfo_;
        }

        public void SetAnswerInfo(player_answer_info value)
        {
            // Stores the caller's reference without copying; Clear and Deserialize then act on
            // that same object.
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

        public Dictionary<short, string> GetTextTable()
        {
            // Returns the live dictionary, not a copy, so changes to it change what Size and
            // Serialize see.
            return textTable_;
        }

        public bool GetTextTable(short key, out string value)
        {
            // For a missing key this returns false and sets value to null.
            return textTable_.TryGetValue(key, out value);
        }

        public void SetTextTable(short key, string value)
        {
            // Adds the key, or replaces its value if the key is already there.
            textTable_[key] = value;
        }
    }
}
