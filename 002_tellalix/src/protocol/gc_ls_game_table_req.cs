using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    /// <summary>
    /// Request for the game tables (cars, cards, levels, tracks, crews, scouts, configuration), which the
    /// login answer does not carry; sent once after login. Carries only the game request info.
    /// </summary>
    public class gc_ls_game_table_req : IObjectBase
    {
        private game_request_info requestInfo_ = new game_request_info();
        public gc_ls_game_table_req()
        {
        }
        public gc_ls_game_table_req(gc_ls_game_table_req from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// The numeric id and name tie this class to its message type in the framework.
        /// </summary>
        private static TypeInfo gc_ls_game_table_reqTypeInfo_ = new TypeInfo(247422897,1,"tellalix.protocol.gc_ls_game_table_req");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_game_table_reqTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new gc_ls_game_table_req();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_game_table_req(this);
        }

        /// <summary>
        /// The nested object is cleared in place rather than replaced.
        /// </summary>
        public void Clear()
        {
            requestInfo_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int size_ = 0;
            size_ += Internal.Size(requestInfo_);
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((gc_ls_game_table_req)from);
        }

        public void CopyFrom(gc_ls_game_table_req from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_game_table_req)from);
        }

        /// <summary>
        /// The request info is shared by reference with the source after the merge.
        /// </summary>
        public void MergeFrom(gc_ls_game_table_req from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            SetRequestInfo(from.GetRequestInfo());
        }

        /// <summary>
        /// The request info is the whole message.
        /// </summary>
        public bool Serialize(Stream stream)
        {
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            if( !Internal.Serialize(binaryWriter, requestInfo_) )
                return false;

            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader binaryReader = new BinaryReader(stream);

            if( !Internal.Deserialize(binaryReader, requestInfo_) )
                return false;

            return true;
        }

        public game_request_info GetRequestInfo()
        {
            return requestInfo_;
        }

        public void SetRequestInfo(game_request_info value)
        {
            requestInfo_ = value;
        }
    }
}
