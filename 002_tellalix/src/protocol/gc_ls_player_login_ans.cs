/*
 * Represents a reply made of a short result, an answer record and a table of strings keyed by
 * short, which it writes to and reads from a binary stream. The table goes on the stream as a
 * 4-byte count followed by a key and a string for each entry, and Size counts the same layout, so
 * a change to one has to be matched in the other. Merging and deserializing add or overwrite table
 * entries without removing any, so only CopyFrom, through Clear, replaces the table. The nested
 * answer record is shared by reference between copies, while table entries are copied one by one.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;

namespace tellalix
{
    namespace protocol
    {
        public class gc_ls_player_login_ans : IObjectBase
        {
            private short result_ = 0;

            private player_answer_info answerInfo_ = new player_answer_info();

            /// <summary>
            /// The dictionary instance is never replaced; it is only cleared and filled, so a
            /// reference from GetTextTable() stays valid.
            /// </summary>
            private Dictionary<short, string> textTable_ = new Dictionary<short, string>();

            public gc_ls_player_login_ans()
            {
            }

            public gc_ls_player_login_ans(gc_ls_player_login_ans from)
            {
                // The copy gets its own dictionary filled with from's entries but shares
                // answerInfo_ with from.
                MergeFrom(from);
            }

            //消息ID = 192607267
            static TypeInfo gc_ls_player_login_ansTypeInfo_ = new TypeInfo(192607267, 1, "tellalix.protocol.gc_ls_player_login_ans");
            static new public TypeInfo StaticTypeInfo()
            {
                return gc_ls_player_login_ansTypeInfo_;
            }
            public TypeInfo RuntimeTypeInfo()
            {
                return StaticTypeInfo();
            }
            public IObjectBase NewInstance() { return new gc_ls_player_login_ans(); }
            public IObjectBase Clone() { return new gc_ls_player_login_ans(this); }

            public void Clear()
            {
                this.result_ = 0;
                this.answerInfo_.Clear();
                this.textTable_.Clear();
            }

            public bool Initialized()
            {
                return true;
            }

            /// <summary>
            /// For a table with keys 1 and 2, this adds 4 for the count, 2 * 2 = 4 for the two
            /// short keys, then the string size of each value.
            /// </summary>
            public int Size()
            {
                int ret = 0;
                ret += Internal.Size(result_);
                ret += Internal.Size(answerInfo_);
                // Covers the UInt32 count that Serialize writes before the entries.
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
                CopyFrom((gc_ls_player_login_ans)from);
            }

            public void CopyFrom(gc_ls_player_login_ans from)
            {
                if (from == this)

                    return;
                Clear();
                MergeFrom(from);
            }

            new public void MergeFrom(IObjectBase from)
            {
                MergeFrom((gc_ls_player_login_ans)from);
            }

            /// <summary>
            /// Table entries from from are added, and existing keys are overwritten, but keys found
            /// only in this message are kept.
            /// </summary>
            public void MergeFrom(gc_ls_player_login_ans from)
            {
                // Returning early also keeps the loop from writing into the same dictionary it is
                // enumerating.
                if (from == this)

                    return;
                SetResult(from.GetResult());
                SetAnswerInfo(from.GetAnswerInfo());
                foreach (var kv in from.GetTextTable())
                {
                    SetTextTable(kv.Key, kv.Value);
                }
            }

            public bool Serialize(Stream stream)
            {
                BinaryWriter writer = new BinaryWriter(stream);
                if (!Internal.Serialize(writer, result_)) return false;
                if (!Internal.Serialize(writer, answerInfo_)) return false;
                {
                    // The count is written first, so Deserialize knows how many key and value
                    // pairs to read; entries then follow in the dictionary's enumeration order.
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
                // The table is not cleared first, so entries already present survive; a key
                // repeated in the stream keeps its last value, and a count of 0 leaves the table
                // unchanged.
                if (!Internal.Deserialize(reader, out result_)) return false;
                if (!Internal.Deserialize(reader, answerInfo_)) return false;
                {
                    UInt32 size = 0;
                    if (!Internal.Deserialize(reader, out size)) return false;
                    for (UInt32 i = 0; i < size; i++)
                    {
                        short key;
                        if(!Internal.Deserialize(reader, out key)) return false;
                        string value;
                        // On a failure partway through, the entries read so far stay in the table.
                        if(!Internal.DeserializeUnicodeString(reader, out value)) return false;
                        SetTextTable(key, value);
                    }
                }

                return true;
            }

            //Get & Set
            public short GetResult()
            {
                return result_;
            }

            public void SetResult(short value)
            {
                result_ = value;
            }

            public player_answer_info GetAnswerInfo()
            {
                return answerInfo_;
            }

            public void SetAnswerInfo(player_answer_info value)
            {
                answerInfo_ = value;
            }

            /// <summary>
            /// Returns the live dictionary, so changes made through it change the message directly.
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
            /// TryGetValue sets value to null on a miss, so this returns null rather than
            /// string.Empty when the key is absent.
            /// </summary>
            public string GetTextTable(short key)
            {
                string value = string.Empty;
                textTable_.TryGetValue(key, out value);
                return value;
            }

            /// <summary>
            /// Adds the key or replaces its value; it never throws on a duplicate.
            /// </summary>
            public void SetTextTable(short key, string value)
            {
                textTable_[key] = value;
            }

        }
    }
}
