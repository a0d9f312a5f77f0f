/*
 * Wraps one short-to-int table and streams it as a uint count followed by 2-byte key and 4-byte
 * value pairs. Size returns that byte count, Serialize writes it and Deserialize reads it back, so
 * the three share one layout. CopyFrom clears and then calls MergeFrom. The copy constructor and
 * Clone run MergeFrom on a fresh, empty object, so they produce an entry-for-entry copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class game_player_level_info : IObjectBase
    {
        public game_player_level_info()
        {
        }
        public game_player_level_info(game_player_level_info from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// One TypeInfo instance serves every object of this class.
        /// </summary>
        private static TypeInfo game_player_level_infoTypeInfo_ = new TypeInfo(135151119, 1, "tellalix.protocol.game_player_level_info");
        public static TypeInfo StaticTypeInfo()
        {
            return game_player_level_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_player_level_info();
        }

        public IObjectBase Clone()
        {
            return new game_player_level_info(this);
        }

        public void Clear()
        {
            this.propTable_.Clear();
        }

        /// <summary>
        /// Always true, since no entry is required.
        /// </summary>
        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int ret = 0;
            ret += sizeof(UInt32);
            // Example: 2 entries give 4 + (2 + 4) * 2 = 16 bytes.
            ret += (sizeof(Int16) + sizeof(Int32)) * this.propTable_.Count;
            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            this.CopyFrom((game_player_level_info)from);
        }

        public void CopyFrom(game_player_level_info from)
        {
            if (from == this) return;

            // Safe to clear here only because the self check above has already returned for
            // self-copies.
            this.Clear();
            this.MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_player_level_info)from);
        }

        /// <summary>
        /// Table entries are upserted; nested objects and values are shared, not copied.
        /// </summary>
        public void MergeFrom(game_player_level_info from)
        {
            if (from == this) return;

            foreach (KeyValuePair<Int16, Int32> p in from.GetPropTable())
                SetPropTable(p.Key, p.Value);
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            // Written in Dictionary enumeration order, so byte order can differ between equal
            // tables.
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

            // The table is not cleared first, so stream keys overwrite existing ones and others
            // survive. A repeated key keeps its last value, and a false return leaves a partial
            // table.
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

        /// <summary>
        /// Live dictionary: callers editing it change this object directly.
        /// </summary>
        public Dictionary<Int16, Int32> GetPropTable()
        {
            return this.propTable_;
        }

        public bool GetPropTable(Int16 key, out Int32 value)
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

        public void SetPropTable(Int16 key, Int32 value)
        {
            this.propTable_[key] = value;
        }

        private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
    }
}
