/*
 * Represents a request made of a request record followed by a money record, with no result field,
 * that is written to and read from a binary stream. Serialize, Deserialize and Size all handle the
 * two fields in that order, and Clear and MergeFrom cover the same pair. Copies made through
 * MergeFrom share both nested objects by reference.
 */
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix
{
    namespace protocol
    {
        public class gc_ls_player_achieve_confirm_req : IObjectBase
        {
            /// <summary>
            /// Always written and read first, ahead of moneyInfo_.
            /// </summary>
            private player_request_info requestInfo_ = new player_request_info();

            private player_money_info moneyInfo_ = new player_money_info();

            public gc_ls_player_achieve_confirm_req()
            {
            }

            public gc_ls_player_achieve_confirm_req(gc_ls_player_achieve_confirm_req from)
            {
                // The new message keeps the same requestInfo_ and moneyInfo_ instances as from.
                MergeFrom(from);
            }

            //消息ID = 225520225
            static TypeInfo gc_ls_player_achieve_confirm_reqTypeInfo_ = new TypeInfo(225520225, 1, "tellalix.protocol.gc_ls_player_achieve_confirm_req");
            /// <summary>
            /// RuntimeTypeInfo returns this same object, so a message seen as IObjectBase reports
            /// the same id as the class.
            /// </summary>
            static new public TypeInfo StaticTypeInfo()
            {
                return gc_ls_player_achieve_confirm_reqTypeInfo_;
            }
            public TypeInfo RuntimeTypeInfo()
            {
                return StaticTypeInfo();
            }
            public IObjectBase NewInstance() { return new gc_ls_player_achieve_confirm_req(); }
            public IObjectBase Clone() { return new gc_ls_player_achieve_confirm_req(this); }

            /// <summary>
            /// Empties the two nested objects in place, so a message sharing them after a copy sees
            /// them emptied too.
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
                // A message of another type throws InvalidCastException here.
                CopyFrom((gc_ls_player_achieve_confirm_req)from);
            }

            public void CopyFrom(gc_ls_player_achieve_confirm_req from)
            {
                // Copying onto itself would otherwise clear both fields before they could be read.
                if (from == this)

                    return;
                Clear();
                MergeFrom(from);
            }

            new public void MergeFrom(IObjectBase from)
            {
                MergeFrom((gc_ls_player_achieve_confirm_req)from);
            }

            public void MergeFrom(gc_ls_player_achieve_confirm_req from)
            {
                if (from == this)

                    return;
                SetRequestInfo(from.GetRequestInfo());
                SetMoneyInfo(from.GetMoneyInfo());
            }

            public bool Serialize(Stream stream)
            {
                BinaryWriter writer = new BinaryWriter(stream);
                // Stops at the first failing field; anything already written stays in the stream.
                if (!Internal.Serialize(writer, requestInfo_)) return false;
                if (!Internal.Serialize(writer, moneyInfo_)) return false;
                return true;
            }

            public bool Deserialize(Stream stream)
            {
                BinaryReader reader = new BinaryReader(stream);
                // Reads into the existing nested instances, so when moneyInfo_ fails, requestInfo_
                // already holds the new data.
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
                // Stores the given reference as is; a null stored here makes later calls to Clear
                // throw NullReferenceException.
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
