/*
 * Defines a request and an answer message for a table of league rewards, each following the
 * SpringCat.NET.Wave.IObjectBase contract for copying, clearing, sizing and binary read/write. The
 * request carries a single game_request_info; the answer carries a short result, a
 * game_answer_info and a game_league_class_reward, written and read in that order. In both classes
 * the copy constructor, Clone and CopyFrom all end in MergeFrom, which assigns the source's nested
 * object references, so copies share those objects with their source. Deserialize fills the
 * existing nested objects in place rather than creating new ones.
 */
using System.IO;

namespace tellalix.protocol {
    // <summary>
    // 리그 보상 리스트를 요청한다.
    // </summary>
    public class gc_ls_game_league_reward_table_req : SpringCat.NET.Wave.IObjectBase
    {
        /// <summary>
        /// Created per instance so a new request never hands Clear, Size or Serialize a null field.
        /// </summary>
        private game_request_info requestInfo_ = new game_request_info();

        // <summary>
        // constructor
        // </summary>
        public gc_ls_game_league_reward_table_req()
        {
        }

        // <summary>
        // copy constructor
        // </summary>
        public gc_ls_game_league_reward_table_req(gc_ls_game_league_reward_table_req from)
        {
            // Leaves the new request pointing at the same game_request_info as from; a null from
            // throws NullReferenceException inside MergeFrom.
            MergeFrom(from);
        }

        // <summary>
        // dynamic type information
        // </summary>
        private static SpringCat.NET.Wave.TypeInfo gc_ls_game_league_reward_table_reqTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(7093281, 1, "tellalix.protocol.gc_ls_game_league_reward_table_req");
        /// <summary>
        /// Returns the one TypeInfo built at class initialization, shared by every instance.
        /// </summary>
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return gc_ls_game_league_reward_table_reqTypeInfo_; }

        // <summary>
        // dynamic creating
        // </summary>
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
        public SpringCat.NET.Wave.IObjectBase NewInstance() { return new gc_ls_game_league_reward_table_req(); }
        /// <summary>
        /// The clone is built by the copy constructor, so it shares its game_request_info with this
        /// request.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase Clone() { return new gc_ls_game_league_reward_table_req(this); }

        // <summary>
        // clearing
        // </summary>
        public void Clear()
        {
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
            // Any other message type makes the cast throw InvalidCastException before this request
            // is touched.
            CopyFrom((gc_ls_game_league_reward_table_req)from);
        }
        public void CopyFrom(gc_ls_game_league_reward_table_req from)
        {
            if (from == this) return;
            // Clear runs on the object this request holds now, before MergeFrom replaces the
            // reference with the source's.
            Clear();
            MergeFrom(from);
        }

        // <summary>
        // merge from 'from'
        // </summary>
        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((gc_ls_game_league_reward_table_req)from);
        }
        public void MergeFrom(gc_ls_game_league_reward_table_req from)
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
            // A failed write returns false at once; nothing after it is written.
            if (!SpringCat.NET.Wave.Internal.Serialize(__i, requestInfo_))	//requestInfo
			{
				return false;
			}
            return true;
        }
        public bool Deserialize(System.IO.Stream stream)
        {
            System.IO.BinaryReader  __i = new System.IO.BinaryReader(stream);
            // Fills the existing requestInfo_ in place, so every holder of that reference sees the
            // decoded values.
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
        /// Keeps the given reference without copying it; a null value makes a later Clear throw
        /// NullReferenceException.
        /// </summary>
        public void SetRequestInfo( game_request_info value){ requestInfo_ = value;}
    }

    // <summary>
    // 리그 보상 리스트를 응답한다.
    // </summary>
    public class gc_ls_game_league_reward_table_ans : SpringCat.NET.Wave.IObjectBase
    {
        private short result_;
        private game_answer_info answerInfo_ = new game_answer_info();
        /// <summary>
        /// Built up front so a freshly made answer can be cleared, sized and serialized without a
        /// null check.
        /// </summary>
        private game_league_class_reward leagueClassReward_ = new game_league_class_reward();

        // <summary>
        // constructor
        // </summary>
        public gc_ls_game_league_reward_table_ans()
        {
        }

        // <summary>
        // copy constructor
        // </summary>
        public gc_ls_game_league_reward_table_ans(gc_ls_game_league_reward_table_ans from)
        {
            // The new answer ends with the same result and the very same answerInfo_ and
            // leagueClassReward_ objects as from.
            MergeFrom(from);
        }

        // <summary>
        // dynamic type information
        // </summary>
        private static SpringCat.NET.Wave.TypeInfo gc_ls_game_league_reward_table_ansTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(7079091, 1, "tellalix.protocol.gc_ls_game_league_reward_table_ans");
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return gc_ls_game_league_reward_table_ansTypeInfo_; }

        // <summary>
        // dynamic creating
        // </summary>
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
        public SpringCat.NET.Wave.IObjectBase NewInstance() { return new gc_ls_game_league_reward_table_ans(); }
        /// <summary>
        /// Goes through the copy constructor, so the clone shares both nested objects with this
        /// answer.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase Clone() { return new gc_ls_game_league_reward_table_ans(this); }

        // <summary>
        // clearing
        // </summary>
        public void Clear()
        {
            // result_ returns to 0, and the two nested objects are emptied in place rather than
            // replaced.
            result_ = 0;
            answerInfo_.Clear();
            leagueClassReward_.Clear();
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
            // The total is just the sum of the three field sizes in write order; no count or
            // header is added.
            size += SpringCat.NET.Wave.Internal.Size(leagueClassReward_);	// leagueClassReward
            return size;
        }

        // <summary>
        // copy from 'from'
        // </summary>
        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            // Passing a message of another type makes this cast throw InvalidCastException.
            CopyFrom((gc_ls_game_league_reward_table_ans)from);
        }
        public void CopyFrom(gc_ls_game_league_reward_table_ans from)
        {
            if (from == this) return;
            // Clear comes first, so this answer's current nested objects are emptied before the
            // source's references replace them.
            Clear();
            MergeFrom(from);
        }

        // <summary>
        // merge from 'from'
        // </summary>
        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((gc_ls_game_league_reward_table_ans)from);
        }
        public void MergeFrom(gc_ls_game_league_reward_table_ans from)
        {
            if (from == this) return;
            // The result is copied by value, the two nested objects by reference.
            SetResult(from.GetResult() );
            SetAnswerInfo(from.GetAnswerInfo() );
            SetLeagueClassReward(from.GetLeagueClassReward() );
        }

        // <summary>
        // serializer / desirializer
        // </summary>
        public bool Serialize(System.IO.Stream stream)
        {
            System.IO.BinaryWriter  __i = new System.IO.BinaryWriter(stream);
            // The order result, answerInfo, leagueClassReward must match Deserialize, which reads
            // them back in that sequence; a failed write returns false with earlier fields already
            // in the stream.
            if (!SpringCat.NET.Wave.Internal.Serialize(__i, result_))	//result
			{
				return false;
			}
            if (!SpringCat.NET.Wave.Internal.Serialize(__i, answerInfo_))	//answerInfo
			{
				return false;
			}
            if (!SpringCat.NET.Wave.Internal.Serialize(__i, leagueClassReward_))	//leagueClassReward
			{
				return false;
			}
            return true;
        }
        public bool Deserialize(System.IO.Stream stream)
        {
            System.IO.BinaryReader  __i = new System.IO.BinaryReader(stream);
            // result_ is filled directly through out, so a later failure leaves it already
            // changed.
            if (!SpringCat.NET.Wave.Internal.Deserialize(__i, out result_))	//result
			{
				return false;
			}
            if (!SpringCat.NET.Wave.Internal.Deserialize(__i, answerInfo_))	//answerInfo
			{
				return false;
			}
            // Decoded into the existing leagueClassReward_, which may be the same object another
            // message holds after a copy.
            if (!SpringCat.NET.Wave.Internal.Deserialize(__i, leagueClassReward_))	//leagueClassReward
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
        /// Returns the held object itself; changes to it show up in this answer and in any message
        /// sharing it.
        /// </summary>
        public game_league_class_reward GetLeagueClassReward(){ return leagueClassReward_;}
        /// <summary>
        /// Stores the reference as given without copying.
        /// </summary>
        public void SetLeagueClassReward( game_league_class_reward value){ leagueClassReward_ = value;}
    }
}
