/*
 * Wraps a single game_crew_level_stat_table_info object and hands sizing and streaming to
 * Internal.Size, Internal.Serialize and Internal.Deserialize on it. Merging replaces the held
 * object with the source's instance, so a merged or cloned object shares its stat table with the
 * source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class game_crew_info : IObjectBase
    {
        public game_crew_info()
        {
        }
        public game_crew_info(game_crew_info from)
        {
            MergeFrom(from);
        }

        private static TypeInfo game_crew_infoTypeInfo_ = new TypeInfo(38041247, 1, "tellalix.protocol.game_crew_info");
        public static TypeInfo StaticTypeInfo()
        {
            return game_crew_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_crew_info();
        }

        public IObjectBase Clone()
        {
            return new game_crew_info(this);
        }

        public void Clear()
        {
            // Calls Clear on the held object in place, so another game_crew_info sharing it
            // through MergeFrom or Clone sees the same effect.
            this.levelStatTableInfo_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int ret = 0;
            ret += Internal.Size(this.levelStatTableInfo_);
            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            this.CopyFrom((game_crew_info)from);
        }

        public void CopyFrom(game_crew_info from)
        {
            if (from == this) return;

            // Clear acts on the current object before MergeFrom swaps in the source's instance.
            this.Clear();
            this.MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_crew_info)from);
        }

        /// <summary>
        /// Table entries are upserted; nested objects and values are shared, not copied.
        /// </summary>
        public void MergeFrom(game_crew_info from)
        {
            if (from == this) return;

            SetLevelStatTableInfo(from.GetLevelStatTableInfo());
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            if (Internal.Serialize(writer, this.levelStatTableInfo_) == false)
                return false;

            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);

            // Reads into the object already held rather than a new one, so the data also lands in
            // any table shared through MergeFrom.
            if (Internal.Deserialize(reader, this.levelStatTableInfo_) == false)
                return false;

            return true;
        }

        public game_crew_level_stat_table_info GetLevelStatTableInfo()
        {
            return this.levelStatTableInfo_;
        }

        public void SetLevelStatTableInfo(game_crew_level_stat_table_info value)
        {
            // Keeps the caller's reference, so later changes made through it are seen here.
            this.levelStatTableInfo_ = value;
        }

        private game_crew_level_stat_table_info levelStatTableInfo_ = new game_crew_level_stat_table_info();
    }
}
