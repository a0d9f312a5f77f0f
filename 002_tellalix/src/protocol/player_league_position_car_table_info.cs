/*
 * Maps short keys to nested player_league_position_car_info objects and moves the map to and from
 * a binary stream. Serialize writes a UInt32 count, then each key followed by the nested object's
 * own serialization. Deserialize reads each nested object into a fresh instance and upserts it.
 * MergeFrom copies references, so Clone and the copy constructor share nested objects with their
 * source, and CopyFrom clears before merging.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    /// <summary>
    /// League runner positions keyed by position number.
    /// </summary>
    public class player_league_position_car_table_info : IObjectBase
    {
        /// <summary>
        /// Only ever emptied or upserted, never reassigned, so the dictionary from GetPositionTable
        /// stays the live one.
        /// </summary>
        private Dictionary<short, player_league_position_car_info> positionTable_ = new Dictionary<short, player_league_position_car_info>();
        public player_league_position_car_table_info()
        {
        }
        public player_league_position_car_table_info(player_league_position_car_table_info from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// Created once and shared by all instances of this type.
        /// </summary>
        private static TypeInfo player_league_position_car_table_infoTypeInfo_ = new TypeInfo(178515631,1,"tellalix.protocol.player_league_position_car_table_info");
        public static TypeInfo StaticTypeInfo()
        {
            return player_league_position_car_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new player_league_position_car_table_info();
        }

        public IObjectBase Clone()
        {
            return new player_league_position_car_table_info(this);
        }

        /// <summary>
        /// Nested objects are cleared in place rather than replaced.
        /// </summary>
        public void Clear()
        {
            positionTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int size_ = 0;
            // uint count, then per entry a 2-byte key and the nested size.
            size_ += 4+2*positionTable_.Count;
            // Example: two positions whose nested objects size to 16 and 22 give 4 + 2*2 + 16 + 22
            // = 46.
            foreach(KeyValuePair<short, player_league_position_car_info> v in positionTable_)
                size_ += Internal.Size(v.Value);
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((player_league_position_car_table_info)from);
        }

        public void CopyFrom(player_league_position_car_table_info from)
        {
            // ReferenceEquals skips copying onto itself, where Clear would erase the source first.
            if( System.Object.ReferenceEquals(from, this) )
                return;

            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_league_position_car_table_info)from);
        }

        /// <summary>
        /// Nested objects are shared by reference with the source; arrays are appended and
        /// table entries upserted.
        /// </summary>
        public void MergeFrom(player_league_position_car_table_info from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // A position already present is replaced by the source's object, and positions found
            // only here stay.
            foreach(KeyValuePair<short, player_league_position_car_info> v in from.GetPositionTable())
                SetPositionTable(v.Key, v.Value);
        }

        public bool Serialize(Stream stream)
        {
            // The writer wraps the stream and is never disposed, so the stream stays open for the
            // caller.
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            {
                uint size_ = (uint)positionTable_.Count;
                if( !Internal.Serialize(binaryWriter, size_) )
                    return false;
                foreach(KeyValuePair<short, player_league_position_car_info> v in positionTable_)
                {
                    if( !Internal.Serialize(binaryWriter, v.Key) )
                        return false;
                    if( !Internal.Serialize(binaryWriter, v.Value) )
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Nested objects are read in place; stops with false at the first field that fails.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader binaryReader = new BinaryReader(stream);

            {
                uint size_ = 0;
                if( !Internal.Deserialize(binaryReader, out size_) )
                    return false;
                for(uint index_=0; index_<size_; ++index_)
                {
                    short key_;
                    if( !Internal.Deserialize(binaryReader, out key_) )
                        return false;
                    // A fresh object per entry gives each key its own instance.
                    player_league_position_car_info value_ = new player_league_position_car_info();
                    if( !Internal.Deserialize(binaryReader, value_) )
                        return false;
                    // A repeated key in the stream keeps the last object read, since the map is
                    // not cleared beforehand.
                    SetPositionTable(key_, value_);
                }
            }

            return true;
        }

        public Dictionary<short, player_league_position_car_info> GetPositionTable()
        {
            return positionTable_;
        }

        /// <summary>
        /// Returns false and sets value to null when the position is absent.
        /// </summary>
        public bool GetPositionTable(short key, out player_league_position_car_info value)
        {
            return positionTable_.TryGetValue(key, out value);
        }

        /// <summary>
        /// Stores the reference as given, so later changes to that object show up here and in
        /// Serialize.
        /// </summary>
        public void SetPositionTable(short key, player_league_position_car_info value)
        {
            positionTable_[key] = value;
        }
    }
}
