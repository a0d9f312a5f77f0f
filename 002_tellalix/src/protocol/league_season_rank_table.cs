/*
 * Defines a request and its answer for the rewards due once a league season ends, both
 * implementing the SpringCat.NET.Wave.IObjectBase contract. The request holds one
 * game_request_info; the answer holds a short result, a game_answer_info and a
 * game_league_season_rank_reward_table_info, and Serialize, Deserialize and Size all walk those
 * fields in that same order. Every copy path, whether copy constructor, Clone or CopyFrom, ends in
 * MergeFrom, which passes nested objects by reference, so a copy and its source point at the same
 * nested instances. Decoding writes into those instances in place rather than allocating new ones.
 */
using System.IO;

namespace tellalix.protocol {
    // <summary>
    // 리그 시간이 끝난 후 나에게 지급될 보상을 요청한다.
    // </summary>
    public class gc_ls_game_league_season_rank_table_req : SpringCat.NET.Wave.IObjectBase
    {
        /// <summary>
        /// Each request starts with its own empty game_request_info, so Clear, Size and Serialize
        /// have a non-null field to work on.
        /// </summary>
        private game_request_info requestInfo_ = new game_request_info();

        // <summary>
        // constructor
        // </summary>
        public gc_ls_game_league_season_rank_table_req()
        {
        }

        // <summary>
        // copy constructor
        // </summary>
        public gc_ls_game_league_season_rank_table_req(gc_ls_game_league_season_rank_table_req from)
        {
            // The new request takes the source's game_request_info reference; a null source throws
            // NullReferenceException in MergeFrom.
            MergeFrom(from);
        }

        // <summary>
        // dynamic type information
        // </summary>
        private static SpringCat.NET.Wave.TypeInfo gc_ls_game_league_season_rank_table_reqTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(40023713, 1, "tellalix.protocol.gc_ls_game_league_season_rank_table_req");
        /// <summary>
        /// The same TypeInfo instance is returned for every object of this class.
        /// </summary>
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return gc_ls_game_league_season_rank_table_reqTypeInfo_; }

        // <summary>
        // dynamic creating
        // </summary>
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
        public SpringCat.NET.Wave.IObjectBase NewInstance() { return new gc_ls_game_league_season_rank_table_req(); }
        /// <summary>
        /// Because the copy constructor is used, the clone and this request share one
        /// game_request_info.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase Clone() { return new gc_ls_game_league_season_rank_table_req(this); }

        // <summary>
        // clearing
        // </summary>
        public void Clear()
        {
            // Empties the held game_request_info in place, which also affects any message sharing
            // that object.
            requestInfo_.Clear();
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
            size += SpringCat.NET.Wave.Internal.Size(requestInfo_);	// requestInfo
            return size;
        }

        // <summary>
        // copy from 'from'
        // </summary>
        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            // A message of another type makes this cast throw InvalidCastException.
            CopyFrom((gc_ls_game_league_season_rank_table_req)from);
        }
        public void CopyFrom(gc_ls_game_league_season_rank_table_req from)
        {
            if (from == this) return;
            // Clearing first empties the object held now; MergeFrom then replaces it with the
            // source's reference.
            Clear();
            MergeFrom(from);
        }

        // <summary>
        // merge from 'from'
        // </summary>
        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((gc_ls_game_league_season_rank_table_req)from);
        }
        public void MergeFrom(gc_ls_game_league_season_rank_table_req from)
        {
            if (from == this) return;
            SetRequestInfo(from.GetRequestInfo() );
        }

        // <summary>
        // serializer / desirializer
        // </summary>
        public bool Serialize(System.IO.Stream stream)
        {
            System.IO.BinaryWriter  __i = new System.IO.BinaryWriter(stream);
            // Returns false on the first failed write; otherwise the stream holds only the encoded
            // requestInfo.
            if (!SpringCat.NET.Wave.Internal.Serialize(__i, requestInfo_))	//requestInfo
			{
				return false;
			}
            return true;
        }
        public bool Deserialize(System.IO.Stream stream)
        {
            System.IO.BinaryReader  __i = new System.IO.BinaryReader(stream);
            // Decodes into the existing requestInfo_ object, so other holders of that reference
            // see the change.
            if (!SpringCat.NET.Wave.Internal.Deserialize(__i, requestInfo_))	//requestInfo
			{
				return false;
			}
			return true;
        }

        // <summary>
        // strore all data to 'out'
        // </summary>
        public game_request_info GetRequestInfo(){ return requestInfo_;}
        /// <summary>
        /// Takes the reference as is, without copying.
        /// </summary>
        public void SetRequestInfo( game_request_info value){ requestInfo_ = value;}
    }

    // <summary>
    // 리그 시간이 끝난 후 지급될 보상을 응답한다.
    // </summary>
    public class gc_ls_game_league_season_rank_table_ans : SpringCat.NET.Wave.IObjectBase
    {
        private short result_;
        private game_answer_info answerInfo_ = new game_answer_info();
        /// <summary>
        /// Created with each answer so a new one can be cleared, sized and written without null
        /// checks.
        /// </summary>
        private game_league_season_rank_reward_table_info seasonRankRewardTable_ = new game_league_season_rank_reward_table_info();

        // <summary>
        // constructor
        // </summary>
        public gc_ls_game_league_season_rank_table_ans()
        {
        }

        // <summary>
        // copy constructor
        // </summary>
        public gc_ls_game_league_season_rank_table_ans(gc_ls_game_league_season_rank_table_ans from)
        {
            // Ends with the source's result and the same answerInfo_ and seasonRankRewardTable_
            // instances as the source.
            MergeFrom(from);
        }

        // <summary>
        // dynamic type information
        // </summary>
        private static SpringCat.NET.Wave.TypeInfo gc_ls_game_league_season_rank_table_ansTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(40012339, 1, "tellalix.protocol.gc_ls_game_league_season_rank_table_ans");
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return gc_ls_game_league_season_rank_table_ansTypeInfo_; }

        // <summary>
        // dynamic creating
        // </summary>
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
        public SpringCat.NET.Wave.IObjectBase NewInstance() { return new gc_ls_game_league_season_rank_table_ans(); }
        /// <summary>
        /// Built through the copy constructor, so the clone shares both nested objects with this
        /// answer.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase Clone() { return new gc_ls_game_league_season_rank_table_ans(this); }

        // <summary>
        // clearing
        // </summary>
        public void Clear()
        {
            // result_ goes back to 0 and the nested objects are emptied in place, not replaced.
            result_ = 0;
            answerInfo_.Clear();
            seasonRankRewardTable_.Clear();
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
            // Sum of the three field sizes in the same order Serialize writes them; no extra
            // header is counted.
            size += SpringCat.NET.Wave.Internal.Size(seasonRankRewardTable_);	// seasonRankRewardTable
            return size;
        }

        // <summary>
        // copy from 'from'
        // </summary>
        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            // The cast throws InvalidCastException when from is another message type.
            CopyFrom((gc_ls_game_league_season_rank_table_ans)from);
        }
        public void CopyFrom(gc_ls_game_league_season_rank_table_ans from)
        {
            if (from == this) return;
            // Clearing first empties the nested objects this answer holds now, before MergeFrom
            // points the fields at the source's objects.
            Clear();
            MergeFrom(from);
        }

        // <summary>
        // merge from 'from'
        // </summary>
        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((gc_ls_game_league_season_rank_table_ans)from);
        }
        public void MergeFrom(gc_ls_game_league_season_rank_table_ans from)
        {
            if (from == this) return;
            // The result is copied by value, the nested objects by reference.
            SetResult(from.GetResult() );
            SetAnswerInfo(from.GetAnswerInfo() );
            SetSeasonRankRewardTable(from.GetSeasonRankRewardTable() );
        }

        // <summary>
        // serializer / desirializer
        // </summary>
        public bool Serialize(System.IO.Stream stream)
        {
            System.IO.BinaryWriter  __i = new System.IO.BinaryWriter(stream);
            // Writes result, answerInfo and seasonRankRewardTable in the order Deserialize reads
            // them; a failed write returns false with earlier fields already written.
            if (!SpringCat.NET.Wave.Internal.Serialize(__i, result_))	//result
			{
				return false;
			}
            if (!SpringCat.NET.Wave.Internal.Serialize(__i, answerInfo_))	//answerInfo
			{
				return false;
			}
            if (!SpringCat.NET.Wave.Internal.Serialize(__i, seasonRankRewardTable_))	//seasonRankRewardTable
			{
				return false;
			}
            return true;
        }
        public bool Deserialize(System.IO.Stream stream)
        {
            System.IO.BinaryReader  __i = new System.IO.BinaryReader(stream);
            // Written directly into result_ through out, so a later failure leaves the result
            // already changed.
            if (!SpringCat.NET.Wave.Internal.Deserialize(__i, out result_))	//result
			{
				return false;
			}
            if (!SpringCat.NET.Wave.Internal.Deserialize(__i, answerInfo_))	//answerInfo
			{
				return false;
			}
            // Decoded into the existing seasonRankRewardTable_ instance, which a copied message
            // may share.
            if (!SpringCat.NET.Wave.Internal.Deserialize(__i, seasonRankRewardTable_))	//seasonRankRewardTable
			{
				return false;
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
        /// Returns the held object itself, not a copy; changes to it show in every message sharing
        /// it.
        /// </summary>
        public game_league_season_rank_reward_table_info GetSeasonRankRewardTable(){ return seasonRankRewardTable_;}
        /// <summary>
        /// Stores the reference as given without copying.
        /// </summary>
        public void SetSeasonRankRewardTable( game_league_season_rank_reward_table_info value){ seasonRankRewardTable_ = value;}
    }
}
