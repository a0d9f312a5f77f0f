/*
 * Sizes, writes and reads its two nested objects through Internal, the request info before the
 * money info; that order is the wire layout for Size, Serialize and Deserialize alike. MergeFrom
 * reassigns both fields to the source's objects. The copy constructor, Clone and CopyFrom all go
 * through it, so each leaves the two messages sharing those objects.
 */
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    /// <summary>
    /// Request for the player's cars, cards, crew and crew team, which the login answer does not carry;
    /// sent once after login. Carries only the request info and money info.
    /// </summary>
    public class gc_ls_player_table_req : IObjectBase
    {
        /// <summary>
        /// Starts as its own instance so Clear can call into it; Clear throws if SetRequestInfo was
        /// given null.
        /// </summary>
        private player_request_info requestInfo_ = new player_request_info();
        private player_money_info moneyInfo_ = new player_money_info();
        public gc_ls_player_table_req()
        {
        }
        public gc_ls_player_table_req(gc_ls_player_table_req from)
        {
            // The new request shares both nested objects with the source rather than copying them.
            MergeFrom(from);
        }

        private static TypeInfo gc_ls_player_table_reqTypeInfo_ = new TypeInfo(263308177,1,"tellalix.protocol.gc_ls_player_table_req");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_table_reqTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new gc_ls_player_table_req();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_player_table_req(this);
        }

        public void Clear()
        {
            // Empties both nested objects in place, so any other request sharing them through
            // MergeFrom sees the change.
            requestInfo_.Clear();
            moneyInfo_.Clear();
        }

        public bool Initialized()
        {
            // No field is required.
            return true;
        }

        public int Size()
        {
            int size_ = 0;
            size_ += Internal.Size(requestInfo_);
            size_ += Internal.Size(moneyInfo_);
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((gc_ls_player_table_req)from);
        }

        public void CopyFrom(gc_ls_player_table_req from)
        {
            // Returning early stops Clear from emptying the objects before MergeFrom reassigns
            // them.
            if( System.Object.ReferenceEquals(from, this) )
                return;

            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            // A message of any other type throws InvalidCastException at this cast.
            MergeFrom((gc_ls_player_table_req)from);
        }

        public void MergeFrom(gc_ls_player_table_req from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // Both fields are reassigned to the source's objects; nothing is combined.
            SetRequestInfo(from.GetRequestInfo());
            SetMoneyInfo(from.GetMoneyInfo());
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            // The request info is written before the money info, the same order Deserialize reads
            // them.
            if( !Internal.Serialize(binaryWriter, requestInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, moneyInfo_) )
                return false;

            return true;
        }

        public bool Deserialize(Stream stream)
        {
            // Fields are read into the existing nested objects without clearing them first; if the
            // money info fails, the request info already holds the new data.
            BinaryReader binaryReader = new BinaryReader(stream);

            if( !Internal.Deserialize(binaryReader, requestInfo_) )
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
            // Stores the reference without copying.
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
    }
}
