/*
 * Maps short keys to game_crew_level_stat_info objects and writes them as a UInt32 count followed
 * by each key and that nested object's own serialized form. MergeFrom stores the source's object
 * references, so Clone and CopyFrom produce tables that share their inner objects with the source.
 * Deserialize creates a fresh inner object for each entry, fills it through Internal.Deserialize,
 * then stores it with SetLevelStatTable. Size adds 4 for the count, 2 per key, and whatever
 * Internal.Size reports for each inner object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class game_crew_level_stat_table_info : IObjectBase
    {
        public game_crew_level_stat_table_info()
        {
        }
        /// <summary>
        /// Because the merge stores references, editing an inner object through this copy also
        /// changes the one held by from.
        /// </summary>
        public game_crew_level_stat_table_info(game_crew_level_stat_table_info from)
        {
            MergeFrom(from);
        }

        private static TypeInfo game_crew_level_stat_table_infoTypeInfo_ = new TypeInfo(66417183, 1, "tellalix.protocol.game_crew_level_stat_table_info");
        public static TypeInfo StaticTypeInfo()
        {
            return game_crew_level_stat_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_crew_level_stat_table_info();
        }

        public IObjectBase Clone()
        {
            return new game_crew_level_stat_table_info(this);
        }

        /// <summary>
        /// Removes only the entries; the inner objects are left untouched and stay valid wherever
        /// else they are referenced.
        /// </summary>
        public void Clear()
        {
            this.levelStatTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int ret = 0;
            ret += sizeof(UInt32);
            // Two bytes per short key. For example, two entries whose inner objects report 10
            // bytes each give 4 + 2 * 2 + 20 = 28.
            ret += 2 * this.levelStatTable_.Count;
            foreach (KeyValuePair<short, game_crew_level_stat_info> p in this.levelStatTable_)
                ret += Internal.Size(p.Value);
            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            this.CopyFrom((game_crew_level_stat_table_info)from);
        }

        public void CopyFrom(game_crew_level_stat_table_info from)
        {
            // Guards against Clear wiping the source before the merge reads it.
            if (from == this) return;

            this.Clear();
            this.MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_crew_level_stat_table_info)from);
        }

        /// <summary>
        /// Table entries are upserted; nested objects and values are shared, not copied.
        /// </summary>
        public void MergeFrom(game_crew_level_stat_table_info from)
        {
            if (from == this) return;

            // Only the reference in each slot is replaced; an inner object already stored under
            // the key is not merged into but swapped out.
            foreach (KeyValuePair<short, game_crew_level_stat_info> p in from.GetLevelStatTable())
                SetLevelStatTable(p.Key, p.Value);
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            // Each inner object is written right after its key, so the reader must deserialize it
            // fully before reading the next key.
            if (Internal.Serialize(writer, (UInt32)this.levelStatTable_.Count) == false)
                return false;
            foreach (KeyValuePair<short, game_crew_level_stat_info> p in this.levelStatTable_)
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

            // Existing entries are kept and read entries overwrite matching keys; on failure, the
            // entries read so far remain.
            UInt32 _levelStatTableSize = 0;
            if (Internal.Deserialize(reader, out _levelStatTableSize) == false)
                return false;
            for (UInt32 i = 0; i < _levelStatTableSize; ++i)
            {
                short _key;
                if (Internal.Deserialize(reader, out _key) == false)
                    return false;
                // A new object for each entry keeps entries from sharing one instance, and an
                // entry is stored only after its object deserializes successfully.
                game_crew_level_stat_info _value = new game_crew_level_stat_info();
                if (Internal.Deserialize(reader, _value) == false)
                    return false;
                SetLevelStatTable(_key, _value);
            }

            return true;
        }

        /// <summary>
        /// Returns the live dictionary, so adding or removing through it alters this object
        /// directly.
        /// </summary>
        public Dictionary<short, game_crew_level_stat_info> GetLevelStatTable()
        {
            return this.levelStatTable_;
        }

        /// <summary>
        /// On a miss, returns false and sets value to null.
        /// </summary>
        public bool GetLevelStatTable(short key, out game_crew_level_stat_info value)
        {
            return this.levelStatTable_.TryGetValue(key, out value);
        }

        public void SetLevelStatTable(short key, game_crew_level_stat_info value)
        {
            this.levelStatTable_[key] = value;
        }

        private Dictionary<short, game_crew_level_stat_info> levelStatTable_ = new Dictionary<short, game_crew_level_stat_info>();
    }
}
