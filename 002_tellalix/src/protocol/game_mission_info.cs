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
            this.raceTableInfo_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int ret = 0;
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

            SetRaceTableInfo(from.GetRaceTableInfo());
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            if (Internal.Serialize(writer, this.raceTableInfo_) == false)
                return false;

            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);

            if (Internal.Deserialize(reader, this.raceTableInfo_) == false)
                return false;

            return true;
        }

        public game_mission_race_table_info GetRaceTableInfo()
        {
            return this.raceTableInfo_;
        }

        public void SetRaceTableInfo(game_mission_race_table_info value)
        {
            this.raceTableInfo_ = value;
        }

        private game_mission_race_table_info raceTableInfo_ = new game_mission_race_table_info();
    }
}
