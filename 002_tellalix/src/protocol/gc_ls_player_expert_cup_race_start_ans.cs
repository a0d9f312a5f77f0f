/*
 * Carries the answer to a race start: a short result code, answer and money info, a table of
 * position entries keyed by short, a rank table, a ghost table, an array of short item values and
 * car stats. Size adds each field's encoded length, with a uint count prefix before both the table
 * and the array. Serialize and Deserialize walk the fields in that same order. MergeFrom shares
 * nested objects, upserts table entries and appends items, and CopyFrom clears first so that
 * merging becomes replacement. Deserialize refills nested objects in place, upserts into the
 * existing table and swaps in a new item array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    /// <summary>
    /// Answer to an expert cup race start: runner positions, class rank table, ghost, items and car stats.
    /// </summary>
    public class gc_ls_player_expert_cup_race_start_ans : IObjectBase
    {
        private short result_;
        private player_answer_info answerInfo_ = new player_answer_info();
        private player_money_info moneyInfo_ = new player_money_info();
        /// <summary>
        /// Keyed by short, so each key takes two bytes on the wire. A key appears at most once, and
        /// a later write of the same key replaces the earlier value.
        /// </summary>
        private Dictionary<short, player_expert_cup_position_car_info> positionTable_ = new Dictionary<short, player_expert_cup_position_car_info>();
        private player_expert_cup_class_rank_table_info rankTableInfo_ = new player_expert_cup_class_rank_table_info();
        private player_ghost_play_table_info ghostTableInfo_ = new player_ghost_play_table_info();
        /// <summary>
        /// Starts as an empty array so that Length is valid in Size, Serialize and MergeFrom. The
        /// setter stores whatever array it is given, so the field must not be set to null before
        /// those run.
        /// </summary>
        private short[] gameItems_ = new short[0];
        private game_car_level_stat_info carLevelStatInfo_ = new game_car_level_stat_info();
        public gc_ls_player_expert_cup_race_start_ans()
        {
        }
        /// <summary>
        /// Merging into a new empty instance gives a copy with its own table and its own item
        /// array, while the nested objects and the table values are still the source's objects.
        /// </summary>
        public gc_ls_player_expert_cup_race_start_ans(gc_ls_player_expert_cup_race_start_ans from)
        {
            MergeFrom(from);
        }

        private static TypeInfo gc_ls_player_expert_cup_race_start_ansTypeInfo_ = new TypeInfo(125774179,1,"tellalix.protocol.gc_ls_player_expert_cup_race_start_ans");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_expert_cup_race_start_ansTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new gc_ls_player_expert_cup_race_start_ans();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_player_expert_cup_race_start_ans(this);
        }

        /// <summary>
        /// Nested objects are cleared in place rather than replaced.
        /// </summary>
        public void Clear()
        {
            result_ = 0;
            answerInfo_.Clear();
            moneyInfo_.Clear();
            // Only the table's entries are dropped; the value objects themselves are not cleared,
            // unlike the nested fields around it.
            positionTable_.Clear();
            rankTableInfo_.Clear();
            ghostTableInfo_.Clear();
            // Resizing to zero assigns a new empty array when the old one had items, so an array
            // previously handed out by GetGameItems or passed to SetGameItems keeps its items.
            Array.Resize(ref gameItems_, 0);
            carLevelStatInfo_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int size_ = 0;
            size_ += Internal.Size(result_);
            size_ += Internal.Size(answerInfo_);
            size_ += Internal.Size(moneyInfo_);
            // uint count, then per entry a 2-byte key and the nested size.
            size_ += 4+2*positionTable_.Count;
            // Example: two entries whose values each size to 10 give 4 + 2*2 + 10 + 10 = 28 bytes
            // for the table.
            foreach(KeyValuePair<short, player_expert_cup_position_car_info> v in positionTable_)
                size_ += Internal.Size(v.Value);
            size_ += Internal.Size(rankTableInfo_);
            size_ += Internal.Size(ghostTableInfo_);
            // uint count, then two bytes per item.
            size_ += 4+2*gameItems_.Length;
            size_ += Internal.Size(carLevelStatInfo_);
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            // The explicit cast throws InvalidCastException when from is a different message type.
            CopyFrom((gc_ls_player_expert_cup_race_start_ans)from);
        }

        public void CopyFrom(gc_ls_player_expert_cup_race_start_ans from)
        {
            // Without this guard, Clear would empty the table and item array before MergeFrom read
            // them back from the same object.
            if( System.Object.ReferenceEquals(from, this) )
                return;

            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_expert_cup_race_start_ans)from);
        }

        /// <summary>
        /// Nested objects are shared by reference with the source; arrays are appended and
        /// table entries upserted.
        /// </summary>
        public void MergeFrom(gc_ls_player_expert_cup_race_start_ans from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            SetResult(from.GetResult());
            SetAnswerInfo(from.GetAnswerInfo());
            SetMoneyInfo(from.GetMoneyInfo());
            // Source entries overwrite any entry with the same key and leave the other keys alone;
            // the value objects are shared, not copied.
            foreach(KeyValuePair<short, player_expert_cup_position_car_info> v in from.GetPositionTable())
                SetPositionTable(v.Key, v.Value);
            SetRankTableInfo(from.GetRankTableInfo());
            SetGhostTableInfo(from.GetGhostTableInfo());
            {
                // Appends rather than replaces: merging items [3, 4] into [1] gives [1, 3, 4].
                // Merging an instance into itself would double its items, which the reference
                // check above prevents.
                int index = gameItems_.Length;
                Array.Resize(ref gameItems_, index+from.gameItems_.Length);
                Array.Copy(from.gameItems_, 0, gameItems_, index, from.gameItems_.Length);
            }
            SetCarLevelStatInfo(from.GetCarLevelStatInfo());
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            // The field order here must match Deserialize and Size exactly. A failed write returns
            // false with the earlier bytes already in the stream.
            if( !Internal.Serialize(binaryWriter, result_) )
                return false;
            if( !Internal.Serialize(binaryWriter, answerInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, moneyInfo_) )
                return false;
            {
                // The count is written as a uint, and the entries follow in the dictionary's
                // enumeration order. Deserialize does not rely on that order because it upserts by
                // key.
                uint size_ = (uint)positionTable_.Count;
                if( !Internal.Serialize(binaryWriter, size_) )
                    return false;
                foreach(KeyValuePair<short, player_expert_cup_position_car_info> v in positionTable_)
                {
                    if( !Internal.Serialize(binaryWriter, v.Key) )
                        return false;
                    if( !Internal.Serialize(binaryWriter, v.Value) )
                        return false;
                }
            }
            if( !Internal.Serialize(binaryWriter, rankTableInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, ghostTableInfo_) )
                return false;
            {
                // The count prefix comes first, then each short in array order, which is the order
                // the reader rebuilds the array in.
                uint size_ = (uint)gameItems_.Length;
                if( !Internal.Serialize(binaryWriter, size_) )
                    return false;
                for(uint index_=0; index_<size_; ++index_)
                {
                    if( !Internal.Serialize(binaryWriter, gameItems_[index_]) )
                        return false;
                }
            }
            if( !Internal.Serialize(binaryWriter, carLevelStatInfo_) )
                return false;

            return true;
        }

        /// <summary>
        /// Nested objects are read in place; stops with false at the first field that fails.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader binaryReader = new BinaryReader(stream);

            // Because result_ is passed as an out argument, this call overwrites it whether it
            // succeeds or not.
            if( !Internal.Deserialize(binaryReader, out result_) )
                return false;
            if( !Internal.Deserialize(binaryReader, answerInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, moneyInfo_) )
                return false;
            {
                // Entries read here are added to whatever the table already holds and nothing is
                // removed first. Deserializing into a non-empty instance therefore keeps old keys,
                // and a key repeated in the stream keeps its last value.
                uint size_ = 0;
                if( !Internal.Deserialize(binaryReader, out size_) )
                    return false;
                for(uint index_=0; index_<size_; ++index_)
                {
                    short key_;
                    if( !Internal.Deserialize(binaryReader, out key_) )
                        return false;
                    // A new value object is made for each entry, so no two entries share one
                    // object.
                    player_expert_cup_position_car_info value_ = new player_expert_cup_position_car_info();
                    if( !Internal.Deserialize(binaryReader, value_) )
                        return false;
                    SetPositionTable(key_, value_);
                }
            }
            if( !Internal.Deserialize(binaryReader, rankTableInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, ghostTableInfo_) )
                return false;
            {
                uint size_ = 0;
                if( !Internal.Deserialize(binaryReader, out size_) )
                    return false;
                // A count above int.MaxValue is refused before any item is read, because the items
                // end up in an int-indexed array.
                if( size_ > int.MaxValue )
                    return false;
                // Items collect in a temporary list and replace gameItems_ only after all of them
                // are read, so a failure midway leaves the old array untouched. Unlike MergeFrom,
                // this replaces the array rather than appending to it.
                List<short> gameItems = new List<short>();
                for(uint index_=0; index_<size_; ++index_)
                {
                    short value_;
                    if( !Internal.Deserialize(binaryReader, out value_) )
                        return false;
                    gameItems.Add(value_);
                }
                gameItems_ = gameItems.ToArray();
            }
            if( !Internal.Deserialize(binaryReader, carLevelStatInfo_) )
                return false;

            return true;
        }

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

        public player_money_info GetMoneyInfo()
        {
            return moneyInfo_;
        }

        public void SetMoneyInfo(player_money_info value)
        {
            moneyInfo_ = value;
        }

        public Dictionary<short, player_expert_cup_position_car_info> GetPositionTable()
        {
            return positionTable_;
        }

        /// <summary>
        /// TryGetValue form: returns false and sets value to its default when the key is absent.
        /// </summary>
        public bool GetPositionTable(short key, out player_expert_cup_position_car_info value)
        {
            return positionTable_.TryGetValue(key, out value);
        }

        /// <summary>
        /// Indexer assignment adds or replaces, so it never throws on a duplicate key.
        /// </summary>
        public void SetPositionTable(short key, player_expert_cup_position_car_info value)
        {
            positionTable_[key] = value;
        }

        public player_expert_cup_class_rank_table_info GetRankTableInfo()
        {
            return rankTableInfo_;
        }

        public void SetRankTableInfo(player_expert_cup_class_rank_table_info value)
        {
            rankTableInfo_ = value;
        }

        public player_ghost_play_table_info GetGhostTableInfo()
        {
            return ghostTableInfo_;
        }

        public void SetGhostTableInfo(player_ghost_play_table_info value)
        {
            ghostTableInfo_ = value;
        }

        /// <summary>
        /// Returns the stored array itself, so changing its elements changes this message.
        /// </summary>
        public short[] GetGameItems()
        {
            return gameItems_;
        }

        public void SetGameItems(short[] value)
        {
            gameItems_ = value;
        }

        public game_car_level_stat_info GetCarLevelStatInfo()
        {
            return carLevelStatInfo_;
        }

        public void SetCarLevelStatInfo(game_car_level_stat_info value)
        {
            carLevelStatInfo_ = value;
        }
    }
}
