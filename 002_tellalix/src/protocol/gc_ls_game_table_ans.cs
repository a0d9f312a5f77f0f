/*
 * Carries a result code, an answer info object and many game tables in one IObjectBase message.
 * Besides the two leading fields, it holds flat short-to-int dictionaries, short-keyed
 * dictionaries of objects, short-keyed dictionaries of inner short-to-int rows, and nested table
 * objects that stream themselves. Size, Serialize and Deserialize walk all twenty-one fields in
 * one fixed order, so a field that is added or moved must change in all three at once. MergeFrom
 * assigns nested objects, value objects and inner rows by reference, and CopyFrom, Clone and the
 * copy constructor all build on it.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    /// <summary>
    /// Answer to gc_ls_game_table_req: the game tables, which the login answer does not carry.
    /// configTable: configuration values by prop key. carTable, crewTable, crewLevelTable, playerLevelTable,
    /// trackTable, scoutTable: by car, crew, crew level, player level, track and scout number. cardTable,
    /// carLevelTable, gasolineTable: prop rows by card number, car level and car grade. trackPoolTableInfo:
    /// the quick race track pool. stageRace*, missionTableInfo, missionRace*: the mission (stage) and special
    /// mission races, their grids and conditions by race number. cupClassTableInfo, expertCupClassTableInfo: the
    /// cup classes.
    /// </summary>
    public class gc_ls_game_table_ans : IObjectBase
    {
        /// <summary>
        /// First in every pass; Clear resets it to 0.
        /// </summary>
        private short result_;
        private game_answer_info answerInfo_ = new game_answer_info();
        /// <summary>
        /// Flat table: each entry streams as a 2-byte key and a 4-byte value, with no nested
        /// encoding.
        /// </summary>
        private Dictionary<short, int> configTable_ = new Dictionary<short, int>();
        private Dictionary<short, game_car_info> carTable_ = new Dictionary<short, game_car_info>();
        /// <summary>
        /// Each outer key maps to its own inner short-to-int row. The three tables of this shape
        /// stream as an outer count, then per row its key, its inner count and its inner pairs.
        /// </summary>
        private Dictionary<short, Dictionary<short, int>> cardTable_ = new Dictionary<short, Dictionary<short, int>>();
        private Dictionary<short, Dictionary<short, int>> carLevelTable_ = new Dictionary<short, Dictionary<short, int>>();
        private Dictionary<short, Dictionary<short, int>> gasolineTable_ = new Dictionary<short, Dictionary<short, int>>();
        private Dictionary<short, game_player_level_info> playerLevelTable_ = new Dictionary<short, game_player_level_info>();
        private Dictionary<short, game_track_info> trackTable_ = new Dictionary<short, game_track_info>();
        /// <summary>
        /// Nested table objects like this one are created here and then cleared and read in place,
        /// but their setters and MergeFrom can swap in another message's instance.
        /// </summary>
        private game_track_pool_table_info trackPoolTableInfo_ = new game_track_pool_table_info();
        private Dictionary<short, game_crew_info> crewTable_ = new Dictionary<short, game_crew_info>();
        private Dictionary<short, game_crew_level_info> crewLevelTable_ = new Dictionary<short, game_crew_level_info>();
        private Dictionary<short, game_scout_info> scoutTable_ = new Dictionary<short, game_scout_info>();
        private game_stage_race_table_info stageRaceTableInfo_ = new game_stage_race_table_info();
        private game_stage_race_position_table_info stageRacePositionTableInfo_ = new game_stage_race_position_table_info();
        private game_stage_race_condition_table_info stageRaceConditionTableInfo_ = new game_stage_race_condition_table_info();
        private game_mission_table_info missionTableInfo_ = new game_mission_table_info();
        /// <summary>
        /// These use the same types as the stage position and condition tables, so the stream tells
        /// them apart only by their place in the field order.
        /// </summary>
        private game_stage_race_position_table_info missionRacePositionTableInfo_ = new game_stage_race_position_table_info();
        private game_stage_race_condition_table_info missionRaceConditionTableInfo_ = new game_stage_race_condition_table_info();
        private game_cup_class_table_info cupClassTableInfo_ = new game_cup_class_table_info();
        private game_expert_cup_class_table_info expertCupClassTableInfo_ = new game_expert_cup_class_table_info();
        public gc_ls_game_table_ans()
        {
        }
        /// <summary>
        /// Goes straight to MergeFrom, so the new message shares the source's nested objects, value
        /// objects and inner rows.
        /// </summary>
        public gc_ls_game_table_ans(gc_ls_game_table_ans from)
        {
            MergeFrom(from);
        }

        private static TypeInfo gc_ls_game_table_ansTypeInfo_ = new TypeInfo(247423267,1,"tellalix.protocol.gc_ls_game_table_ans");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_game_table_ansTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new gc_ls_game_table_ans();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_game_table_ans(this);
        }

        /// <summary>
        /// Nested objects and tables are cleared in place rather than replaced.
        /// </summary>
        public void Clear()
        {
            result_ = 0;
            // After MergeFrom these nested objects are the source message's own instances, so
            // these Clear calls empty them there too; the dictionary clears only drop entries.
            answerInfo_.Clear();
            configTable_.Clear();
            carTable_.Clear();
            cardTable_.Clear();
            carLevelTable_.Clear();
            gasolineTable_.Clear();
            playerLevelTable_.Clear();
            trackTable_.Clear();
            trackPoolTableInfo_.Clear();
            crewTable_.Clear();
            crewLevelTable_.Clear();
            scoutTable_.Clear();
            stageRaceTableInfo_.Clear();
            stageRacePositionTableInfo_.Clear();
            stageRaceConditionTableInfo_.Clear();
            missionTableInfo_.Clear();
            missionRacePositionTableInfo_.Clear();
            missionRaceConditionTableInfo_.Clear();
            cupClassTableInfo_.Clear();
            expertCupClassTableInfo_.Clear();
        }

        /// <summary>
        /// Always true; no field is checked for presence.
        /// </summary>
        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int size_ = 0;
            // result_ and answerInfo_ are sized through Internal.Size, as are the nested objects;
            // only counts, keys and flat int values are counted directly here.
            size_ += Internal.Size(result_);
            size_ += Internal.Size(answerInfo_);
            // Config table: a 4-byte count plus 6 bytes per entry, so 10 entries take 64 bytes.
            size_ += sizeof(uint) + (sizeof(short) + sizeof(int)) * configTable_.Count;
            size_ += sizeof(uint);
            // Object-valued tables add 2 bytes per key on top of each value's Internal.Size, after
            // their own 4-byte count.
            foreach (KeyValuePair<short, game_car_info> p in carTable_)
                size_ += sizeof(short) + Internal.Size(p.Value);
            size_ += sizeof(uint);
            // Each row costs its 2-byte key, a 4-byte inner count and 6 bytes per inner pair; rows
            // of 3 pairs and 1 pair give 4 + 24 + 12 = 40 for the whole table.
            foreach (KeyValuePair<short, Dictionary<short, int>> p in cardTable_)
                size_ += sizeof(short) + sizeof(uint) + (sizeof(short) + sizeof(int)) * p.Value.Count;
            size_ += sizeof(uint);
            foreach (KeyValuePair<short, Dictionary<short, int>> p in carLevelTable_)
                size_ += sizeof(short) + sizeof(uint) + (sizeof(short) + sizeof(int)) * p.Value.Count;
            size_ += sizeof(uint);
            foreach (KeyValuePair<short, Dictionary<short, int>> p in gasolineTable_)
                size_ += sizeof(short) + sizeof(uint) + (sizeof(short) + sizeof(int)) * p.Value.Count;
            size_ += sizeof(uint);
            foreach (KeyValuePair<short, game_player_level_info> p in playerLevelTable_)
                size_ += sizeof(short) + Internal.Size(p.Value);
            size_ += sizeof(uint);
            foreach (KeyValuePair<short, game_track_info> p in trackTable_)
                size_ += sizeof(short) + Internal.Size(p.Value);
            // The track pool object sits between the track and crew tables, the same slot it takes
            // in Serialize and Deserialize.
            size_ += Internal.Size(trackPoolTableInfo_);
            size_ += sizeof(uint);
            foreach (KeyValuePair<short, game_crew_info> p in crewTable_)
                size_ += sizeof(short) + Internal.Size(p.Value);
            size_ += sizeof(uint);
            foreach (KeyValuePair<short, game_crew_level_info> p in crewLevelTable_)
                size_ += sizeof(short) + Internal.Size(p.Value);
            size_ += sizeof(uint);
            foreach (KeyValuePair<short, game_scout_info> p in scoutTable_)
                size_ += sizeof(short) + Internal.Size(p.Value);
            // The eight nested table objects close the message, in the order Serialize writes
            // them.
            size_ += Internal.Size(stageRaceTableInfo_);
            size_ += Internal.Size(stageRacePositionTableInfo_);
            size_ += Internal.Size(stageRaceConditionTableInfo_);
            size_ += Internal.Size(missionTableInfo_);
            size_ += Internal.Size(missionRacePositionTableInfo_);
            size_ += Internal.Size(missionRaceConditionTableInfo_);
            size_ += Internal.Size(cupClassTableInfo_);
            size_ += Internal.Size(expertCupClassTableInfo_);
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            // An argument of another type fails the cast with InvalidCastException before anything
            // is changed.
            CopyFrom((gc_ls_game_table_ans)from);
        }

        public void CopyFrom(gc_ls_game_table_ans from)
        {
            // ReferenceEquals keeps Clear from emptying the object MergeFrom is about to read. A
            // null argument is not caught here: Clear runs, and then MergeFrom throws when it
            // reads from it.
            if( System.Object.ReferenceEquals(from, this) )
                return;

            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_game_table_ans)from);
        }

        /// <summary>
        /// Nested objects are shared by reference with the source; table entries are upserted.
        /// </summary>
        public void MergeFrom(gc_ls_game_table_ans from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // Result and the object fields are replaced outright, even when the source holds 0 or
            // empty objects, while dictionary entries are upserted key by key.
            SetResult(from.GetResult());
            SetAnswerInfo(from.GetAnswerInfo());
            foreach (KeyValuePair<short, int> p in from.GetConfigTable())
                SetConfigTable(p.Key, p.Value);
            foreach (KeyValuePair<short, game_car_info> p in from.GetCarTable())
                SetCarTable(p.Key, p.Value);
            // Inner rows are stored by reference, so a later edit to a source row also shows up
            // here.
            foreach (KeyValuePair<short, Dictionary<short, int>> p in from.GetCardTable())
                SetCardTable(p.Key, p.Value);
            foreach (KeyValuePair<short, Dictionary<short, int>> p in from.GetCarLevelTable())
                SetCarLevelTable(p.Key, p.Value);
            foreach (KeyValuePair<short, Dictionary<short, int>> p in from.GetGasolineTable())
                SetGasolineTable(p.Key, p.Value);
            foreach (KeyValuePair<short, game_player_level_info> p in from.GetPlayerLevelTable())
                SetPlayerLevelTable(p.Key, p.Value);
            foreach (KeyValuePair<short, game_track_info> p in from.GetTrackTable())
                SetTrackTable(p.Key, p.Value);
            SetTrackPoolTableInfo(from.GetTrackPoolTableInfo());
            foreach (KeyValuePair<short, game_crew_info> p in from.GetCrewTable())
                SetCrewTable(p.Key, p.Value);
            foreach (KeyValuePair<short, game_crew_level_info> p in from.GetCrewLevelTable())
                SetCrewLevelTable(p.Key, p.Value);
            foreach (KeyValuePair<short, game_scout_info> p in from.GetScoutTable())
                SetScoutTable(p.Key, p.Value);
            SetStageRaceTableInfo(from.GetStageRaceTableInfo());
            SetStageRacePositionTableInfo(from.GetStageRacePositionTableInfo());
            SetStageRaceConditionTableInfo(from.GetStageRaceConditionTableInfo());
            SetMissionTableInfo(from.GetMissionTableInfo());
            SetMissionRacePositionTableInfo(from.GetMissionRacePositionTableInfo());
            SetMissionRaceConditionTableInfo(from.GetMissionRaceConditionTableInfo());
            SetCupClassTableInfo(from.GetCupClassTableInfo());
            SetExpertCupClassTableInfo(from.GetExpertCupClassTableInfo());
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            // Writing stops at the first false from Internal.Serialize, so a false return can
            // leave a partly written message in the stream.
            if( !Internal.Serialize(binaryWriter, result_) )
                return false;
            if( !Internal.Serialize(binaryWriter, answerInfo_) )
                return false;
            // Each count is written as uint ahead of its entries so Deserialize knows how many
            // pairs to read; entries follow in dictionary enumeration order.
            if( !Internal.Serialize(binaryWriter, (uint)configTable_.Count) )
                return false;
            foreach (KeyValuePair<short, int> p in configTable_)
            {
                if( !Internal.Serialize(binaryWriter, p.Key) )
                    return false;
                if( !Internal.Serialize(binaryWriter, p.Value) )
                    return false;
            }
            if( !Internal.Serialize(binaryWriter, (uint)carTable_.Count) )
                return false;
            foreach (KeyValuePair<short, game_car_info> p in carTable_)
            {
                if( !Internal.Serialize(binaryWriter, p.Key) )
                    return false;
                if( !Internal.Serialize(binaryWriter, p.Value) )
                    return false;
            }
            if( !Internal.Serialize(binaryWriter, (uint)cardTable_.Count) )
                return false;
            // Rows go out as outer key, inner count, then inner pairs, mirroring the nested loops
            // that read them back.
            foreach (KeyValuePair<short, Dictionary<short, int>> p in cardTable_)
            {
                if( !Internal.Serialize(binaryWriter, p.Key) )
                    return false;
                if( !Internal.Serialize(binaryWriter, (uint)p.Value.Count) )
                    return false;
                foreach (KeyValuePair<short, int> q in p.Value)
                {
                    if( !Internal.Serialize(binaryWriter, q.Key) )
                        return false;
                    if( !Internal.Serialize(binaryWriter, q.Value) )
                        return false;
                }
            }
            if( !Internal.Serialize(binaryWriter, (uint)carLevelTable_.Count) )
                return false;
            foreach (KeyValuePair<short, Dictionary<short, int>> p in carLevelTable_)
            {
                if( !Internal.Serialize(binaryWriter, p.Key) )
                    return false;
                if( !Internal.Serialize(binaryWriter, (uint)p.Value.Count) )
                    return false;
                foreach (KeyValuePair<short, int> q in p.Value)
                {
                    if( !Internal.Serialize(binaryWriter, q.Key) )
                        return false;
                    if( !Internal.Serialize(binaryWriter, q.Value) )
                        return false;
                }
            }
            if( !Internal.Serialize(binaryWriter, (uint)gasolineTable_.Count) )
                return false;
            foreach (KeyValuePair<short, Dictionary<short, int>> p in gasolineTable_)
            {
                if( !Internal.Serialize(binaryWriter, p.Key) )
                    return false;
                if( !Internal.Serialize(binaryWriter, (uint)p.Value.Count) )
                    return false;
                foreach (KeyValuePair<short, int> q in p.Value)
                {
                    if( !Internal.Serialize(binaryWriter, q.Key) )
                        return false;
                    if( !Internal.Serialize(binaryWriter, q.Value) )
                        return false;
                }
            }
            if( !Internal.Serialize(binaryWriter, (uint)playerLevelTable_.Count) )
                return false;
            foreach (KeyValuePair<short, game_player_level_info> p in playerLevelTable_)
            {
                if( !Internal.Serialize(binaryWriter, p.Key) )
                    return false;
                if( !Internal.Serialize(binaryWriter, p.Value) )
                    return false;
            }
            if( !Internal.Serialize(binaryWriter, (uint)trackTable_.Count) )
                return false;
            foreach (KeyValuePair<short, game_track_info> p in trackTable_)
            {
                if( !Internal.Serialize(binaryWriter, p.Key) )
                    return false;
                if( !Internal.Serialize(binaryWriter, p.Value) )
                    return false;
            }
            // This method writes no count or key for nested table objects; their own encoding
            // follows directly.
            if( !Internal.Serialize(binaryWriter, trackPoolTableInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, (uint)crewTable_.Count) )
                return false;
            foreach (KeyValuePair<short, game_crew_info> p in crewTable_)
            {
                if( !Internal.Serialize(binaryWriter, p.Key) )
                    return false;
                if( !Internal.Serialize(binaryWriter, p.Value) )
                    return false;
            }
            if( !Internal.Serialize(binaryWriter, (uint)crewLevelTable_.Count) )
                return false;
            foreach (KeyValuePair<short, game_crew_level_info> p in crewLevelTable_)
            {
                if( !Internal.Serialize(binaryWriter, p.Key) )
                    return false;
                if( !Internal.Serialize(binaryWriter, p.Value) )
                    return false;
            }
            if( !Internal.Serialize(binaryWriter, (uint)scoutTable_.Count) )
                return false;
            foreach (KeyValuePair<short, game_scout_info> p in scoutTable_)
            {
                if( !Internal.Serialize(binaryWriter, p.Key) )
                    return false;
                if( !Internal.Serialize(binaryWriter, p.Value) )
                    return false;
            }
            // Stage tables come before mission tables. Because the two position tables and the two
            // condition tables share types, swapping them would still parse but would put the data
            // in the wrong fields.
            if( !Internal.Serialize(binaryWriter, stageRaceTableInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, stageRacePositionTableInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, stageRaceConditionTableInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, missionTableInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, missionRacePositionTableInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, missionRaceConditionTableInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, cupClassTableInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, expertCupClassTableInfo_) )
                return false;

            // Reached only after all twenty-one fields were written without a false.
            return true;
        }

        /// <summary>
        /// Nested objects are read in place; stops with false at the first field that fails.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader binaryReader = new BinaryReader(stream);

            // Fields are filled as they are read, so a false return leaves the message partly
            // updated, with earlier fields already changed.
            if( !Internal.Deserialize(binaryReader, out result_) )
                return false;
            if( !Internal.Deserialize(binaryReader, answerInfo_) )
                return false;
            // Entries are added to the existing tables rather than replacing them, so keys left
            // from earlier content survive unless Clear ran before.
            uint _configTableCount;
            if( !Internal.Deserialize(binaryReader, out _configTableCount) )
                return false;
            for (uint i = 0; i < _configTableCount; ++i)
            {
                short key;
                if( !Internal.Deserialize(binaryReader, out key) )
                    return false;
                int value;
                if( !Internal.Deserialize(binaryReader, out value) )
                    return false;
                // A key repeated in the stream keeps its last value.
                SetConfigTable(key, value);
            }
            uint _carTableCount;
            if( !Internal.Deserialize(binaryReader, out _carTableCount) )
                return false;
            for (uint i = 0; i < _carTableCount; ++i)
            {
                short key;
                if( !Internal.Deserialize(binaryReader, out key) )
                    return false;
                // Each entry gets a new object because the table stores references; a failed read
                // returns before the partial object is stored.
                game_car_info value = new game_car_info();
                if( !Internal.Deserialize(binaryReader, value) )
                    return false;
                SetCarTable(key, value);
            }
            uint _cardTableCount;
            if( !Internal.Deserialize(binaryReader, out _cardTableCount) )
                return false;
            for (uint i = 0; i < _cardTableCount; ++i)
            {
                short key;
                if( !Internal.Deserialize(binaryReader, out key) )
                    return false;
                uint rowCount;
                if( !Internal.Deserialize(binaryReader, out rowCount) )
                    return false;
                // A fresh inner dictionary for each outer key keeps rows separate, and an inner
                // key repeated within a row keeps the last value read.
                Dictionary<short, int> value = new Dictionary<short, int>();
                for (uint j = 0; j < rowCount; ++j)
                {
                    short rowKey;
                    if( !Internal.Deserialize(binaryReader, out rowKey) )
                        return false;
                    int rowValue;
                    if( !Internal.Deserialize(binaryReader, out rowValue) )
                        return false;
                    value[rowKey] = rowValue;
                }
                SetCardTable(key, value);
            }
            uint _carLevelTableCount;
            if( !Internal.Deserialize(binaryReader, out _carLevelTableCount) )
                return false;
            for (uint i = 0; i < _carLevelTableCount; ++i)
            {
                short key;
                if( !Internal.Deserialize(binaryReader, out key) )
                    return false;
                uint rowCount;
                if( !Internal.Deserialize(binaryReader, out rowCount) )
                    return false;
                Dictionary<short, int> value = new Dictionary<short, int>();
                for (uint j = 0; j < rowCount; ++j)
                {
                    short rowKey;
                    if( !Internal.Deserialize(binaryReader, out rowKey) )
                        return false;
                    int rowValue;
                    if( !Internal.Deserialize(binaryReader, out rowValue) )
                        return false;
                    value[rowKey] = rowValue;
                }
                SetCarLevelTable(key, value);
            }
            uint _gasolineTableCount;
            if( !Internal.Deserialize(binaryReader, out _gasolineTableCount) )
                return false;
            for (uint i = 0; i < _gasolineTableCount; ++i)
            {
                short key;
                if( !Internal.Deserialize(binaryReader, out key) )
                    return false;
                uint rowCount;
                if( !Internal.Deserialize(binaryReader, out rowCount) )
                    return false;
                Dictionary<short, int> value = new Dictionary<short, int>();
                for (uint j = 0; j < rowCount; ++j)
                {
                    short rowKey;
                    if( !Internal.Deserialize(binaryReader, out rowKey) )
                        return false;
                    int rowValue;
                    if( !Internal.Deserialize(binaryReader, out rowValue) )
                        return false;
                    value[rowKey] = rowValue;
                }
                SetGasolineTable(key, value);
            }
            uint _playerLevelTableCount;
            if( !Internal.Deserialize(binaryReader, out _playerLevelTableCount) )
                return false;
            for (uint i = 0; i < _playerLevelTableCount; ++i)
            {
                short key;
                if( !Internal.Deserialize(binaryReader, out key) )
                    return false;
                game_player_level_info value = new game_player_level_info();
                if( !Internal.Deserialize(binaryReader, value) )
                    return false;
                SetPlayerLevelTable(key, value);
            }
            uint _trackTableCount;
            if( !Internal.Deserialize(binaryReader, out _trackTableCount) )
                return false;
            for (uint i = 0; i < _trackTableCount; ++i)
            {
                short key;
                if( !Internal.Deserialize(binaryReader, out key) )
                    return false;
                game_track_info value = new game_track_info();
                if( !Internal.Deserialize(binaryReader, value) )
                    return false;
                SetTrackTable(key, value);
            }
            // Read in place into the track pool object already held, in the same slot it takes in
            // Serialize.
            if( !Internal.Deserialize(binaryReader, trackPoolTableInfo_) )
                return false;
            uint _crewTableCount;
            if( !Internal.Deserialize(binaryReader, out _crewTableCount) )
                return false;
            for (uint i = 0; i < _crewTableCount; ++i)
            {
                short key;
                if( !Internal.Deserialize(binaryReader, out key) )
                    return false;
                game_crew_info value = new game_crew_info();
                if( !Internal.Deserialize(binaryReader, value) )
                    return false;
                SetCrewTable(key, value);
            }
            uint _crewLevelTableCount;
            if( !Internal.Deserialize(binaryReader, out _crewLevelTableCount) )
                return false;
            for (uint i = 0; i < _crewLevelTableCount; ++i)
            {
                short key;
                if( !Internal.Deserialize(binaryReader, out key) )
                    return false;
                game_crew_level_info value = new game_crew_level_info();
                if( !Internal.Deserialize(binaryReader, value) )
                    return false;
                SetCrewLevelTable(key, value);
            }
            uint _scoutTableCount;
            if( !Internal.Deserialize(binaryReader, out _scoutTableCount) )
                return false;
            for (uint i = 0; i < _scoutTableCount; ++i)
            {
                short key;
                if( !Internal.Deserialize(binaryReader, out key) )
                    return false;
                game_scout_info value = new game_scout_info();
                if( !Internal.Deserialize(binaryReader, value) )
                    return false;
                SetScoutTable(key, value);
            }
            // These nested objects are read into the instances already held, which after a
            // MergeFrom may also belong to another message.
            if( !Internal.Deserialize(binaryReader, stageRaceTableInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, stageRacePositionTableInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, stageRaceConditionTableInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, missionTableInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, missionRacePositionTableInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, missionRaceConditionTableInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, cupClassTableInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, expertCupClassTableInfo_) )
                return false;

            // Reached only after all twenty-one fields were read without a false.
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

        /// <summary>
        /// Returns the held object itself; edits made through it change this message.
        /// </summary>
        public game_answer_info GetAnswerInfo()
        {
            return answerInfo_;
        }

        /// <summary>
        /// Stores the given reference without a null check; Clear calls answerInfo_.Clear()
        /// directly, so a null stored here throws there.
        /// </summary>
        public void SetAnswerInfo(game_answer_info value)
        {
            answerInfo_ = value;
        }

        /// <summary>
        /// Returns the live dictionary; Size and Serialize read whatever callers leave in it.
        /// </summary>
        public Dictionary<short, int> GetConfigTable()
        {
            return configTable_;
        }

        /// <summary>
        /// Reports whether the key is present; value is 0 when it is absent.
        /// </summary>
        public bool GetConfigTable(short key, out int value)
        {
            return configTable_.TryGetValue(key, out value);
        }

        /// <summary>
        /// Assignment through the indexer adds or replaces, so setting a key twice keeps the second
        /// value.
        /// </summary>
        public void SetConfigTable(short key, int value)
        {
            configTable_[key] = value;
        }

        public Dictionary<short, game_car_info> GetCarTable()
        {
            return carTable_;
        }

        public bool GetCarTable(short key, out game_car_info value)
        {
            return carTable_.TryGetValue(key, out value);
        }

        public void SetCarTable(short key, game_car_info value)
        {
            carTable_[key] = value;
        }

        public Dictionary<short, Dictionary<short, int>> GetCardTable()
        {
            return cardTable_;
        }

        public bool GetCardTable(short key, out Dictionary<short, int> value)
        {
            return cardTable_.TryGetValue(key, out value);
        }

        /// <summary>
        /// Stores the row dictionary itself, so later edits to it show up in this message.
        /// </summary>
        public void SetCardTable(short key, Dictionary<short, int> value)
        {
            cardTable_[key] = value;
        }

        public Dictionary<short, Dictionary<short, int>> GetCarLevelTable()
        {
            return carLevelTable_;
        }

        public bool GetCarLevelTable(short key, out Dictionary<short, int> value)
        {
            return carLevelTable_.TryGetValue(key, out value);
        }

        public void SetCarLevelTable(short key, Dictionary<short, int> value)
        {
            carLevelTable_[key] = value;
        }

        public Dictionary<short, Dictionary<short, int>> GetGasolineTable()
        {
            return gasolineTable_;
        }

        public bool GetGasolineTable(short key, out Dictionary<short, int> value)
        {
            return gasolineTable_.TryGetValue(key, out value);
        }

        public void SetGasolineTable(short key, Dictionary<short, int> value)
        {
            gasolineTable_[key] = value;
        }

        public Dictionary<short, game_player_level_info> GetPlayerLevelTable()
        {
            return playerLevelTable_;
        }

        public bool GetPlayerLevelTable(short key, out game_player_level_info value)
        {
            return playerLevelTable_.TryGetValue(key, out value);
        }

        public void SetPlayerLevelTable(short key, game_player_level_info value)
        {
            playerLevelTable_[key] = value;
        }

        public Dictionary<short, game_track_info> GetTrackTable()
        {
            return trackTable_;
        }

        public bool GetTrackTable(short key, out game_track_info value)
        {
            return trackTable_.TryGetValue(key, out value);
        }

        public void SetTrackTable(short key, game_track_info value)
        {
            trackTable_[key] = value;
        }

        public game_track_pool_table_info GetTrackPoolTableInfo()
        {
            return trackPoolTableInfo_;
        }

        /// <summary>
        /// Replaces the held object, so the previous one is no longer touched by Clear or
        /// Deserialize.
        /// </summary>
        public void SetTrackPoolTableInfo(game_track_pool_table_info value)
        {
            trackPoolTableInfo_ = value;
        }

        public Dictionary<short, game_crew_info> GetCrewTable()
        {
            return crewTable_;
        }

        public bool GetCrewTable(short key, out game_crew_info value)
        {
            return crewTable_.TryGetValue(key, out value);
        }

        public void SetCrewTable(short key, game_crew_info value)
        {
            crewTable_[key] = value;
        }

        public Dictionary<short, game_crew_level_info> GetCrewLevelTable()
        {
            return crewLevelTable_;
        }

        public bool GetCrewLevelTable(short key, out game_crew_level_info value)
        {
            return crewLevelTable_.TryGetValue(key, out value);
        }

        public void SetCrewLevelTable(short key, game_crew_level_info value)
        {
            crewLevelTable_[key] = value;
        }

        public Dictionary<short, game_scout_info> GetScoutTable()
        {
            return scoutTable_;
        }

        public bool GetScoutTable(short key, out game_scout_info value)
        {
            return scoutTable_.TryGetValue(key, out value);
        }

        public void SetScoutTable(short key, game_scout_info value)
        {
            scoutTable_[key] = value;
        }

        public game_stage_race_table_info GetStageRaceTableInfo()
        {
            return stageRaceTableInfo_;
        }

        public void SetStageRaceTableInfo(game_stage_race_table_info value)
        {
            stageRaceTableInfo_ = value;
        }

        public game_stage_race_position_table_info GetStageRacePositionTableInfo()
        {
            return stageRacePositionTableInfo_;
        }

        public void SetStageRacePositionTableInfo(game_stage_race_position_table_info value)
        {
            stageRacePositionTableInfo_ = value;
        }

        public game_stage_race_condition_table_info GetStageRaceConditionTableInfo()
        {
            return stageRaceConditionTableInfo_;
        }

        public void SetStageRaceConditionTableInfo(game_stage_race_condition_table_info value)
        {
            stageRaceConditionTableInfo_ = value;
        }

        public game_mission_table_info GetMissionTableInfo()
        {
            return missionTableInfo_;
        }

        public void SetMissionTableInfo(game_mission_table_info value)
        {
            missionTableInfo_ = value;
        }

        public game_stage_race_position_table_info GetMissionRacePositionTableInfo()
        {
            return missionRacePositionTableInfo_;
        }

        /// <summary>
        /// Takes the same type as the stage position setter; the field it sets decides where the
        /// data lands in the stream.
        /// </summary>
        public void SetMissionRacePositionTableInfo(game_stage_race_position_table_info value)
        {
            missionRacePositionTableInfo_ = value;
        }

        public game_stage_race_condition_table_info GetMissionRaceConditionTableInfo()
        {
            return missionRaceConditionTableInfo_;
        }

        public void SetMissionRaceConditionTableInfo(game_stage_race_condition_table_info value)
        {
            missionRaceConditionTableInfo_ = value;
        }

        public game_cup_class_table_info GetCupClassTableInfo()
        {
            return cupClassTableInfo_;
        }

        public void SetCupClassTableInfo(game_cup_class_table_info value)
        {
            cupClassTableInfo_ = value;
        }

        public game_expert_cup_class_table_info GetExpertCupClassTableInfo()
        {
            return expertCupClassTableInfo_;
        }

        /// <summary>
        /// Sets the field that comes last in Size, Serialize and Deserialize; a new field placed
        /// after it must come last in all three.
        /// </summary>
        public void SetExpertCupClassTableInfo(game_expert_cup_class_table_info value)
        {
            expertCupClassTableInfo_ = value;
        }
    }
}
