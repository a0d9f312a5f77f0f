/*
 * Wraps a single game_league_race_track_info and implements IObjectBase by passing each operation
 * to it. Size, Serialize and Deserialize go straight to Internal with the track object, so the
 * record has no count prefix of its own. Because MergeFrom replaces the track reference instead of
 * merging into it, a clone or copy ends up holding the very same track object as its source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class game_league_race_info : IObjectBase
    {
        public game_league_race_info()
        {
        }
        public game_league_race_info(game_league_race_info from)
        {
            MergeFrom(from);
        }

        private static TypeInfo game_league_race_infoTypeInfo_ = new TypeInfo(135547439, 1, "tellalix.protocol.game_league_race_info");
        public static TypeInfo StaticTypeInfo()
        {
            return game_league_race_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_league_race_info();
        }

        public IObjectBase Clone()
        {
            return new game_league_race_info(this);
        }

        public void Clear()
        {
            // Clears the held track object in place rather than replacing it, so anything else
            // sharing that track sees it emptied.
            this.trackInfo_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int ret = 0;
            // No count prefix here; the size is exactly the nested track's size, e.g. 22 for a
            // track with three props.
            ret += Internal.Size(this.trackInfo_);
            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            this.CopyFrom((game_league_race_info)from);
        }

        public void CopyFrom(game_league_race_info from)
        {
            // Self-copy returns early; otherwise Clear would empty the shared track first.
            if (from == this) return;

            // Clear empties the currently held track, then MergeFrom points this object at the
            // source's track.
            this.Clear();
            this.MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_league_race_info)from);
        }

        /// <summary>
        /// Table entries are upserted; nested objects and values are shared, not copied.
        /// </summary>
        public void MergeFrom(game_league_race_info from)
        {
            if (from == this) return;

            SetTrackInfo(from.GetTrackInfo());
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            if (Internal.Serialize(writer, this.trackInfo_) == false)
                return false;

            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);

            // Decodes into the existing track object, adding to any props it already holds.
            if (Internal.Deserialize(reader, this.trackInfo_) == false)
                return false;

            return true;
        }

        public game_league_race_track_info GetTrackInfo()
        {
            return this.trackInfo_;
        }

        public void SetTrackInfo(game_league_race_track_info value)
        {
            this.trackInfo_ = value;
        }

        /// <summary>
        /// Starts with an empty track so Clear, Size and serialization have an object to work on.
        /// </summary>
        private game_league_race_track_info trackInfo_ = new game_league_race_track_info();
    }
}
