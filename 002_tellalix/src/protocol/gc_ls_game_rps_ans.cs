/*
 * Carries a short result code, a game_answer_info and an int-to-int table, and writes and reads
 * them in one fixed order: result, answerInfo, then a uint entry count followed by key, value
 * pairs. Size follows that layout by adding 4 bytes for the count and 8 per entry to the sizes
 * SpringCat.NET.Wave.Internal reports for the first two fields. MergeFrom and the copy constructor
 * take over the source's game_answer_info reference but copy table entries one by one into this
 * object's own dictionary. Deserialize adds into the current table, so call Clear first when a
 * fresh decode is wanted.
 */
using System.IO;
using System.Collections.Generic;

namespace tellalix.protocol {
    // <summary>
    // 가위바위보 대결 응답
    // </summary>
    public class gc_ls_game_rps_ans : SpringCat.NET.Wave.IObjectBase
    {
        private short result_;
        private game_answer_info answerInfo_ = new game_answer_info();
        /// <summary>
        /// Keys are unique; a repeated key coming from MergeFrom or Deserialize replaces the
        /// earlier value.
        /// </summary>
        private Dictionary<int,int> rpsTable_= new Dictionary<int,int>();

        // <summary>
        // constructor
        // </summary>
        public gc_ls_game_rps_ans()
        {
        }

        // <summary>
        // copy constructor
        // </summary>
        public gc_ls_game_rps_ans(gc_ls_game_rps_ans from)
        {
            // The new object keeps its own dictionary and fills it with the source's entries,
            // while answerInfo_ becomes the source's instance.
            MergeFrom(from);
        }

        // <summary>
        // dynamic type information
        // </summary>
        private static SpringCat.NET.Wave.TypeInfo gc_ls_game_rps_ansTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(75416675, 1, "tellalix.protocol.gc_ls_game_rps_ans");
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return gc_ls_game_rps_ansTypeInfo_; }

        // <summary>
        // dynamic creating
        // </summary>
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
        public SpringCat.NET.Wave.IObjectBase NewInstance() { return new gc_ls_game_rps_ans(); }
        public SpringCat.NET.Wave.IObjectBase Clone() { return new gc_ls_game_rps_ans(this); }

        // <summary>
        // clearing
        // </summary>
        public void Clear()
        {
            // The table is emptied in place, so a dictionary reference obtained earlier from
            // GetRpsTable is emptied as well.
            result_ = 0;
            answerInfo_.Clear();
            rpsTable_.Clear();
        }
        public bool Initialized()
        { 
            return true;
        }

        // <summary>
        // calculating serialized size
        // </summary>
        public int Size()
        {
            int size = 0;
            size += SpringCat.NET.Wave.Internal.Size(result_);	// result
            size += SpringCat.NET.Wave.Internal.Size(answerInfo_);	// answerInfo
			//size_t
			size += 4;	// rpsTable_
            // Together with the 4-byte count just added, each key and each value counts 4 bytes: 3
            // entries give 4 + 12 + 12 = 28 bytes on top of the result and answerInfo sizes.
            size += 4*rpsTable_.Count + 4*rpsTable_.Count;	// rpsTable_
            return size;
        }

        // <summary>
        // copy from 'from'
        // </summary>
        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            CopyFrom((gc_ls_game_rps_ans)from);
        }
        public void CopyFrom(gc_ls_game_rps_ans from)
        {
            if (from == this) return;
            Clear();
            MergeFrom(from);
        }

        // <summary>
        // merge from 'from'
        // </summary>
        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((gc_ls_game_rps_ans)from);
        }
        public void MergeFrom(gc_ls_game_rps_ans from)
        {
            if (from == this) return;
            SetResult(from.GetResult() );
            SetAnswerInfo(from.GetAnswerInfo() );
            // Entries are added to this table, not swapped for it: keys found only here stay, and
            // keys in both take the source's value.
            foreach(KeyValuePair<int,int> i in from.GetRpsTable() )
			{
                SetRpsTable(i.Key, i.Value);
			}
        }

        // <summary>
        // serializer / desirializer
        // </summary>
        public bool Serialize(System.IO.Stream stream)
        {
            System.IO.BinaryWriter  __i = new System.IO.BinaryWriter(stream);
            if (!SpringCat.NET.Wave.Internal.Serialize(__i, result_))	//result
			{
				return false;
			}
            if (!SpringCat.NET.Wave.Internal.Serialize(__i, answerInfo_))	//answerInfo
			{
				return false;
			}
			// The count goes first so Deserialize knows how many key, value pairs to read; the
			// pairs follow in the dictionary's enumeration order.
			uint __rpsTable__size = (uint)rpsTable_.Count;
			if (!SpringCat.NET.Wave.Internal.Serialize(__i, __rpsTable__size))	//rpsTable_
			{
				return false;
			}
			foreach (KeyValuePair<int,int> i in rpsTable_)
			{
				// Key first, then value, matching the read order in Deserialize; a failed write
				// returns false with earlier bytes already in the stream.
				if (!SpringCat.NET.Wave.Internal.Serialize(__i, i.Key))
				{
					return false;
				}
				if (!SpringCat.NET.Wave.Internal.Serialize(__i, i.Value))
				{
					return false;
				}
			}
            return true;
        }
        public bool Deserialize(System.IO.Stream stream)
        {
            System.IO.BinaryReader  __i = new System.IO.BinaryReader(stream);
            // Fields are decoded straight into this object, so a failure partway leaves result_
            // and answerInfo_ already changed.
            if (!SpringCat.NET.Wave.Internal.Deserialize(__i, out result_))	//result
			{
				return false;
			}
            if (!SpringCat.NET.Wave.Internal.Deserialize(__i, answerInfo_))	//answerInfo
			{
				return false;
			}
			uint __rpsTable__size =0;
			if (!SpringCat.NET.Wave.Internal.Deserialize(__i, out __rpsTable__size))	//rpsTable_
			{
				return false;
			}
			// Loops exactly as many times as the decoded count; a count of zero reads no entries.
			for (uint __rpsTable__i =0; __rpsTable__i < __rpsTable__size; __rpsTable__i++)
			{
                int __rpsTable__value;
				{
				int __rpsTable__key;
					{
						if (!SpringCat.NET.Wave.Internal.Deserialize(__i, out __rpsTable__key))
						{
							return false;
						}
					}
					if (!SpringCat.NET.Wave.Internal.Deserialize(__i, out __rpsTable__value))
					{
						return false;
					}
				// Goes through the indexer, so entries already in the table stay and a key met
				// twice keeps the last value read.
				SetRpsTable(__rpsTable__key, __rpsTable__value);
				}
			}
			return true;
        }

        // <summary>
        // strore all data to 'out'
        // </summary>
        public short GetResult(){ return result_;}
        public void SetResult( short value){ result_ = value;}

        public game_answer_info GetAnswerInfo(){ return answerInfo_;}
        public void SetAnswerInfo( game_answer_info value){ answerInfo_ = value;}

        /// <summary>
        /// Returns the live dictionary, not a copy; changes made through it change this message.
        /// </summary>
        public Dictionary<int,int> GetRpsTable(){ return rpsTable_;}
        public bool GetRpsTable( int key, out int value){ return rpsTable_.TryGetValue(key, out value);}
        /// <summary>
        /// Returns 0 when the key is absent, because TryGetValue leaves the out value at its
        /// default; use the bool overload to tell a missing key from a stored 0.
        /// </summary>
        public int GetRpsTable( int key) { int temp_value; rpsTable_.TryGetValue(key, out temp_value); return temp_value;}
        public void SetRpsTable( int key, int value){ rpsTable_[key] = value; }
    }
}
