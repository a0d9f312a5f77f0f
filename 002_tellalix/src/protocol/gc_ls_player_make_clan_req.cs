/*
 * Builds the client's clan creation request from request info, money info and a table of short
 * keys to strings, and writes or reads it through the SpringCat Internal helpers. On the wire the
 * text table follows the two nested objects as a uint count, then each key and its string.
 * MergeFrom shares the nested objects by reference but copies table entries one by one into this
 * object's own dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    /// <summary>
    /// Clan creation request; the clan name goes in the text table.
    /// </summary>
    public class gc_ls_player_make_clan_req : IObjectBase
    {
        private player_request_info requestInfo_ = new player_request_info();
        private player_money_info moneyInfo_ = new player_money_info();
        /// <summary>
        /// The Dictionary keeps keys unique; entries are written in its enumeration order, which is
        /// not guaranteed to be sorted by key.
        /// </summary>
        private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
        public gc_ls_player_make_clan_req()
        {
        }
        public gc_ls_player_make_clan_req(gc_ls_player_make_clan_req from)
        {
            MergeFrom(from);
        }

        private static TypeInfo gc_ls_player_make_clan_reqTypeInfo_ = new TypeInfo(2434945,1,"tellalix.protocol.gc_ls_player_make_clan_req");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_make_clan_reqTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new gc_ls_player_make_clan_req();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_player_make_clan_req(this);
        }

        /// <summary>
        /// Nested objects are cleared in place rather than replaced.
        /// </summary>
        public void Clear()
        {
            requestInfo_.Clear();
            moneyInfo_.Clear();
            // MergeFrom never shares this dictionary with another message, so emptying it affects
            // only this request and any caller holding it from GetTextTable.
            textTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int size_ = 0;
            size_ += Internal.Size(requestInfo_);
            size_ += Internal.Size(moneyInfo_);
            // uint count, then per entry a two-byte key and the encoded string.
            size_ += 4+2*textTable_.Count;
            // With two entries the fixed part is 4 + 2*2 = 8 bytes, and this loop adds whatever
            // SizeUnicodeString reports for each of the two strings.
            foreach(KeyValuePair<short, string> v in textTable_)
                size_ += Internal.SizeUnicodeString(v.Value);
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((gc_ls_player_make_clan_req)from);
        }

        public void CopyFrom(gc_ls_player_make_clan_req from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_make_clan_req)from);
        }

        /// <summary>
        /// Nested objects are shared by reference with the source; arrays are appended and
        /// table entries upserted.
        /// </summary>
        public void MergeFrom(gc_ls_player_make_clan_req from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            SetRequestInfo(from.GetRequestInfo());
            SetMoneyInfo(from.GetMoneyInfo());
            // Upserts: keys already here but absent from the source are kept, and a key present in
            // both takes the source's string. The self-merge check above keeps this loop from
            // enumerating the dictionary it writes to.
            foreach(KeyValuePair<short, string> v in from.GetTextTable())
                SetTextTable(v.Key, v.Value);
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            if( !Internal.Serialize(binaryWriter, requestInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, moneyInfo_) )
                return false;
            {
                // The count is cast to uint so the prefix matches the uint that Deserialize reads
                // back.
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

            if( !Internal.Deserialize(binaryReader, requestInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, moneyInfo_) )
                return false;
            {
                uint size_ = 0;
                if( !Internal.Deserialize(binaryReader, out size_) )
                    return false;
                // Loops exactly as many times as the received count; if the count is larger than
                // the entries present, a read fails and the method returns false, keeping the
                // entries added so far.
                for(uint index_=0; index_<size_; ++index_)
                {
                    short key_;
                    if( !Internal.Deserialize(binaryReader, out key_) )
                        return false;
                    string value_;
                    if( !Internal.DeserializeUnicodeString(binaryReader, out value_) )
                        return false;
                    // Goes through the upserting setter without clearing first, so a key repeated
                    // in the stream keeps its last string and entries already in the table stay.
                    SetTextTable(key_, value_);
                }
            }

            return true;
        }

        public player_request_info GetRequestInfo()
        {
            return requestInfo_;
        }

        public void SetRequestInfo(player_request_info value)
        {
            requestInfo_ = value;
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
            return textTable_;
        }

        /// <summary>
        /// Returns false and sets value to null when the key is absent.
        /// </summary>
        public bool GetTextTable(short key, out string value)
        {
            return textTable_.TryGetValue(key, out value);
        }

        public void SetTextTable(short key, string value)
        {
            textTable_[key] = value;
        }
    }
}
