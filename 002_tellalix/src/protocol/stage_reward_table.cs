using System.IO;

namespace tellalix.protocol {
    // <summary>
    // 스테이지 보상 리스트를 요청한다.
    // </summary>
    public class gc_ls_game_stage_reward_table_req : SpringCat.NET.Wave.IObjectBase
    {
        /// <summary>
        /// The request carries only this one field, so its wire form and Size are exactly those of
        /// game_request_info.
        /// </summary>
        private game_request_info requestInfo_ = new game_request_info();

        // <summary>
        // constructor
        // </summary>
        public gc_ls_game_stage_reward_table_req()
        {
        }

        // <summary>
        // copy constructor
        // </summary>
        public gc_ls_game_stage_reward_table_req(gc_ls_game_stage_reward_table_req from)
        {
            // Merging into the fresh default object gives the copy its own game_request_info.
            MergeFrom(from);
        }

        // <summary>
        // dynamic type information
        // </summary>
        private static SpringCat.NET.Wave.TypeInfo gc_ls_game_stage_reward_table_reqTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(89715777, 1, "tellalix.protocol.gc_ls_game_stage_reward_table_req");
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return gc_ls_game_stage_reward_table_reqTypeInfo_; }

        // <summary>
        // dynamic creating
        // </summary>
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
        public SpringCat.NET.Wave.IObjectBase NewInstance() { return new gc_ls_game_stage_reward_table_req(); }
        public SpringCat.NET.Wave.IObjectBase Clone() { return new gc_ls_game_stage_reward_table_req(this); }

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
            CopyFrom((gc_ls_game_stage_reward_table_req)from);
        }
        public void CopyFrom(gc_ls_game_stage_reward_table_req from)
        {
            // Without this check a self-copy would clear requestInfo_ and then merge from the
            // emptied object.
            if (from == this) return;
            Clear();
            MergeFrom(from);
        }

        // <summary>
        // merge from 'from'
        // </summary>
        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((gc_ls_game_stage_reward_table_req)from);
        }
        public void MergeFrom(gc_ls_game_stage_reward_table_req from)
        {
            if (from == this) return;
            // This copies the source's object, so the two messages stay independent.
            SetRequestInfo((game_request_info)from.GetRequestInfo().Clone() );
        }

        // <summary>
        // serializer / desirializer
        // </summary>
        public bool Serialize(System.IO.Stream stream)
        {
            // The writer is left undisposed so the caller's stream stays open after this returns.
            System.IO.BinaryWriter  __i = new System.IO.BinaryWriter(stream);
            if (!SpringCat.NET.Wave.Internal.Serialize(__i, requestInfo_))	//requestInfo
			{
				return false;
			}
            return true;
        }
        public bool Deserialize(System.IO.Stream stream)
        {
            System.IO.BinaryReader  __i = new System.IO.BinaryReader(stream);
            // Reads into the existing requestInfo_ object in place.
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
        public void SetRequestInfo( game_request_info value){ requestInfo_ = value;}
    }

    // <summary>
    // 스테이지 보상 리스트를 응답한다.
    // </summary>
    public class gc_ls_game_stage_reward_table_ans : SpringCat.NET.Wave.IObjectBase
    {
        /// <summary>
        /// Fields go on the wire as result, then answerInfo, then stageRewardInfo. Size, Serialize
        /// and Deserialize must all keep that order.
        /// </summary>
        private short result_;
        private game_answer_info answerInfo_ = new game_answer_info();
        private game_stage_reward_table_info stageRewardInfo_ = new game_stage_reward_table_info();

        // <summary>
        // constructor
        // </summary>
        public gc_ls_game_stage_reward_table_ans()
        {
        }

        // <summary>
        // copy constructor
        // </summary>
        public gc_ls_game_stage_reward_table_ans(gc_ls_game_stage_reward_table_ans from)
        {
            // The copy takes its own copies of the source's answerInfo_ and stageRewardInfo_, so
            // nested changes stay separate.
            MergeFrom(from);
        }

        // <summary>
        // dynamic type information
        // </summary>
        private static SpringCat.NET.Wave.TypeInfo gc_ls_game_stage_reward_table_ansTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(89705683, 1, "tellalix.protocol.gc_ls_game_stage_reward_table_ans");
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return gc_ls_game_stage_reward_table_ansTypeInfo_; }

        // <summary>
        // dynamic creating
        // </summary>
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
        public SpringCat.NET.Wave.IObjectBase NewInstance() { return new gc_ls_game_stage_reward_table_ans(); }
        public SpringCat.NET.Wave.IObjectBase Clone() { return new gc_ls_game_stage_reward_table_ans(this); }

        // <summary>
        // clearing
        // </summary>
        public void Clear()
        {
            result_ = 0;
            answerInfo_.Clear();
            // These nested objects are not shared with another message through MergeFrom, so
            // clearing them here leaves other messages intact.
            stageRewardInfo_.Clear();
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
            // The total is the result's size plus what each nested object reports, and it must
            // equal what Serialize writes.
            size += SpringCat.NET.Wave.Internal.Size(result_);	// result
            size += SpringCat.NET.Wave.Internal.Size(answerInfo_);	// answerInfo
            size += SpringCat.NET.Wave.Internal.Size(stageRewardInfo_);	// stageRewardInfo
            return size;
        }

        // <summary>
        // copy from 'from'
        // </summary>
        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            CopyFrom((gc_ls_game_stage_reward_table_ans)from);
        }
        public void CopyFrom(gc_ls_game_stage_reward_table_ans from)
        {
            // Without this check a self-copy would clear all fields before reading from itself.
            if (from == this) return;
            Clear();
            MergeFrom(from);
        }

        // <summary>
        // merge from 'from'
        // </summary>
        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((gc_ls_game_stage_reward_table_ans)from);
        }
        public void MergeFrom(gc_ls_game_stage_reward_table_ans from)
        {
            if (from == this) return;
            SetResult(from.GetResult() );
            SetAnswerInfo((game_answer_info)from.GetAnswerInfo().Clone() );
            // Each answer holds its own copy of the reward table object.
            SetStageRewardInfo((game_stage_reward_table_info)from.GetStageRewardInfo().Clone() );
        }

        // <summary>
        // serializer / desirializer
        // </summary>
        public bool Serialize(System.IO.Stream stream)
        {
            // The writer is not disposed because that would close the caller's stream.
            System.IO.BinaryWriter  __i = new System.IO.BinaryWriter(stream);
            if (!SpringCat.NET.Wave.Internal.Serialize(__i, result_))	//result
			{
				return false;
			}
            if (!SpringCat.NET.Wave.Internal.Serialize(__i, answerInfo_))	//answerInfo
			{
				return false;
			}
            if (!SpringCat.NET.Wave.Internal.Serialize(__i, stageRewardInfo_))	//stageRewardInfo
			{
				return false;
			}
            return true;
        }
        public bool Deserialize(System.IO.Stream stream)
        {
            System.IO.BinaryReader  __i = new System.IO.BinaryReader(stream);
            // A failure partway leaves earlier fields already overwritten, so the message is left
            // partly updated.
            if (!SpringCat.NET.Wave.Internal.Deserialize(__i, out result_))	//result
			{
				return false;
			}
            if (!SpringCat.NET.Wave.Internal.Deserialize(__i, answerInfo_))	//answerInfo
			{
				return false;
			}
            // Deserializes into the existing object in place, so anything that shares it sees the
            // new data.
            if (!SpringCat.NET.Wave.Internal.Deserialize(__i, stageRewardInfo_))	//stageRewardInfo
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

        public game_stage_reward_table_info GetStageRewardInfo(){ return stageRewardInfo_;}
        public void SetStageRewardInfo( game_stage_reward_table_info value){ stageRewardInfo_ = value;}
    }
}
