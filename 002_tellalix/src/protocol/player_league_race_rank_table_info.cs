/*
 * Holds a table of player_league_race_rank_info objects keyed by short, and moves it to and from a
 * binary stream through the SpringCat Wave IObjectBase contract. Serialize writes a UInt32 entry
 * count, then each key followed by its nested object. Deserialize reads that same layout back and
 * upserts each entry through SetLeagueRaceRankTable. Size predicts the byte count of the layout.
 * CopyFrom clears and then merges, while the copy constructor and Clone merge into a fresh empty
 * table, so every copy holds the same nested objects as its source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class player_league_race_rank_table_info : IObjectBase
    {
        public player_league_race_rank_table_info()
        {
        }
        public player_league_race_rank_table_info(player_league_race_rank_table_info from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// One TypeInfo instance is shared by every object of this class, and StaticTypeInfo and
        /// RuntimeTypeInfo both return it.
        /// </summary>
        private static TypeInfo player_league_race_rank_table_infoTypeInfo_ = new TypeInfo(3975023, 1, "tellalix.protocol.player_league_race_rank_table_info");
        public static TypeInfo StaticTypeInfo()
        {
            return player_league_race_rank_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new player_league_race_rank_table_info();
        }

        public IObjectBase Clone()
        {
            return new player_league_race_rank_table_info(this);
        }

        public void Clear()
        {
            this.leagueRaceRankTable_.Clear();
        }

        /// <summary>
        /// Reports true whatever the table holds, including when it is empty.
        /// </summary>
        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int ret = 0;
            // Counts the 4-byte entry count, then 2 bytes per short key, then each nested object's
            // own size. For example, two entries with nested sizes 10 and 14 give 4 + 4 + 24 = 32.
            ret += sizeof(UInt32);
            ret += 2 * this.leagueRaceRankTable_.Count;
            foreach (KeyValuePair<short, player_league_race_rank_info> p in this.leagueRaceRankTable_)
                ret += Internal.Size(p.Value);
            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            this.CopyFrom((player_league_race_rank_table_info)from);
        }

        public void CopyFrom(player_league_race_rank_table_info from)
        {
            // Without this check, Clear would empty the source before MergeFrom read it, leaving
            // both objects empty.
            if (from == this) return;

            this.Clear();
            this.MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_league_race_rank_table_info)from);
        }

        /// <summary>
        /// Table entries are upserted; nested objects and values are shared, not copied.
        /// </summary>
        public void MergeFrom(player_league_race_rank_table_info from)
        {
            if (from == this) return;

            foreach (KeyValuePair<short, player_league_race_rank_info> p in from.GetLeagueRaceRankTable())
                SetLeagueRaceRankTable(p.Key, p.Value);
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            // Entries follow in dictionary enumeration order; Deserialize keys each entry as it
            // reads it, so it does not rely on that order.
            if (Internal.Serialize(writer, (UInt32)this.leagueRaceRankTable_.Count) == false)
                return false;
            foreach (KeyValuePair<short, player_league_race_rank_info> p in this.leagueRaceRankTable_)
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

            UInt32 _leagueRaceRankTableSize = 0;
            if (Internal.Deserialize(reader, out _leagueRaceRankTableSize) == false)
                return false;
            // The table is not cleared first, so the entries read are added to whatever the object
            // already holds, and a key repeated in the stream keeps the last value read. On a
            // failed read, the entries stored before it remain.
            for (UInt32 i = 0; i < _leagueRaceRankTableSize; ++i)
            {
                short _key;
                if (Internal.Deserialize(reader, out _key) == false)
                    return false;
                // Each entry gets a new nested object, so entries read from the stream never share
                // an instance.
                player_league_race_rank_info _value = new player_league_race_rank_info();
                if (Internal.Deserialize(reader, _value) == false)
                    return false;
                SetLeagueRaceRankTable(_key, _value);
            }

            return true;
        }

        public Dictionary<short, player_league_race_rank_info> GetLeagueRaceRankTable()
        {
            // Returns the live dictionary, not a copy; changes made through it change this object.
            return this.leagueRaceRankTable_;
        }

        /// <summary>
        /// On a missing key this returns false and sets value to null.
        /// </summary>
        public bool GetLeagueRaceRankTable(short key, out player_league_race_rank_info value)
        {
            return this.leagueRaceRankTable_.TryGetValue(key, out value);
        }

        public void SetLeagueRaceRankTable(short key, player_league_race_rank_info value)
        {
            this.leagueRaceRankTable_[key] = value;
        }

        private Dictionary<short, player_league_race_rank_info> leagueRaceRankTable_ = new Dictionary<short, player_league_race_rank_info>();
    }
}
