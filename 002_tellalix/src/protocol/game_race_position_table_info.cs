/*
 * Holds a table from short keys to game_race_position_info objects and serializes it as a UInt32
 * count followed by key and object pairs. Each nested object is written and read in place right
 * after its key, through the Internal helpers. Deserialize builds a fresh game_race_position_info
 * for every entry before storing it. MergeFrom stores references to the source's nested objects,
 * so Clone and the copy constructor produce a new table whose entries point at the same nested
 * objects as the original. A change made to a nested object through either table therefore shows
 * in both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class game_race_position_table_info : IObjectBase
    {
        public game_race_position_table_info()
        {
        }
        public game_race_position_table_info(game_race_position_table_info from)
        {
            MergeFrom(from);
        }

        private static TypeInfo game_race_position_table_infoTypeInfo_ = new TypeInfo(198655983, 1, "tellalix.protocol.game_race_position_table_info");
        public static TypeInfo StaticTypeInfo()
        {
            return game_race_position_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_race_position_table_info();
        }

        public IObjectBase Clone()
        {
            return new game_race_position_table_info(this);
        }

        public void Clear()
        {
            // Empties only this table. Nested objects that are still held by other tables are left
            // untouched.
            this.positionTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int ret = 0;
            ret += sizeof(UInt32);
            // Adds four bytes for the count and two bytes per short key. Each nested object then
            // adds whatever Internal.Size reports for it, so the total grows with the prop counts
            // of the nested objects.
            ret += 2 * this.positionTable_.Count;
            foreach (KeyValuePair<short, game_race_position_info> p in this.positionTable_)
                ret += Internal.Size(p.Value);
            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            this.CopyFrom((game_race_position_table_info)from);
        }

        public void CopyFrom(game_race_position_table_info from)
        {
            // Guards against a self-copy, where Clear would empty the source before it could be
            // merged back.
            if (from == this) return;

            this.Clear();
            this.MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_race_position_table_info)from);
        }

        /// <summary>
        /// Table entries are upserted; nested objects and values are shared, not copied.
        /// </summary>
        public void MergeFrom(game_race_position_table_info from)
        {
            if (from == this) return;

            foreach (KeyValuePair<short, game_race_position_info> p in from.GetPositionTable())
                SetPositionTable(p.Key, p.Value);
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            if (Internal.Serialize(writer, (UInt32)this.positionTable_.Count) == false)
                return false;
            foreach (KeyValuePair<short, game_race_position_info> p in this.positionTable_)
            {
                if (Internal.Serialize(writer, p.Key) == false)
                    return false;
                // The nested object is written right after its key, so a reader must decode that
                // whole object before it reaches the next key.
                if (Internal.Serialize(writer, p.Value) == false)
                    return false;
            }

            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);

            UInt32 _positionTableSize = 0;
            if (Internal.Deserialize(reader, out _positionTableSize) == false)
                return false;
            for (UInt32 i = 0; i < _positionTableSize; ++i)
            {
                short _key;
                if (Internal.Deserialize(reader, out _key) == false)
                    return false;
                // A new object is made for each entry, so no two keys share an instance. If the
                // nested read fails, that partly filled object is never stored, but entries stored
                // earlier in the loop remain.
                game_race_position_info _value = new game_race_position_info();
                if (Internal.Deserialize(reader, _value) == false)
                    return false;
                // A duplicate key in the stream replaces the object stored for it earlier.
                SetPositionTable(_key, _value);
            }

            return true;
        }

        public Dictionary<short, game_race_position_info> GetPositionTable()
        {
            // Returns the live dictionary, and the nested objects in it are not copied either.
            return this.positionTable_;
        }

        public bool GetPositionTable(short key, out game_race_position_info value)
        {
            return this.positionTable_.TryGetValue(key, out value);
        }

        public void SetPositionTable(short key, game_race_position_info value)
        {
            this.positionTable_[key] = value;
        }

        private Dictionary<short, game_race_position_info> positionTable_ = new Dictionary<short, game_race_position_info>();
    }
}
