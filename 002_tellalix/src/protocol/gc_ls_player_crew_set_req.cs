/*
 * A request message made of three nested objects: request info, money info and crew set info.
 * IObjectBase callers can create, size, copy, merge and stream it. Serialize and Deserialize
 * handle the three objects in one fixed order, which forms the wire layout, and Size adds their
 * sizes in that same order. MergeFrom only swaps references, so a merged or cloned message and its
 * source share all three nested instances. CopyFrom clears before it merges.
 */
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    /// <summary>
    /// Request to set the crew team (driver, mechanic, engineer, manager) in the crew set info.
    /// </summary>
    public class gc_ls_player_crew_set_req : IObjectBase
    {
        private player_request_info requestInfo_ = new player_request_info();
        private player_money_info moneyInfo_ = new player_money_info();
        /// <summary>
        /// Third and last field on the wire, after request info and money info.
        /// </summary>
        private player_crew_set_info crewSetInfo_ = new player_crew_set_info();
        public gc_ls_player_crew_set_req()
        {
        }
        public gc_ls_player_crew_set_req(gc_ls_player_crew_set_req from)
        {
            // The new message ends up holding the same three nested instances as the source, not
            // copies of them.
            MergeFrom(from);
        }

        /// <summary>
        /// There is one descriptor per class, and RuntimeTypeInfo returns it as well, so every
        /// instance reports the class's descriptor.
        /// </summary>
        private static TypeInfo gc_ls_player_crew_set_reqTypeInfo_ = new TypeInfo(7654913,1,"tellalix.protocol.gc_ls_player_crew_set_req");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_crew_set_reqTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new gc_ls_player_crew_set_req();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_player_crew_set_req(this);
        }

        /// <summary>
        /// Nested objects are cleared in place rather than replaced.
        /// </summary>
        public void Clear()
        {
            requestInfo_.Clear();
            moneyInfo_.Clear();
            crewSetInfo_.Clear();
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
            // The size is only the sum of the three nested sizes in wire order; no count or header
            // is added.
            size_ += Internal.Size(crewSetInfo_);
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            // The cast throws InvalidCastException when the argument is a different message type.
            CopyFrom((gc_ls_player_crew_set_req)from);
        }

        public void CopyFrom(gc_ls_player_crew_set_req from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // Clear runs first. MergeFrom then swaps in the source's references, so the objects
            // that were cleared are the ones this message held before.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_crew_set_req)from);
        }

        /// <summary>
        /// Nested objects are shared by reference with the source after the merge.
        /// </summary>
        public void MergeFrom(gc_ls_player_crew_set_req from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            SetRequestInfo(from.GetRequestInfo());
            SetMoneyInfo(from.GetMoneyInfo());
            // Each setter stores the reference, so later changes to the source's crew set info
            // also show through this message.
            SetCrewSetInfo(from.GetCrewSetInfo());
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            if( !Internal.Serialize(binaryWriter, requestInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, moneyInfo_) )
                return false;
            // Crew set info is written last. Inserting a field anywhere else would shift the
            // layout that Deserialize expects.
            if( !Internal.Serialize(binaryWriter, crewSetInfo_) )
                return false;

            return true;
        }

        /// <summary>
        /// Nested objects are read in place; stops with false at the first field that fails.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader binaryReader = new BinaryReader(stream);

            if( !Internal.Deserialize(binaryReader, requestInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, moneyInfo_) )
                return false;
            // When this read fails, request info and money info have already been overwritten.
            if( !Internal.Deserialize(binaryReader, crewSetInfo_) )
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

        public player_money_info GetMoneyInfo()
        {
            return moneyInfo_;
        }

        public void SetMoneyInfo(player_money_info value)
        {
            moneyInfo_ = value;
        }

        public player_crew_set_info GetCrewSetInfo()
        {
            // Returns the live instance, so edits through it change this message.
            return crewSetInfo_;
        }

        public void SetCrewSetInfo(player_crew_set_info value)
        {
            crewSetInfo_ = value;
        }
    }
}
