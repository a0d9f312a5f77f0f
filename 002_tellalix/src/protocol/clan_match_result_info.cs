/*
 * Holds a match result as two nested clan_simple_info objects plus a table of Int16 keys to Int32
 * values, and moves it to and from a binary stream through the IObjectBase members. Serialize
 * writes clan 1, then clan 2, then the table count as a UInt32, then each key and value.
 * Deserialize reads in that same order, and Size adds up the same parts. MergeFrom assigns the
 * nested objects by reference, so after a merge, clone or copy, both results point at the same
 * clan objects. Clear or Deserialize on one of them then empties or overwrites those objects for
 * the other as well.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class clan_match_result_info : IObjectBase
    {
        public clan_match_result_info()
        {
        }
        public clan_match_result_info(clan_match_result_info from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// One TypeInfo is shared by every instance; StaticTypeInfo and RuntimeTypeInfo both return
        /// it, so the type identity never depends on the instance.
        /// </summary>
        private static TypeInfo clan_match_result_infoTypeInfo_ = new TypeInfo(191245375, 1, "tellalix.protocol.clan_match_result_info");
        public static TypeInfo StaticTypeInfo()
        {
            return clan_match_result_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new clan_match_result_info();
        }

        public IObjectBase Clone()
        {
            // Goes through the copy constructor, which merges into a fresh instance; the table is
            // copied entry by entry, but the two clan objects are shared with this one.
            return new clan_match_result_info(this);
        }

        public void Clear()
        {
            // Empties the nested objects in place instead of replacing them, so any other result
            // that shares them through MergeFrom loses their contents too.
            this.clan1Info_.Clear();
            this.clan2Info_.Clear();
            this.propTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int ret = 0;
            ret += Internal.Size(this.clan1Info_);
            ret += Internal.Size(this.clan2Info_);
            // Parts are added in Serialize order: the two nested sizes, 4 bytes for the UInt32
            // count, then 2 + 4 bytes per entry; with three entries the table part is 4 + 6 * 3 =
            // 22 bytes.
            ret += sizeof(UInt32);
            ret += (sizeof(Int16) + sizeof(Int32)) * this.propTable_.Count;
            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            // The cast throws InvalidCastException when from is another IObjectBase type.
            this.CopyFrom((clan_match_result_info)from);
        }

        public void CopyFrom(clan_match_result_info from)
        {
            // The self check matters here: without it, Clear would empty this object, which is
            // also the source, before anything is merged.
            if (from == this) return;

            // Clearing first means keys that exist only in this table do not survive, unlike a
            // plain MergeFrom.
            this.Clear();
            this.MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((clan_match_result_info)from);
        }

        /// <summary>
        /// Table entries are upserted; nested objects and values are shared, not copied.
        /// </summary>
        public void MergeFrom(clan_match_result_info from)
        {
            if (from == this) return;

            // Replaces the references rather than merging into the current nested objects, so
            // whatever those objects held is dropped from this result.
            SetClan1Info(from.GetClan1Info());
            SetClan2Info(from.GetClan2Info());
            // Merging an empty source table leaves this table unchanged.
            foreach (KeyValuePair<Int16, Int32> p in from.GetPropTable())
                SetPropTable(p.Key, p.Value);
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            // A false return stops at once; any fields written before the failure stay in the
            // stream.
            if (Internal.Serialize(writer, this.clan1Info_) == false)
                return false;

            if (Internal.Serialize(writer, this.clan2Info_) == false)
                return false;

            // The count is written before the entries so that Deserialize knows how many key and
            // value pairs to read.
            if (Internal.Serialize(writer, (UInt32)this.propTable_.Count) == false)
                return false;
            foreach (KeyValuePair<Int16, Int32> p in this.propTable_)
            {
                if (Internal.Serialize(writer, p.Key) == false)
                    return false;
                if (Internal.Serialize(writer, p.Value) == false)
                    return false;
            }

            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);

            // Reads into the existing nested objects in place, so a clan object shared with
            // another result is overwritten there as well.
            if (Internal.Deserialize(reader, this.clan1Info_) == false)
                return false;

            if (Internal.Deserialize(reader, this.clan2Info_) == false)
                return false;

            // Entries are added to whatever the table already holds; a key repeated in the stream
            // keeps its last value because SetPropTable overwrites.
            UInt32 _propTableSize = 0;
            if (Internal.Deserialize(reader, out _propTableSize) == false)
                return false;
            for (UInt32 i = 0; i < _propTableSize; ++i)
            {
                Int16 _key;
                if (Internal.Deserialize(reader, out _key) == false)
                    return false;
                Int32 _value;
                if (Internal.Deserialize(reader, out _value) == false)
                    return false;
                SetPropTable(_key, _value);
            }

            return true;
        }

        public clan_simple_info GetClan1Info()
        {
            return this.clan1Info_;
        }

        public void SetClan1Info(clan_simple_info value)
        {
            // Stores the given reference as is; Clear dereferences it, so a null value here makes
            // Clear throw.
            this.clan1Info_ = value;
        }

        public clan_simple_info GetClan2Info()
        {
            return this.clan2Info_;
        }

        public void SetClan2Info(clan_simple_info value)
        {
            this.clan2Info_ = value;
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so changes made through it show up in later
        /// Size and Serialize calls.
        /// </summary>
        public Dictionary<Int16, Int32> GetPropTable()
        {
            return this.propTable_;
        }

        /// <summary>
        /// Takes ref (callers pass ref); like TryGetValue, a missing key sets value to 0.
        /// </summary>
        public bool GetPropTable(Int16 key, ref Int32 value)
        {
            return this.propTable_.TryGetValue(key, out value);
        }

        /// <summary>
        /// A missing key reads as 0.
        /// </summary>
        public Int32 GetPropTable(Int16 key)
        {
            Int32 ret = 0;
            this.propTable_.TryGetValue(key, out ret);
            return ret;
        }

        /// <summary>
        /// Inserts a new key or overwrites an existing one, so duplicate keys never throw.
        /// </summary>
        public void SetPropTable(Int16 key, Int32 value)
        {
            this.propTable_[key] = value;
        }

        private clan_simple_info clan1Info_ = new clan_simple_info();
        private clan_simple_info clan2Info_ = new clan_simple_info();
        private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
    }
}
