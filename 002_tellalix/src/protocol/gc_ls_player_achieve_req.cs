/*
 * Represents a request holding a request record and a money record, which Serialize and
 * Deserialize move through a binary stream in that order, with Size adding up the same two fields.
 * Clear, MergeFrom and the stream methods list the same two fields, so a new field has to be added
 * to each of them. Clone and CopyFrom go through MergeFrom, which shares the nested objects by
 * reference.
 */
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix
{
    namespace protocol
    {
        public class gc_ls_player_achieve_req : IObjectBase
        {
            /// <summary>
            /// First on the stream; moneyInfo_ follows it.
            /// </summary>
            private player_request_info requestInfo_ = new player_request_info();

            private player_money_info moneyInfo_ = new player_money_info();

            public gc_ls_player_achieve_req()
            {
            }

            public gc_ls_player_achieve_req(gc_ls_player_achieve_req from)
            {
                // Because the setters only assign references, the copy and from share both nested
                // objects.
                MergeFrom(from);
            }

            //消息ID = 106811553
            static TypeInfo gc_ls_player_achieve_reqTypeInfo_ = new TypeInfo(106811553, 1, "tellalix.protocol.gc_ls_player_achieve_req");
            static new public TypeInfo StaticTypeInfo()
            {
                return gc_ls_player_achieve_reqTypeInfo_;
            }
            /// <summary>
            /// Returns the same static TypeInfo as StaticTypeInfo, so instance and class report the
            /// same id and name.
            /// </summary>
            public TypeInfo RuntimeTypeInfo()
            {
                return StaticTypeInfo();
            }
            public IObjectBase NewInstance() { return new gc_ls_player_achieve_req(); }
            public IObjectBase Clone() { return new gc_ls_player_achieve_req(this); }

            /// <summary>
            /// Clears the nested objects in place instead of swapping in new ones, which also
            /// empties any message that shares them.
            /// </summary>
            public void Clear()
            {
                this.requestInfo_.Clear();
                this.moneyInfo_.Clear();
            }

            public bool Initialized()
            {
                return true;
            }

            public int Size()
            {
                int ret = 0;
                ret += Internal.Size(requestInfo_);
                ret += Internal.Size(moneyInfo_);

                return ret;
            }

            new public void CopyFrom(IObjectBase from)
            {
                // The cast is unchecked; a different message type throws InvalidCastException.
                CopyFrom((gc_ls_player_achieve_req)from);
            }

            public void CopyFrom(gc_ls_player_achieve_req from)
            {
                // Without this check, Clear would wipe the fields before MergeFrom copied them
                // onto itself.
                if (from == this)

                    return;
                Clear();
                MergeFrom(from);
            }

            new public void MergeFrom(IObjectBase from)
            {
                MergeFrom((gc_ls_player_achieve_req)from);
            }

            public void MergeFrom(gc_ls_player_achieve_req from)
            {
                if (from == this)

                    return;
                SetRequestInfo(from.GetRequestInfo());
                SetMoneyInfo(from.GetMoneyInfo());
            }

            public bool Serialize(Stream stream)
            {
                BinaryWriter writer = new BinaryWriter(stream);
                // Returns false at the first field that fails, leaving earlier bytes in the
                // stream.
                if (!Internal.Serialize(writer, requestInfo_)) return false;
                if (!Internal.Serialize(writer, moneyInfo_)) return false;
                return true;
            }

            public bool Deserialize(Stream stream)
            {
                BinaryReader reader = new BinaryReader(stream);
                // Reads in the same order Serialize writes; a failure on moneyInfo_ leaves
                // requestInfo_ already changed.
                if (!Internal.Deserialize(reader, requestInfo_)) return false;
                if (!Internal.Deserialize(reader, moneyInfo_)) return false;
                return true;
            }

            //Get & Set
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

        }
    }
}
