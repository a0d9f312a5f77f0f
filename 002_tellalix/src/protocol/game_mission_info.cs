/*
 * Holds a short-to-int table and a nested game_mission_race_table_info and moves them through a
 * binary stream. The table goes first, as a uint count followed by 2-byte key and 4-byte value
 * pairs, then the nested table written by Internal.Serialize. Size mirrors that layout, so
 * Serialize, Deserialize and Size must change together. CopyFrom clears and then calls MergeFrom,
 * which the copy constructor and Clone also rely on, and the nested table is handed over by
 * reference.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class game_mission_info : IObjectBase
    {
        public game_mission_info()
        {
        }
        public game_mission_info(game_mission_info from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// A single TypeInfo is shared by every instance and returned by both accessors.
        /// </summary>
        private static TypeInfo game_mission_infoTypeInfo_ = new TypeInfo(17351631, 1, "tellalix.protocol.game_mission_info");
        public static TypeInfo StaticTypeInfo()
        {
            return game_mission_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_mission_info();
        }

        public IObjectBase Clone()
        {
            return new game_mission_info(this);
        }

        public void Clear()
        {
            // Clears the nested race table in place rather than replacing it, so any object
            // sharing it through MergeFrom sees it emptied too.
            this.propTable_.Clear();
            this.raceTableInfo_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int ret = 0;
            ret += sizeof(UInt32);
            // Example: 3 entries give 4 + (2 + 4) * 3 = 22 bytes, before the nested table's size
            // is added.
            ret += (sizeof(Int16) + sizeof(Int32)) * this.propTable_.Count;
            ret += Internal.Size(this.raceTableInfo_);
            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            this.CopyFrom((game_mission_info)from);
        }

        public void CopyFrom(game_mission_info from)
        {
            if (from == this) return;

            // Without the self check above, this Clear would also empty the source, and the merge
            // would then copy nothing.
            this.Clear();
            this.MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_mission_info)from);
        }

        /// <summary>
        /// Table entries are upserted; nested objects and values are shared, not copied.
        /// </summary>
        public void MergeFrom(game_mission_info from)
        {
            if (from == this) return;

            foreach (KeyValuePair<Int16, Int32> p in from.GetPropTable())
                SetPropTable(p.Key, p.Value);
            // The source's race table replaces this one outright rather than being merged entry by
            // entry.
            SetRaceTableInfo(from.GetRaceTableInfo());
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            // The count goes out as a uint, and the loop then follows Dictionary enumeration
            // order, not key order.
            if (Internal.Serialize(writer, (UInt32)this.propTable_.Count) == false)
                return false;
            foreach (KeyValuePair<Int16, Int32> p in this.propTable_)
            {
                if (Internal.Serialize(writer, p.Key) == false)
                    return false;
                if (Internal.Serialize(writer, p.Value) == false)
                    return false;
            }
            if (Internal.Serialize(writer, this.raceTableInfo_) == false)
                return false;

            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);

            // Entries are upserted into the current table without clearing it. Keys already held
            // but absent from the stream survive, and a key repeated in the stream keeps its last
            // value.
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
            // Decodes into the existing nested instance, which may be shared with another object
            // after a merge. On any false return, the object keeps whatever was read so far.
            if (Internal.Deserialize(reader, this.raceTableInfo_) == false)
                return false;

            return true;
        }

        /// <summary>
        /// Live dictionary: edits through it change the output of Size and Serialize.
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

        public game_mission_race_table_info GetRaceTableInfo()
        {
            return this.raceTableInfo_;
        }

        public void SetRaceTableInfo(game_mission_race_table_info value)
        {
            this.raceTableInfo_ = value;
        }

        private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
        private game_mission_race_table_info raceTableInfo_ = new game_mission_race_table_info();
    }
}
