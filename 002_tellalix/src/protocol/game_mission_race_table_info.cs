/*
 * Keeps a short-keyed table of game_mission_race_info objects and moves it through a binary
 * stream. The stream holds a uint count, then for each entry a 2-byte key followed by the nested
 * object written by Internal.Serialize. Size adds up the same parts, calling Internal.Size on each
 * nested object, so it must follow any change to Serialize and Deserialize. MergeFrom and
 * SetMissionRaceTable store value objects by reference, while Deserialize builds a new one per
 * entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class game_mission_race_table_info : IObjectBase
    {
        public game_mission_race_table_info()
        {
        }
        public game_mission_race_table_info(game_mission_race_table_info from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// Shared TypeInfo, returned by both the static and the runtime accessor.
        /// </summary>
        private static TypeInfo game_mission_race_table_infoTypeInfo_ = new TypeInfo(192151391, 1, "tellalix.protocol.game_mission_race_table_info");
        public static TypeInfo StaticTypeInfo()
        {
            return game_mission_race_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_mission_race_table_info();
        }

        public IObjectBase Clone()
        {
            return new game_mission_race_table_info(this);
        }

        public void Clear()
        {
            // Removes the table entries only. The removed game_mission_race_info objects are
            // untouched and stay valid in any other table that shares them.
            this.missionRaceTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int ret = 0;
            ret += sizeof(UInt32);
            // Example: two entries whose nested objects are each 10 bytes give 4 + 2 * 2 + 10 + 10
            // = 28.
            ret += 2 * this.missionRaceTable_.Count;
            foreach (KeyValuePair<short, game_mission_race_info> p in this.missionRaceTable_)
                ret += Internal.Size(p.Value);
            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            this.CopyFrom((game_mission_race_table_info)from);
        }

        public void CopyFrom(game_mission_race_table_info from)
        {
            if (from == this) return;

            this.Clear();
            this.MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_mission_race_table_info)from);
        }

        /// <summary>
        /// Table entries are upserted; nested objects and values are shared, not copied.
        /// </summary>
        public void MergeFrom(game_mission_race_table_info from)
        {
            if (from == this) return;

            // After this loop both tables point at the same value objects, so editing one entry's
            // props shows through both.
            foreach (KeyValuePair<short, game_mission_race_info> p in from.GetMissionRaceTable())
                SetMissionRaceTable(p.Key, p.Value);
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            if (Internal.Serialize(writer, (UInt32)this.missionRaceTable_.Count) == false)
                return false;
            foreach (KeyValuePair<short, game_mission_race_info> p in this.missionRaceTable_)
            {
                if (Internal.Serialize(writer, p.Key) == false)
                    return false;
                // Each nested object is written right after its key, so a reader must decode it
                // fully before reading the next key.
                if (Internal.Serialize(writer, p.Value) == false)
                    return false;
            }

            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);

            // Entries are added onto the existing table without clearing it, and a false return
            // leaves the entries read so far.
            UInt32 _missionRaceTableSize = 0;
            if (Internal.Deserialize(reader, out _missionRaceTableSize) == false)
                return false;
            for (UInt32 i = 0; i < _missionRaceTableSize; ++i)
            {
                short _key;
                if (Internal.Deserialize(reader, out _key) == false)
                    return false;
                // A fresh object per entry keeps decoded values from sharing state with one
                // another. It also replaces, rather than edits, any earlier value under the same
                // key.
                game_mission_race_info _value = new game_mission_race_info();
                if (Internal.Deserialize(reader, _value) == false)
                    return false;
                SetMissionRaceTable(_key, _value);
            }

            return true;
        }

        public Dictionary<short, game_mission_race_info> GetMissionRaceTable()
        {
            return this.missionRaceTable_;
        }

        /// <summary>
        /// The only per-key read here: a missing key yields false and a null value.
        /// </summary>
        public bool GetMissionRaceTable(short key, out game_mission_race_info value)
        {
            return this.missionRaceTable_.TryGetValue(key, out value);
        }

        public void SetMissionRaceTable(short key, game_mission_race_info value)
        {
            this.missionRaceTable_[key] = value;
        }

        private Dictionary<short, game_mission_race_info> missionRaceTable_ = new Dictionary<short, game_mission_race_info>();
    }
}
