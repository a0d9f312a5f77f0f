/*
 * Holds a shop product as two maps: Int16 keys to Int32 values, and Int16 keys to strings.
 * Serialize writes the prop table first, as a UInt32 count and key and value pairs, then the text
 * table, as a count and keys with Unicode strings. Deserialize reads the two sections back in that
 * same order and upserts into the existing tables, so the section order must not differ between
 * the two. Clear, MergeFrom and Size each cover both tables, and CopyFrom is Clear followed by
 * MergeFrom. The eGAME_SHOP_PRODUCT_PROP enum gives names to keys for the product's numeric and
 * text properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class game_shop_product_info : IObjectBase
    {
        /// <summary>
        /// Prop and text keys of a product; the same keys as the limited offer (game_limited_item_info).
        /// </summary>
        public enum eGAME_SHOP_PRODUCT_PROP : short
        {
            /// <summary>
            /// Every member takes its value from a tellalix.prop constant. Because the underlying
            /// type is short, each of those constants must fit in a short, and a member cast to
            /// short works as a key in either table.
            /// </summary>
            eSPPP_PRODUCT_NO = tellalix.prop.product_no,
            eSPPP_COST = tellalix.prop.cost_count,
            eSPPP_ITEM_TYPE = tellalix.prop.buy_no,
            eSPPP_CAT_DIAMOND = tellalix.prop.buy_count,
            eSPPP_SALE_PROMOTION_NUM = tellalix.prop.event_bonus_count,
            eSPPP_BONUS_DIAMOND = tellalix.prop.bonus_count,
            eSPPP_SALE_PROMOTION_PERCENT = tellalix.prop.sale_bonus,
            eSPPP_PRODUCT_DESC = tellalix.prop.currency_price,
            eSPPP_ALIAS = tellalix.prop.store_code,
            eSPPP_NAME = tellalix.prop.buy_name,
        }

        public game_shop_product_info()
        {
        }
        public game_shop_product_info(game_shop_product_info from)
        {
            MergeFrom(from);
        }

        private static TypeInfo game_shop_product_infoTypeInfo_ = new TypeInfo(224393167, 1, "tellalix.protocol.game_shop_product_info");
        public static TypeInfo StaticTypeInfo()
        {
            return game_shop_product_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_shop_product_info();
        }

        public IObjectBase Clone()
        {
            return new game_shop_product_info(this);
        }

        public void Clear()
        {
            // Both tables are emptied, so a later MergeFrom starts from nothing on each side.
            this.propTable_.Clear();
            this.textTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int ret = 0;
            // This covers the prop section: a four-byte count plus six bytes per entry.
            ret += sizeof(UInt32);
            ret += (sizeof(Int16) + sizeof(Int32)) * this.propTable_.Count;
            // This covers the text section: another four-byte count and two bytes per key, plus
            // what SizeUnicodeString reports for each string. For example, two props and one text
            // give 4 + 12 + 4 + 2 + SizeUnicodeString(text).
            ret += sizeof(UInt32);
            ret += sizeof(Int16) * this.textTable_.Count;
            foreach (KeyValuePair<Int16, string> p in this.textTable_)
                ret += Internal.SizeUnicodeString(p.Value);
            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            this.CopyFrom((game_shop_product_info)from);
        }

        public void CopyFrom(game_shop_product_info from)
        {
            // The guard keeps Clear from emptying both tables of the source before they are read.
            if (from == this) return;

            this.Clear();
            this.MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_shop_product_info)from);
        }

        /// <summary>
        /// Table entries are upserted; nested objects and values are shared, not copied.
        /// </summary>
        public void MergeFrom(game_shop_product_info from)
        {
            if (from == this) return;

            // Each table is merged on its own terms. Source keys overwrite matching keys, and
            // other keys in this object are kept in both tables.
            foreach (KeyValuePair<Int16, Int32> p in from.GetPropTable())
                SetPropTable(p.Key, p.Value);
            // The strings are stored by reference, and since .NET strings are immutable, sharing
            // them between objects cannot let one object change the other's text.
            foreach (KeyValuePair<Int16, string> p in from.GetTextTable())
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

            // The text section follows directly after the last prop pair. A false from any earlier
            // write returns before this count is written.
            if (Internal.Serialize(writer, (UInt32)this.textTable_.Count) == false)
                return false;
            foreach (KeyValuePair<Int16, string> p in this.textTable_)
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

            // This can only be reached after the whole prop section has been read, so the reads
            // follow the layout Serialize wrote.
            UInt32 _textTableSize = 0;
            if (Internal.Deserialize(reader, out _textTableSize) == false)
                return false;
            for (UInt32 i = 0; i < _textTableSize; ++i)
            {
                Int16 _key;
                if (Internal.Deserialize(reader, out _key) == false)
                    return false;
                string _value;
                // Each value is read with the same Unicode helper that Serialize used, keeping the
                // string encoding paired on both sides.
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

        public Dictionary<Int16, string> GetTextTable()
        {
            // Returns the live text dictionary, so edits made through it bypass SetTextTable.
            return this.textTable_;
        }

        public bool GetTextTable(Int16 key, out string value)
        {
            // Returns false for a missing key, so this overload can separate an absent key from
            // any stored value.
            return this.textTable_.TryGetValue(key, out value);
        }

        /// <summary>
        /// A missing key reads as null.
        /// </summary>
        public string GetTextTable(Int16 key)
        {
            string ret = null;
            this.textTable_.TryGetValue(key, out ret);
            return ret;
        }

        public void SetTextTable(Int16 key, string value)
        {
            // Adds the key or replaces its text.
            this.textTable_[key] = value;
        }

        private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
        private Dictionary<Int16, string> textTable_ = new Dictionary<Int16, string>();
    }
}
