/*
 * Holds a short-to-int condition table and streams it as a uint count followed by 2-byte key and
 * 4-byte value pairs. Size computes the byte count of that layout, and Serialize and Deserialize
 * write and read it, so all three must change together. CopyFrom clears and then calls MergeFrom,
 * and the copy constructor and Clone merge into a fresh, empty instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class game_race_condition_table_info : IObjectBase
    {
        public game_race_condition_table_info()
        {
        }
        public game_race_condition_table_info(game_race_condition_table_info from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// A single shared TypeInfo is returned by both accessors.
        /// </summary>
        private static TypeInfo game_race_condition_table_infoTypeInfo_ = new TypeInfo(106778015, 1, "tellalix.protocol.game_race_condition_table_info");
        public static TypeInfo StaticTypeInfo()
        {
            return game_race_condition_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        /// <summary>
        /// Returns an empty instance, unlike Clone.
        /// </summary>
        public IObjectBase NewInstance()
        {
            return new game_race_condition_table_info();
        }

        public IObjectBase Clone()
        {
            return new game_race_condition_table_info(this);
        }

        public void Clear()
        {
            this.conditionTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int ret = 0;
            ret += sizeof(UInt32);
            // The 2 is the size of the short key, so each entry costs 6 bytes. Example: 4 entries
            // give 4 + 24 = 28.
            ret += (2 + sizeof(Int32)) * this.conditionTable_.Count;
            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            this.CopyFrom((game_race_condition_table_info)from);
        }

        public void CopyFrom(game_race_condition_table_info from)
        {
            if (from == this) return;

            // Without the self check above, this would empty the source before merging from it.
            this.Clear();
            this.MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_race_condition_table_info)from);
        }

        /// <summary>
        /// Table entries are upserted; nested objects and values are shared, not copied.
        /// </summary>
        public void MergeFrom(game_race_condition_table_info from)
        {
            if (from == this) return;

            // Keys in both tables take the source's value, and keys present only here are kept.
            foreach (KeyValuePair<short, int> p in from.GetConditionTable())
                SetConditionTable(p.Key, p.Value);
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            // Entries follow Dictionary enumeration order, not key order.
            if (Internal.Serialize(writer, (UInt32)this.conditionTable_.Count) == false)
                return false;
            foreach (KeyValuePair<short, int> p in this.conditionTable_)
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

            // Decoded pairs are upserted without clearing first, so existing keys not in the
            // stream survive. A false return leaves the entries read so far.
            UInt32 _conditionTableSize = 0;
            if (Internal.Deserialize(reader, out _conditionTableSize) == false)
                return false;
            for (UInt32 i = 0; i < _conditionTableSize; ++i)
            {
                short _key;
                if (Internal.Deserialize(reader, out _key) == false)
                    return false;
                int _value;
                if (Internal.Deserialize(reader, out _value) == false)
                    return false;
                SetConditionTable(_key, _value);
            }

            return true;
        }

        /// <summary>
        /// Returns the live dictionary, so edits change Size and Serialize output.
        /// </summary>
        public Dictionary<short, int> GetConditionTable()
        {
            return this.conditionTable_;
        }

        public bool GetConditionTable(short key, out int value)
        {
            return this.conditionTable_.TryGetValue(key, out value);
        }

        /// <summary>
        /// A missing key reads as 0. Use the out overload to tell it apart from a stored 0.
        /// </summary>
        public int GetConditionTable(short key)
        {
            int ret = 0;
            this.conditionTable_.TryGetValue(key, out ret);
            return ret;
        }

        public void SetConditionTable(short key, int value)
        {
            this.conditionTable_[key] = value;
        }

        private Dictionary<short, int> conditionTable_ = new Dictionary<short, int>();
    }
}
