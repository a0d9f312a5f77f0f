/*
 * Collects player_clan_rent_car_info objects under long keys and moves them through a binary
 * stream. The layout is a uint count and then, for each car, its long key and the nested object
 * written by Internal.Serialize. Deserialize reads a key, fills a freshly made nested object and
 * stores it. Size accounts for the count, 8 bytes per key and each nested size. CopyFrom clears
 * this table and then merges the source in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class player_clan_rent_car_table_info : IObjectBase
    {
        public player_clan_rent_car_table_info()
        {
        }
        public player_clan_rent_car_table_info(player_clan_rent_car_table_info from)
        {
            MergeFrom(from);
        }

        private static TypeInfo player_clan_rent_car_table_infoTypeInfo_ = new TypeInfo(5304927, 1, "tellalix.protocol.player_clan_rent_car_table_info");
        public static TypeInfo StaticTypeInfo()
        {
            return player_clan_rent_car_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new player_clan_rent_car_table_info();
        }

        public IObjectBase Clone()
        {
            return new player_clan_rent_car_table_info(this);
        }

        public void Clear()
        {
            this.carTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int ret = 0;
            ret += sizeof(UInt32);
            // Keys are long, so each takes 8 bytes rather than the 2 used by short keys; two cars
            // cost 4 + 16 bytes before their nested sizes.
            ret += 8 * this.carTable_.Count;
            foreach (KeyValuePair<long, player_clan_rent_car_info> p in this.carTable_)
                ret += Internal.Size(p.Value);
            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            this.CopyFrom((player_clan_rent_car_table_info)from);
        }

        public void CopyFrom(player_clan_rent_car_table_info from)
        {
            if (from == this) return;

            // Clearing before the merge leaves the result holding only the source's cars.
            this.Clear();
            this.MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_clan_rent_car_table_info)from);
        }

        /// <summary>
        /// Table entries are upserted; nested objects and values are shared, not copied.
        /// </summary>
        public void MergeFrom(player_clan_rent_car_table_info from)
        {
            if (from == this) return;

            foreach (KeyValuePair<long, player_clan_rent_car_info> p in from.GetCarTable())
                SetCarTable(p.Key, p.Value);
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            if (Internal.Serialize(writer, (UInt32)this.carTable_.Count) == false)
                return false;
            // A false from writing either the key or the nested car stops the method at once, and
            // later cars are not written.
            foreach (KeyValuePair<long, player_clan_rent_car_info> p in this.carTable_)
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

            UInt32 _carTableSize = 0;
            if (Internal.Deserialize(reader, out _carTableSize) == false)
                return false;
            for (UInt32 i = 0; i < _carTableSize; ++i)
            {
                // The key is read as long, the same type Serialize writes for each key.
                long _key;
                if (Internal.Deserialize(reader, out _key) == false)
                    return false;
                // A new object per entry means stored cars never share state with one another.
                player_clan_rent_car_info _value = new player_clan_rent_car_info();
                if (Internal.Deserialize(reader, _value) == false)
                    return false;
                // This is an upsert: a key already present, whether from before the call or
                // earlier in the stream, is replaced.
                SetCarTable(_key, _value);
            }

            return true;
        }

        public Dictionary<long, player_clan_rent_car_info> GetCarTable()
        {
            return this.carTable_;
        }

        /// <summary>
        /// On a missing key this returns false and sets value to null.
        /// </summary>
        public bool GetCarTable(long key, out player_clan_rent_car_info value)
        {
            return this.carTable_.TryGetValue(key, out value);
        }

        public void SetCarTable(long key, player_clan_rent_car_info value)
        {
            this.carTable_[key] = value;
        }

        /// <summary>
        /// Keyed by long, unlike the short keys of the other tables in this namespace.
        /// </summary>
        private Dictionary<long, player_clan_rent_car_info> carTable_ = new Dictionary<long, player_clan_rent_car_info>();
    }
}
