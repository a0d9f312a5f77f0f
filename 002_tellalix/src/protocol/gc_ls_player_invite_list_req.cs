/*
 * Carries an invite list request: nested request info and money info plus a variable-length array
 * of 64-bit player numbers. On the wire the two nested parts come first. They are followed by a
 * 4-byte unsigned count and then that many 8-byte player numbers, and Size computes that length
 * from the array's length. Unlike the nested parts, which MergeFrom shares by reference, the
 * player list is appended element by element into this message's own array. Clear and the Add, Set
 * and Get methods manage that array directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    public class gc_ls_player_invite_list_req : IObjectBase
    {
        private player_request_info requestInfo_ = new player_request_info();
        private player_money_info moneyInfo_ = new player_money_info();
        /// <summary>
        /// Starts as an empty array rather than null, so Size, Serialize and MergeFrom can read its
        /// Length at once.
        /// </summary>
        private long[] playerNoList_ = new long[0];
        public gc_ls_player_invite_list_req()
        {
        }
        public gc_ls_player_invite_list_req(gc_ls_player_invite_list_req from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// The static type descriptor, shared by every instance and returned by both TypeInfo
        /// methods.
        /// </summary>
        private static TypeInfo gc_ls_player_invite_list_reqTypeInfo_ = new TypeInfo(188359585,1,"tellalix.protocol.gc_ls_player_invite_list_req");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_invite_list_reqTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new gc_ls_player_invite_list_req();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_player_invite_list_req(this);
        }

        public void Clear()
        {
            requestInfo_.Clear();
            moneyInfo_.Clear();
            // Resizing to 0 leaves an empty array in the field, so an emptied message encodes a
            // count of 0 and no numbers.
            Array.Resize(ref playerNoList_, 0);
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int size_ = 0;
            size_ += Internal.Size(requestInfo_);
            size_ += Internal.Size(moneyInfo_);
            // The count prefix takes 4 bytes and each player number 8, so a list of 3 adds 4 + 8 ×
            // 3 = 28 bytes.
            size_ += 4+8*playerNoList_.Length;
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            // Any other message type throws InvalidCastException here.
            CopyFrom((gc_ls_player_invite_list_req)from);
        }

        public void CopyFrom(gc_ls_player_invite_list_req from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // Clear empties the player list first, so after the merge this message holds exactly
            // the source's numbers instead of old ones plus the source's.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_invite_list_req)from);
        }

        public void MergeFrom(gc_ls_player_invite_list_req from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            SetRequestInfo(from.GetRequestInfo());
            SetMoneyInfo(from.GetMoneyInfo());
            {
                // The list is appended, not replaced. With [1, 2] here and [3] in the source, the
                // result is [1, 2, 3] in a new array owned by this message.
                int index = playerNoList_.Length;
                Array.Resize(ref playerNoList_, index+from.playerNoList_.Length);
                Array.Copy(from.playerNoList_, 0, playerNoList_, index, from.playerNoList_.Length);
            }
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            if( !Internal.Serialize(binaryWriter, requestInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, moneyInfo_) )
                return false;
            {
                // The count is written as a uint before the elements so the reader knows how many
                // 8-byte numbers follow.
                uint size_ = (uint)playerNoList_.Length;
                if( !Internal.Serialize(binaryWriter, size_) )
                    return false;
                for(uint index_=0; index_<size_; ++index_)
                {
                    if( !Internal.Serialize(binaryWriter, playerNoList_[index_]) )
                        return false;
                }
            }

            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader binaryReader = new BinaryReader(stream);

            if( !Internal.Deserialize(binaryReader, requestInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, moneyInfo_) )
                return false;
            {
                uint size_ = 0;
                // The count comes first; a failed read here leaves the old player list untouched.
                if( !Internal.Deserialize(binaryReader, out size_) )
                    return false;
                // Counts above int.MaxValue cannot fit a .NET array and are rejected before any
                // element is read.
                if( size_ > int.MaxValue )
                    return false;
                List<long> playerNoList = new List<long>();
                for(uint index_=0; index_<size_; ++index_)
                {
                    long value_;
                    if( !Internal.Deserialize(binaryReader, out value_) )
                        return false;
                    playerNoList.Add(value_);
                }
                // The field is replaced only after every element has been read. A short stream
                // returns false early and keeps the previous list.
                playerNoList_ = playerNoList.ToArray();
            }

            return true;
        }

        public player_request_info GetRequestInfo()
        {
            return requestInfo_;
        }

        public void SetRequestInfo(player_request_info value)
        {
            requestInfo_ = value;
        }
        public player_money_info GetMoneyInfo()
        {
            return moneyInfo_;
        }

        public void SetMoneyInfo(player_money_info value)
        {
            moneyInfo_ = value;
        }
        public long[] GetPlayerNoList()
        {
            // Returns the internal array itself, so writes into it change this message.
            return playerNoList_;
        }

        public long GetPlayerNoList(int index)
        {
            return playerNoList_[index];
        }

        public void SetPlayerNoList(int index, long value)
        {
            // Throws IndexOutOfRangeException for an index at or past the current length; it never
            // grows the list.
            playerNoList_[index] = value;
        }

        public void SetPlayerNoList(long[] value)
        {
            // Stores the caller's array as is. A null argument leaves the field null, and Size,
            // Serialize and MergeFrom would then throw NullReferenceException.
            playerNoList_ = value;
        }

        public void AddPlayerNoList(long value)
        {
            // Each call copies the whole array into one a slot longer, so adding n numbers this
            // way copies about n²/2 elements in total.
            Array.Resize(ref playerNoList_, playerNoList_.Length+1);
            playerNoList_[playerNoList_.Length-1] = value;
        }
    }
}
