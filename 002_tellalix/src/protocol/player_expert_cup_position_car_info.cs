/*
 * Represents an expert cup position car record as two short-keyed tables, one of ints and one of
 * strings, and moves both across a stream through IObjectBase. On the wire the int table comes
 * first, as a count plus key and value pairs, followed by the text table, as a count plus key and
 * string pairs. Deserialize reads them back in exactly that order. Size follows the same layout
 * and asks Internal.SizeUnicodeString for each string's length. Clear, CopyFrom and MergeFrom each
 * handle the two tables as a pair.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class player_expert_cup_position_car_info : IObjectBase
    {
        public player_expert_cup_position_car_info()
        {
        }
        public player_expert_cup_position_car_info(player_expert_cup_position_car_info from)
        {
            MergeFrom(from);
        }

        private static TypeInfo player_expert_cup_position_car_infoTypeInfo_ = new TypeInfo(160086191, 1, "tellalix.protocol.player_expert_cup_position_car_info");
        public static TypeInfo StaticTypeInfo()
        {
            return player_expert_cup_position_car_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new player_expert_cup_position_car_info();
        }

        public IObjectBase Clone()
        {
            return new player_expert_cup_position_car_info(this);
        }

        public void Clear()
        {
            this.propTable_.Clear();
            // Emptying the text table too is what lets CopyFrom drop string keys the source does
            // not have.
            this.textTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int ret = 0;
            ret += sizeof(UInt32);
            ret += (sizeof(Int16) + sizeof(Int32)) * this.propTable_.Count;
            // Count prefix for the text table; for example, 3 ints and 2 strings cost 4 + 18 + 4 +
            // 2 * 2, plus the two strings' sizes.
            ret += sizeof(UInt32);
            foreach (KeyValuePair<Int16, String> p in this.textTable_)
                ret += sizeof(Int16) + Internal.SizeUnicodeString(p.Value);
            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            this.CopyFrom((player_expert_cup_position_car_info)from);
        }

        public void CopyFrom(player_expert_cup_position_car_info from)
        {
            // On a self-copy Clear would empty both tables before the merge could read them, so
            // the method stops here.
            if (from == this) return;

            this.Clear();
            this.MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_expert_cup_position_car_info)from);
        }

        /// <summary>
        /// Table entries are upserted; nested objects and values are shared, not copied.
        /// </summary>
        public void MergeFrom(player_expert_cup_position_car_info from)
        {
            // A null source gets past this check and throws NullReferenceException at its first
            // table access.
            if (from == this) return;

            foreach (KeyValuePair<Int16, Int32> p in from.GetPropTable())
                SetPropTable(p.Key, p.Value);
            foreach (KeyValuePair<Int16, String> p in from.GetTextTable())
                SetTextTable(p.Key, p.Value);
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            if (Internal.Serialize(writer, (UInt32)this.propTable_.Count) == false)
                return false;
            foreach (KeyValuePair<Int16, Int32> p in this.propTable_)
            {
                if (Internal.Serialize(writer, p.Key) == false)
                    return false;
                if (Internal.Serialize(writer, p.Value) == false)
                    return false;
            }
            // Moving the point where the text table is written requires the matching change in
            // Deserialize, which reads it right after the int pairs.
            if (Internal.Serialize(writer, (UInt32)this.textTable_.Count) == false)
                return false;
            foreach (KeyValuePair<Int16, String> p in this.textTable_)
            {
                if (Internal.Serialize(writer, p.Key) == false)
                    return false;
                if (Internal.SerializeUnicodeString(writer, p.Value) == false)
                    return false;
            }

            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);

            // Reads merge into the current tables without clearing; if any read fails the method
            // returns false and the pairs already set stay.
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
            UInt32 _textTableSize = 0;
            if (Internal.Deserialize(reader, out _textTableSize) == false)
                return false;
            for (UInt32 i = 0; i < _textTableSize; ++i)
            {
                Int16 _key;
                if (Internal.Deserialize(reader, out _key) == false)
                    return false;
                String _value;
                if (Internal.DeserializeUnicodeString(reader, out _value) == false)
                    return false;
                SetTextTable(_key, _value);
            }

            return true;
        }

        public Dictionary<Int16, Int32> GetPropTable()
        {
            return this.propTable_;
        }

        /// <summary>
        /// Returning false on a miss distinguishes an absent key from a stored 0.
        /// </summary>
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

        public Dictionary<Int16, String> GetTextTable()
        {
            return this.textTable_;
        }

        /// <summary>
        /// A miss sets value to null here, while the one-argument overload maps it to an empty
        /// string.
        /// </summary>
        public bool GetTextTable(Int16 key, out String value)
        {
            return this.textTable_.TryGetValue(key, out value);
        }

        /// <summary>
        /// A missing key reads as an empty string.
        /// </summary>
        public String GetTextTable(Int16 key)
        {
            // This initial value is replaced by null on a miss, so the ?? on the return supplies
            // the empty string; a stored null reads as empty too.
            String ret = string.Empty;
            this.textTable_.TryGetValue(key, out ret);
            return ret ?? string.Empty;
        }

        public void SetTextTable(Int16 key, String value)
        {
            // Indexer assignment adds or overwrites, so a key repeated in a stream keeps its last
            // string.
            this.textTable_[key] = value;
        }

        private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
        /// <summary>
        /// String values share the short key space with propTable_ but are stored separately, so
        /// one key can hold both an int and a string.
        /// </summary>
        private Dictionary<Int16, String> textTable_ = new Dictionary<Int16, String>();
    }
}
