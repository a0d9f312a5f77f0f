/*
 * Keeps player_message_box_info objects in a table keyed by int, and converts it to and from a
 * binary stream for the SpringCat Wave IObjectBase contract. Serialize writes a uint count and
 * then each int key followed by its nested object. Deserialize reads that layout back, creating a
 * new nested object per entry and upserting it with SetMsgTable. Size totals the same layout.
 * CopyFrom empties the table before merging, and Clone and the copy constructor merge into an
 * empty table, so copies hold the same nested objects as their source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    /// <summary>
    /// Messages of the message box keyed by message number.
    /// </summary>
    public class player_message_box_table_info : IObjectBase
    {
        /// <summary>
        /// Int keys take 4 bytes on the wire, unlike the 2-byte short keys of the league rank
        /// tables.
        /// </summary>
        private Dictionary<int, player_message_box_info> msgTable_ = new Dictionary<int, player_message_box_info>();
        public player_message_box_table_info()
        {
        }
        public player_message_box_table_info(player_message_box_table_info from)
        {
            MergeFrom(from);
        }

        private static TypeInfo player_message_box_table_infoTypeInfo_ = new TypeInfo(232623839,1,"tellalix.protocol.player_message_box_table_info");
        public static TypeInfo StaticTypeInfo()
        {
            return player_message_box_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new player_message_box_table_info();
        }

        public IObjectBase Clone()
        {
            return new player_message_box_table_info(this);
        }

        /// <summary>
        /// Nested objects are cleared in place rather than replaced.
        /// </summary>
        public void Clear()
        {
            msgTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int size_ = 0;
            // uint count, then per entry a 4-byte key and the nested size.
            size_ += 4+4*msgTable_.Count;
            // For example, two messages with nested sizes 30 and 26 give 4 + 8 + 56 = 64.
            foreach(KeyValuePair<int, player_message_box_info> v in msgTable_)
                size_ += Internal.Size(v.Value);
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((player_message_box_table_info)from);
        }

        public void CopyFrom(player_message_box_table_info from)
        {
            // Clearing first would otherwise wipe the source before it is read.
            if( System.Object.ReferenceEquals(from, this) )
                return;

            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_message_box_table_info)from);
        }

        /// <summary>
        /// Nested objects are shared by reference with the source; arrays are appended and
        /// table entries upserted.
        /// </summary>
        public void MergeFrom(player_message_box_table_info from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            foreach(KeyValuePair<int, player_message_box_info> v in from.GetMsgTable())
                SetMsgTable(v.Key, v.Value);
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            {
                // The count is fixed before the loop, and entries follow in dictionary enumeration
                // order.
                uint size_ = (uint)msgTable_.Count;
                if( !Internal.Serialize(binaryWriter, size_) )
                    return false;
                foreach(KeyValuePair<int, player_message_box_info> v in msgTable_)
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
                // No Clear happens first, so the entries read join the existing ones, and a
                // repeated key keeps the last value read.
                for(uint index_=0; index_<size_; ++index_)
                {
                    int key_;
                    if( !Internal.Deserialize(binaryReader, out key_) )
                        return false;
                    player_message_box_info value_ = new player_message_box_info();
                    if( !Internal.Deserialize(binaryReader, value_) )
                        return false;
                    SetMsgTable(key_, value_);
                }
            }

            return true;
        }

        public Dictionary<int, player_message_box_info> GetMsgTable()
        {
            // Returns the live table, not a copy.
            return msgTable_;
        }

        public bool GetMsgTable(int key, out player_message_box_info value)
        {
            return msgTable_.TryGetValue(key, out value);
        }

        /// <summary>
        /// Stores the given object by reference, replacing any message already under that number.
        /// </summary>
        public void SetMsgTable(int key, player_message_box_info value)
        {
            msgTable_[key] = value;
        }
    }
}
