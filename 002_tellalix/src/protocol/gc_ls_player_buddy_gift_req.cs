/*
 * Carries a buddy gift request: nested request info, a 64-bit player number and nested money info.
 * It is read from and written to a byte stream through the SpringCat Internal helpers. Serialize,
 * Deserialize and Size all take the fields in the order request info, player number, money info,
 * which is not the order the fields are declared in. The wire layout follows the methods, not the
 * declarations. MergeFrom overwrites every field and keeps the nested objects by reference.
 */
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    public class gc_ls_player_buddy_gift_req : IObjectBase
    {
        private long playerNo_;
        /// <summary>
        /// The nested objects are created up front so every method can use them without a null
        /// check.
        /// </summary>
        private player_request_info requestInfo_ = new player_request_info();
        private player_money_info moneyInfo_ = new player_money_info();
        public gc_ls_player_buddy_gift_req()
        {
        }
        public gc_ls_player_buddy_gift_req(gc_ls_player_buddy_gift_req from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// This is the static descriptor returned by both StaticTypeInfo and RuntimeTypeInfo, so it
        /// is the same for every instance.
        /// </summary>
        private static TypeInfo gc_ls_player_buddy_gift_reqTypeInfo_ = new TypeInfo(102511761,1,"tellalix.protocol.gc_ls_player_buddy_gift_req");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_buddy_gift_reqTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new gc_ls_player_buddy_gift_req();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_player_buddy_gift_req(this);
        }

        public void Clear()
        {
            requestInfo_.Clear();
            // Resets the player number to 0 and empties both nested objects in place.
            playerNo_ = 0;
            moneyInfo_.Clear();
        }

        public bool Initialized()
        {
            // Always true; nothing is validated before sending.
            return true;
        }

        public int Size()
        {
            int size_ = 0;
            size_ += Internal.Size(requestInfo_);
            size_ += Internal.Size(playerNo_);
            size_ += Internal.Size(moneyInfo_);
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            // A different message type fails this cast with InvalidCastException.
            CopyFrom((gc_ls_player_buddy_gift_req)from);
        }

        public void CopyFrom(gc_ls_player_buddy_gift_req from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_buddy_gift_req)from);
        }

        public void MergeFrom(gc_ls_player_buddy_gift_req from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // The order here does not matter for the wire format. The request and money objects
            // become shared with the source, while the player number is copied as a value.
            SetRequestInfo(from.GetRequestInfo());
            SetPlayerNo(from.GetPlayerNo());
            SetMoneyInfo(from.GetMoneyInfo());
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            // The write order must match the reads in Deserialize: request info, then player
            // number, then money info. Stopping on the first false leaves a partly written stream.
            if( !Internal.Serialize(binaryWriter, requestInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, playerNo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, moneyInfo_) )
                return false;

            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader binaryReader = new BinaryReader(stream);

            if( !Internal.Deserialize(binaryReader, requestInfo_) )
                return false;
            // If this read fails, request info has already been replaced from the stream while
            // money info still holds its old contents.
            if( !Internal.Deserialize(binaryReader, out playerNo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, moneyInfo_) )
                return false;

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
        public long GetPlayerNo()
        {
            return playerNo_;
        }

        public void SetPlayerNo(long value)
        {
            playerNo_ = value;
        }
        public player_money_info GetMoneyInfo()
        {
            return moneyInfo_;
        }

        public void SetMoneyInfo(player_money_info value)
        {
            moneyInfo_ = value;
        }
    }
}
