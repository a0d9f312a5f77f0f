/*
 * Holds a request of two nested records (request and money info) and a table of strings keyed by
 * short, and writes or reads them in one fixed order. On the wire the table is a uint count
 * followed by key and string pairs. Size counts the same layout, so Size and Serialize must change
 * together. MergeFrom and Deserialize add to the table through SetTextTable instead of replacing
 * it, so matching keys are overwritten and other keys are kept. Nested objects are shared by
 * reference across copies, while the table is copied entry by entry.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    /// <summary>
    /// Request for a page of the clan ranking; an optional clan name goes in the text table.
    /// </summary>
    public class gc_ls_player_clan_rank_list_req : IObjectBase
    {
        private player_request_info requestInfo_ = new player_request_info();
        private player_money_info moneyInfo_ = new player_money_info();
        /// <summary>
        /// Keys are shorts and each key holds one string; SetTextTable overwrites a repeated key,
        /// so the table never holds two values for the same key.
        /// </summary>
        private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
        public gc_ls_player_clan_rank_list_req()
        {
        }
        public gc_ls_player_clan_rank_list_req(gc_ls_player_clan_rank_list_req from)
        {
            MergeFrom(from);
        }

        private static TypeInfo gc_ls_player_clan_rank_list_reqTypeInfo_ = new TypeInfo(22894385,1,"tellalix.protocol.gc_ls_player_clan_rank_list_req");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_clan_rank_list_reqTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new gc_ls_player_clan_rank_list_req();
        }

        public IObjectBase Clone()
        {
            // The clone gets a new dictionary filled with the same entries, but shares the request
            // and money objects with this message.
            return new gc_ls_player_clan_rank_list_req(this);
        }

        /// <summary>
        /// Nested objects are cleared in place rather than replaced.
        /// </summary>
        public void Clear()
        {
            requestInfo_.Clear();
            moneyInfo_.Clear();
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
            // uint count, then a short key and the encoded string per entry.
            size_ += 4;
            // Worked example: two entries with keys 1 and 2 give 4 + 2 * 2 = 8 bytes, and the two
            // string sizes are added to that; an empty table still costs the 4-byte count.
            size_ += 2 * textTable_.Count;
            foreach (KeyValuePair<short, string> kvp in textTable_)
            {
                size_ += Internal.SizeUnicodeString(kvp.Value);
            }
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((gc_ls_player_clan_rank_list_req)from);
        }

        public void CopyFrom(gc_ls_player_clan_rank_list_req from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // Clearing first matters for the table: MergeFrom only adds or overwrites entries, so
            // without Clear any key present here but absent in the source would survive the copy.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_clan_rank_list_req)from);
        }

        /// <summary>
        /// Nested objects are shared by reference with the source after the merge; table entries are added or replaced.
        /// </summary>
        public void MergeFrom(gc_ls_player_clan_rank_list_req from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            SetRequestInfo(from.GetRequestInfo());
            SetMoneyInfo(from.GetMoneyInfo());
            foreach (KeyValuePair<short, string> kvp in from.GetTextTable())
            {
                SetTextTable(kvp.Key, kvp.Value);
            }
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            if( !Internal.Serialize(binaryWriter, requestInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, moneyInfo_) )
                return false;
            // Entries are written in the dictionary's enumeration order; the reader stores them
            // back by key, so that order has no effect on the result.
            uint textTableCount = (uint)textTable_.Count;
            if( !Internal.Serialize(binaryWriter, textTableCount) )
                return false;
            foreach (KeyValuePair<short, string> kvp in textTable_)
            {
                if( !Internal.Serialize(binaryWriter, kvp.Key) )
                    return false;
                if( !Internal.SerializeUnicodeString(binaryWriter, kvp.Value) )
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

            if( !Internal.Deserialize(binaryReader, requestInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, moneyInfo_) )
                return false;
            uint textTableCount;
            if( !Internal.Deserialize(binaryReader, out textTableCount) )
                return false;
            // Entries are added to the table as it stands, so deserializing into a message that
            // already has entries keeps the keys the stream lacks. If the stream repeats a key,
            // the later string wins. A failure part way leaves the entries read so far in the
            // table.
            for (uint i = 0; i < textTableCount; ++i)
            {
                short key;
                if( !Internal.Deserialize(binaryReader, out key) )
                    return false;
                string value;
                if( !Internal.DeserializeUnicodeString(binaryReader, out value) )
                    return false;
                SetTextTable(key, value);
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
            // Returns the live dictionary, not a copy, so changes made through it show up in Size
            // and Serialize.
            return textTable_;
        }

        public void SetTextTable(short key, string value)
        {
            textTable_[key] = value;
        }
    }
}
