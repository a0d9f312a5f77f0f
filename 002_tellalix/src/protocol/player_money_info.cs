/*
 * Maintains an Int16-keyed table of Int32 values and puts it on the wire as a UInt32 entry count
 * and then each key followed by its value. Deserialize reads the same layout back through
 * SetPropTable. Both MergeFrom and Deserialize layer entries onto the existing table, with the
 * last value winning on a repeated key, so CopyFrom empties the table before merging.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    //제화 아이템 정보 Message Class
    public class player_money_info : IObjectBase
    {
        /// <summary>
        /// PropName labels one table key. Its values are short, so cast them to Int16 when calling
        /// the table accessors.
        /// </summary>
        public enum PropName : short { COIN_VALUE = 315 }
        public player_money_info() 
        {
        }
        public player_money_info(player_money_info from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// All instances share this static TypeInfo, which RuntimeTypeInfo returns.
        /// </summary>
        private static TypeInfo player_money_infoTypeInfo_ = new TypeInfo(203835103, 1, "tellalix.protocol.player_money_info");
        public static TypeInfo StaticTypeInfo()
        {
            return player_money_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new player_money_info();
        }

        public IObjectBase Clone()
        {
            // The copy fills its own new dictionary through MergeFrom, so the two tables are
            // independent.
            return new player_money_info(this);
        }

        public void Clear()
        {
            this.propTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int ret = 0;
            ret += sizeof(UInt32);
            ret += sizeof(Int16)*this.propTable_.Count;
            // Size is 4 for the count plus 6 bytes per entry. For example, 5 entries give 4 + 10 +
            // 20 = 34.
            ret += sizeof(Int32)*this.propTable_.Count;
            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            this.CopyFrom((player_money_info)from);
        }

        public void CopyFrom(player_money_info from)
        {
            // Without this guard, a self-copy would empty the table and then have nothing left to
            // merge.
            if (from == this) return;

            this.Clear();
            this.MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_money_info)from);
        }

        public void MergeFrom(player_money_info from)
        {
            if (from == this) return;

            // Keys in from replace the same keys here, and other keys are left alone. For example,
            // {0:10} merged with {0:3} becomes {0:3}.
            foreach(KeyValuePair<Int16, Int32> p in from.GetPropTable())
                SetPropTable(p.Key, p.Value); 
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            // The count is cast to UInt32 and written ahead of the pairs so the reader knows how
            // many to expect.
            UInt32 _propTableSize = (UInt32)this.propTable_.Count;

            if (Internal.Serialize(writer, _propTableSize) == false)
                return false;

            // Pairs follow enumeration order. The reader does not rely on that order because each
            // value travels with its key.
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

            // Nothing is cleared before reading, so existing keys stay unless overwritten. A key
            // read twice keeps its last value, and a mid-stream failure leaves the pairs read so
            // far.
            UInt32 _propTableSize = 0;
            if (Internal.Deserialize(reader, out _propTableSize) == false)
                return false;

            for (UInt32 i = 0; i < _propTableSize; ++i)
            {
                Int16 _propTableKey;
                if( Internal.Deserialize(reader, out _propTableKey) == false )
                    return false;
    
                Int32 _propTableValue;
                if( Internal.Deserialize(reader, out _propTableValue) == false )
                    return false;

                SetPropTable(_propTableKey, _propTableValue);
            }

            return true;
        }

        /// <summary>
        /// This hands out the live dictionary, so changes made through it alter this message.
        /// </summary>
        public Dictionary<Int16, Int32> GetPropTable()
        {
            return this.propTable_;
        }

        /// <summary>
        /// The bool reports whether the key is present.
        /// </summary>
        public bool GetPropTable(Int16 key, out Int32 value)
        {
            return this.propTable_.TryGetValue(key, out value);
        }

        public Int32 GetPropTable(Int16 key)
        {
            // When the key is absent, the default of 0 is returned, the same as a stored 0.
            Int32 ret = 0;
            this.propTable_.TryGetValue(key, out ret);
            return ret;
        }

        public void SetPropTable(Int16 key, Int32 value)
        {
            // Assigning through the indexer adds the key or overwrites it.
            this.propTable_[key] = value;
        }

        //키는 prop_type
        //값은 prop_type에 따른 값
        //명시적으로 id와 정수 Value를 명시하는게 번거로우니 이용하는 테이블의 Col Index를 Key로 지정하여 사용
        private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
    }
}
