/*
 * Defines a message that carries only a game_request_info and supplies the copy, merge, clear,
 * size and binary read/write operations of the SpringCat.NET.Wave.IObjectBase contract. Copying
 * and cloning both run through MergeFrom, which hands over the source's game_request_info
 * reference instead of building a new one, so a copy and its source share that nested object.
 * Size, Serialize and Deserialize each pass the single field to SpringCat.NET.Wave.Internal, so
 * the message's binary form is exactly that field's encoding.
 */
using System.IO;

namespace tellalix.protocol {
    // <summary>
    // 초대이벤트 보상 리스트를 요청한다.
    // </summary>
    public class gc_ls_game_invite_gift_reward_table_req : SpringCat.NET.Wave.IObjectBase
    {
        /// <summary>
        /// Created with each instance, so a new message already has a non-null field for Clear,
        /// Size and Serialize to use.
        /// </summary>
        private game_request_info requestInfo_ = new game_request_info();

        // <summary>
        // constructor
        // </summary>
        public gc_ls_game_invite_gift_reward_table_req()
        {
        }

        // <summary>
        // copy constructor
        // </summary>
        public gc_ls_game_invite_gift_reward_table_req(gc_ls_game_invite_gift_reward_table_req from)
        {
            // Runs on a freshly built object, so the result holds the very same game_request_info
            // instance as from; a null argument throws NullReferenceException when MergeFrom reads
            // from it.
            MergeFrom(from);
        }

        // <summary>
        // dynamic type information
        // </summary>
        private static SpringCat.NET.Wave.TypeInfo gc_ls_game_invite_gift_reward_table_reqTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(87090737, 1, "tellalix.protocol.gc_ls_game_invite_gift_reward_table_req");
        /// <summary>
        /// The TypeInfo is created once when the class is initialized, so every instance returns
        /// the same reference here and from RuntimeTypeInfo.
        /// </summary>
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return gc_ls_game_invite_gift_reward_table_reqTypeInfo_; }

        // <summary>
        // dynamic creating
        // </summary>
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
        public SpringCat.NET.Wave.IObjectBase NewInstance() { return new gc_ls_game_invite_gift_reward_table_req(); }
        /// <summary>
        /// Built by the copy constructor, so the clone shares its game_request_info with this
        /// object.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase Clone() { return new gc_ls_game_invite_gift_reward_table_req(this); }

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
            // A source of another message type makes this cast throw InvalidCastException before
            // anything is changed.
            CopyFrom((gc_ls_game_invite_gift_reward_table_req)from);
        }
        public void CopyFrom(gc_ls_game_invite_gift_reward_table_req from)
        {
            if (from == this) return;
            // Clear empties the game_request_info this object holds now, before MergeFrom replaces
            // the reference with the source's.
            Clear();
            MergeFrom(from);
        }

        // <summary>
        // merge from 'from'
        // </summary>
        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((gc_ls_game_invite_gift_reward_table_req)from);
        }
        public void MergeFrom(gc_ls_game_invite_gift_reward_table_req from)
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
            // Returns false right after a failed write. The BinaryWriter is not disposed here, so
            // the caller's stream is not closed by this method.
            if (!SpringCat.NET.Wave.Internal.Serialize(__i, requestInfo_))	//requestInfo
			{
				return false;
			}
            return true;
        }
        public bool Deserialize(System.IO.Stream stream)
        {
            System.IO.BinaryReader  __i = new System.IO.BinaryReader(stream);
            // Reads into the existing requestInfo_ object instead of replacing it, so any message
            // sharing that reference through a copy sees the decoded values too.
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
        /// Keeps the given reference without copying it; passing null makes a later Clear throw
        /// NullReferenceException.
        /// </summary>
        public void SetRequestInfo( game_request_info value){ requestInfo_ = value;}
    }
}
