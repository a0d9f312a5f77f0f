/*
 * Represents a request made of a request record and a table of strings keyed by short, and moves
 * it through a binary stream. The table is written as a UInt32 count followed by a short key and a
 * string for each entry, Deserialize reads that same layout back, and Size adds up its parts, so
 * the three have to change together. MergeFrom and Deserialize only add or overwrite entries,
 * while CopyFrom clears the table before merging; the request record is shared by reference
 * between copies.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;

namespace tellalix
{
    namespace protocol
    {
        public class gc_ls_player_login_req : IObjectBase
        {
            private player_request_info requestInfo_ = new player_request_info();

            /// <summary>
            /// Only ever cleared and refilled, never reassigned, so a reference taken from
            /// GetTextTable() stays tied to this message.
            /// </summary>
            private Dictionary<short, string> textTable_ = new Dictionary<short, string>();

            public gc_ls_player_login_req()
            {
            }

            public gc_ls_player_login_req(gc_ls_player_login_req from)
            {
                // Entries are copied into this message's own dictionary, but requestInfo_ is the
                // same instance as in from.
                MergeFrom(from);
            }

            //消息ID = 192597169
            static TypeInfo gc_ls_player_login_reqTypeInfo_ = new TypeInfo(192597169, 1, "tellalix.protocol.gc_ls_player_login_req");
            static new public TypeInfo StaticTypeInfo()
            {
                return gc_ls_player_login_reqTypeInfo_;
            }
            public TypeInfo RuntimeTypeInfo()
            {
                return StaticTypeInfo();
            }
            public IObjectBase NewInstance() { return new gc_ls_player_login_req(); }
            public IObjectBase Clone() { return new gc_ls_player_login_req(this); }

            public void Clear()
            {
                this.requestInfo_.Clear();
                this.textTable_.Clear();
            }

            public bool Initialized()
            {
                return true;
            }

            /// <summary>
            /// For one entry with key 5, this adds 4 for the count and 2 for the key, then the size
            /// of its string.
            /// </summary>
            public int Size()
            {
                int ret = 0;
                ret += Internal.Size(requestInfo_);
                // Accounts for the UInt32 entry count that comes before the table entries.
                ret += 4;
                ret += 2 * textTable_.Count;
                foreach (var kv in textTable_)
                {
                    ret += Internal.SizeUnicodeString(kv.Value);
                }

                return ret;
            }

            new public void CopyFrom(IObjectBase from)
            {
                CopyFrom((gc_ls_player_login_req)from);
            }

            public void CopyFrom(gc_ls_player_login_req from)
            {
                if (from == this)

                    return;
                // Clearing first is what removes keys that from lacks; MergeFrom alone would keep
                // them.
                Clear();
                MergeFrom(from);
            }

            new public void MergeFrom(IObjectBase from)
            {
                MergeFrom((gc_ls_player_login_req)from);
            }

            public void MergeFrom(gc_ls_player_login_req from)
            {
                if (from == this)

                    return;
                SetRequestInfo(from.GetRequestInfo());
                // Adds or overwrites each key from from; keys present only here remain.
                foreach (var kv in from.GetTextTable())
                {
                    SetTextTable(kv.Key, kv.Value);
                }
            }

            public bool Serialize(Stream stream)
            {
                BinaryWriter writer = new BinaryWriter(stream);
                if (!Internal.Serialize(writer, requestInfo_)) return false;
                {
                    // The count has to come before the entries so Deserialize can loop exactly
                    // that many times.
                    UInt32 size = (UInt32)textTable_.Count;
                    if (!Internal.Serialize(writer, size)) return false;
                    foreach (var kv in textTable_)
                    {
                        if (!Internal.Serialize(writer, kv.Key)) return false;
                        if (!Internal.SerializeUnicodeString(writer, kv.Value)) return false;
                    }
                }

                return true;
            }

            public bool Deserialize(Stream stream)
            {
                BinaryReader reader = new BinaryReader(stream);
                // The table is not emptied before reading: earlier entries stay, duplicate keys
                // keep the last value read, and a count of 0 adds nothing.
                if (!Internal.Deserialize(reader, requestInfo_)) return false;
                {
                    UInt32 size = 0;
                    if (!Internal.Deserialize(reader, out size)) return false;
                    for (UInt32 i = 0; i < size; i++)
                    {
                        short key;
                        if(!Internal.Deserialize(reader, out key)) return false;
                        string value;
                        // If a string fails to read, false is returned and the entries already
                        // added stay in the table.
                        if(!Internal.DeserializeUnicodeString(reader, out value)) return false;
                        SetTextTable(key, value);
                    }
                }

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

            /// <summary>
            /// Hands out the live dictionary, not a copy, so any change to it changes the message.
            /// </summary>
            public Dictionary<short, string> GetTextTable()
            {
                return textTable_;
            }

            public bool GetTextTable(short key, out string value)
            {
                return textTable_.TryGetValue(key, out value);
            }

            /// <summary>
            /// On a missing key, TryGetValue overwrites the string.Empty default with null, so
            /// callers get null.
            /// </summary>
            public string GetTextTable(short key)
            {
                string value = string.Empty;
                textTable_.TryGetValue(key, out value);
                return value;
            }

            /// <summary>
            /// Inserts a new key or replaces an existing value through the indexer, so duplicates
            /// never throw.
            /// </summary>
            public void SetTextTable(short key, string value)
            {
                textTable_[key] = value;
            }

        }
    }
}
