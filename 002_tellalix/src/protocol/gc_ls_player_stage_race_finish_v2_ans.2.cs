/*
 * Carries a race-finish answer made of a short result code and twelve sub-messages, each kept in
 * its own field and written and read in one fixed order. The default constructor gives every
 * sub-message field an empty object, so Clear, Size, Serialize and Deserialize can reach into them
 * without null checks. MergeFrom and the setters store the given sub-message objects themselves,
 * so messages linked that way share them. The copy constructor and Clone instead go through a
 * serialize-then-deserialize round trip, which yields separate objects. Deserialize hands the
 * existing sub-message objects to Internal to be filled, so they must be allocated before it runs.
 */
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    //LS system을 통해서 결승을 했을 때 내려 주는 메시지 (_v2가 붙은 이유는 현재 동작하는 gc_ls_player_stage_race_finish_ans가 이미 다른 구조체를 가지고 있기 때문에 부득이 _v2를 붙임)
    public class gc_ls_player_stage_race_finish_v2_ans : IObjectBase
    {
        /// <summary>
        /// Every sub-message starts as a fresh empty object. result_ keeps its default of 0.
        /// </summary>
        public gc_ls_player_stage_race_finish_v2_ans() 
        {
            answerInfo_ = new player_answer_info();
            levelInfo_ = new player_level_info();
            moneyInfo_ = new player_money_info();
            carTableInfo_ = new player_car_table_info();
            rewardCarTableInfo_ = new player_car_table_info();
            cardTableInfo_ = new player_card_table_info();
            stageTableInfo_ = new player_stage_table_info();
            stageCurTableInfo_ = new player_stage_current_table_info();
            topRankTableInfo_ = new player_world_rank_table_info();
            surroundRankTableInfo_ = new player_world_rank_table_info();
            dailyQuestTableInfo_ = new player_daily_quest_table_info();
            limitedItemInfo_ = new game_limited_item_info();
        }
        /// <summary>
        /// This copy constructor writes the source out and reads it back into fresh sub-messages,
        /// so the two copies share no objects.
        /// </summary>
        public gc_ls_player_stage_race_finish_v2_ans(gc_ls_player_stage_race_finish_v2_ans from) : this()
        {
            // The chain to the default constructor is what allocates the sub-messages that
            // Deserialize fills. Without it, every field would still be null when the read starts.
            MemoryStream buffer = new MemoryStream();
            from.Serialize(buffer);
            // The stream is rewound after writing so Deserialize starts at the first byte
            // Serialize wrote, not at the end.
            buffer.Position = 0;
            Deserialize(buffer);
        }

        /// <summary>
        /// One static TypeInfo is shared by all instances. RuntimeTypeInfo returns that same
        /// object, so it is the same for a clone and its source.
        /// </summary>
        private static TypeInfo gc_ls_player_stage_race_finish_v2_ansTypeInfo_ = new TypeInfo(105698035, 1, "tellalix.protocol.gc_ls_player_stage_race_finish_v2_ans");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_stage_race_finish_v2_ansTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new gc_ls_player_stage_race_finish_v2_ans();
        }

        public IObjectBase Clone()
        {
            // Through the copy constructor's round trip, the clone holds its own sub-message
            // objects, and changes to it do not reach this message.
            return new gc_ls_player_stage_race_finish_v2_ans(this);
        }

        public void Clear()
        {
            // Each sub-message is emptied in place rather than replaced. A message that took these
            // same objects through MergeFrom or a setter sees them emptied as well.
            result_ = 0;
            answerInfo_.Clear();
            levelInfo_.Clear();
            moneyInfo_.Clear();
            carTableInfo_.Clear();
            rewardCarTableInfo_.Clear();
            cardTableInfo_.Clear();
            stageTableInfo_.Clear();
            stageCurTableInfo_.Clear();
            topRankTableInfo_.Clear();
            surroundRankTableInfo_.Clear();
            dailyQuestTableInfo_.Clear();
            limitedItemInfo_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int ret = 0;
            // Size adds up Internal's size for each field, in the same order Serialize writes
            // them.
            ret += Internal.Size(this.result_);
            ret += Internal.Size(this.answerInfo_);
            ret += Internal.Size(this.levelInfo_);
            ret += Internal.Size(this.moneyInfo_);
            ret += Internal.Size(this.carTableInfo_);
            ret += Internal.Size(this.rewardCarTableInfo_);
            ret += Internal.Size(this.cardTableInfo_);
            ret += Internal.Size(this.stageTableInfo_);
            ret += Internal.Size(this.stageCurTableInfo_);
            ret += Internal.Size(this.topRankTableInfo_);
            ret += Internal.Size(this.surroundRankTableInfo_);
            ret += Internal.Size(this.dailyQuestTableInfo_);
            ret += Internal.Size(this.limitedItemInfo_);
            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            this.CopyFrom((gc_ls_player_stage_race_finish_v2_ans)from);
        }

        public void CopyFrom(gc_ls_player_stage_race_finish_v2_ans from)
        {
            // Without this guard, copying a message onto itself would Clear it first and then
            // merge from the now-empty fields, losing everything.
            if (from == this) return;

            this.Clear();
            // After Clear, MergeFrom points every field at from's objects, so the sub-messages
            // just emptied are dropped from this message.
            this.MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_stage_race_finish_v2_ans)from);
        }

        public void MergeFrom(gc_ls_player_stage_race_finish_v2_ans from)
        {
            if (from == this) return;

            // Merging replaces each field outright instead of combining contents. result_ is
            // overwritten and every sub-message field is set to from's object, so later edits
            // through either message show in both.
            this.SetResult(from.GetResult());
            this.SetAnswerInfo(from.GetAnswerInfo());
            this.SetLevelInfo(from.GetLevelInfo());
            this.SetMoneyInfo(from.GetMoneyInfo());
            this.SetCarTableInfo(from.GetCarTableInfo());
            this.SetRewardCarTableInfo(from.GetRewardCarTableInfo());
            this.SetCardTableInfo(from.GetCardTableInfo());
            this.SetStageTableInfo(from.GetStageTableInfo());
            this.SetStageCurTableInfo(from.GetStageCurTableInfo());
            this.SetTopRankTableInfo(from.GetTopRankTableInfo());
            this.SetSurroundRankTableInfo(from.GetSurroundRankTableInfo());
            this.SetDailyQuestTableInfo(from.GetDailyQuestTableInfo());
            this.SetLimitedItemInfo(from.GetLimitedItemInfo());
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            // Fields are written in a fixed order that Deserialize and Size follow. Moving any one
            // of them breaks the layout the other side reads.
            if (Internal.Serialize(writer, this.result_) == false)
                return false;
            // Each step stops at the first failure and returns false. Fields written before it
            // stay in the stream.
            if (Internal.Serialize(writer, this.answerInfo_) == false)
                return false;
            if (Internal.Serialize(writer, this.levelInfo_) == false)
                return false;
            if (Internal.Serialize(writer, this.moneyInfo_) == false)
                return false;
            if (Internal.Serialize(writer, this.carTableInfo_) == false)
                return false;
            if (Internal.Serialize(writer, this.rewardCarTableInfo_) == false)
                return false;
            if (Internal.Serialize(writer, this.cardTableInfo_) == false)
                return false;
            if (Internal.Serialize(writer, this.stageTableInfo_) == false)
                return false;
            if (Internal.Serialize(writer, this.stageCurTableInfo_) == false)
                return false;
            if (Internal.Serialize(writer, this.topRankTableInfo_) == false)
                return false;
            if (Internal.Serialize(writer, this.surroundRankTableInfo_) == false)
                return false;
            if (Internal.Serialize(writer, this.dailyQuestTableInfo_) == false)
                return false;
            if (Internal.Serialize(writer, this.limitedItemInfo_) == false)
                return false;
            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);

            // result_ is read through out, while each sub-message after it is passed in as an
            // existing object to be filled. A failure returns false at once, leaving the fields
            // already read updated and the rest as they were.
            if (Internal.Deserialize(reader, out this.result_) == false)
                return false;
            if (Internal.Deserialize(reader, this.answerInfo_) == false)
                return false;
            if (Internal.Deserialize(reader, this.levelInfo_) == false)
                return false;
            if (Internal.Deserialize(reader, this.moneyInfo_) == false)
                return false;
            if (Internal.Deserialize(reader, this.carTableInfo_) == false)
                return false;
            if (Internal.Deserialize(reader, this.rewardCarTableInfo_) == false)
                return false;
            if (Internal.Deserialize(reader, this.cardTableInfo_) == false)
                return false;
            if (Internal.Deserialize(reader, this.stageTableInfo_) == false)
                return false;
            if (Internal.Deserialize(reader, this.stageCurTableInfo_) == false)
                return false;
            if (Internal.Deserialize(reader, this.topRankTableInfo_) == false)
                return false;
            if (Internal.Deserialize(reader, this.surroundRankTableInfo_) == false)
                return false;
            if (Internal.Deserialize(reader, this.dailyQuestTableInfo_) == false)
                return false;
            if (Internal.Deserialize(reader, this.limitedItemInfo_) == false)
                return false;
            return true;
        }

        public short GetResult()
        {
            return this.result_;
        }

        public void SetResult( short value)
        {
            this.result_ = value;
        }

        /// <summary>
        /// Getters return the held sub-message itself, not a copy, so changes made through it alter
        /// this message.
        /// </summary>
        public player_answer_info GetAnswerInfo()
        {
            return this.answerInfo_;
        }

        public void SetAnswerInfo(player_answer_info value)
        {
            // Setters store the given reference. Passing null makes the next Clear throw when it
            // calls Clear on that field.
            this.answerInfo_ = value;
        }

        public player_level_info GetLevelInfo()
        {
            return this.levelInfo_;
        }

        public void SetLevelInfo(player_level_info value)
        {
            this.levelInfo_ = value;
        }

        public player_money_info GetMoneyInfo()
        {
            return this.moneyInfo_;
        }

        public void SetMoneyInfo(player_money_info value)
        {
            this.moneyInfo_ = value;
        }

        public player_car_table_info GetCarTableInfo()
        {
            return this.carTableInfo_;
        }

        public void SetCarTableInfo(player_car_table_info value)
        {
            this.carTableInfo_ = value;
        }

        /// <summary>
        /// This field has the same type as the car table but is a separate field, written right
        /// after it.
        /// </summary>
        public player_car_table_info GetRewardCarTableInfo()
        {
            return this.rewardCarTableInfo_;
        }

        public void SetRewardCarTableInfo(player_car_table_info value)
        {
            this.rewardCarTableInfo_ = value;
        }

        public player_card_table_info GetCardTableInfo()
        {
            return this.cardTableInfo_;
        }

        public void SetCardTableInfo(player_card_table_info value)
        {
            this.cardTableInfo_ = value;
        }

        public player_stage_table_info GetStageTableInfo()
        {
            return this.stageTableInfo_;
        }

        public void SetStageTableInfo(player_stage_table_info value)
        {
            this.stageTableInfo_ = value;
        }

        public player_stage_current_table_info GetStageCurTableInfo()
        {
            return this.stageCurTableInfo_;
        }

        public void SetStageCurTableInfo(player_stage_current_table_info value)
        {
            this.stageCurTableInfo_ = value;
        }

        /// <summary>
        /// The top and surround rank tables share one type but are separate fields. Serialize
        /// writes top first.
        /// </summary>
        public player_world_rank_table_info GetTopRankTableInfo()
        {
            return this.topRankTableInfo_;
        }

        public void SetTopRankTableInfo(player_world_rank_table_info value)
        {
            this.topRankTableInfo_ = value;
        }

        public player_world_rank_table_info GetSurroundRankTableInfo()
        {
            return this.surroundRankTableInfo_;
        }

        public void SetSurroundRankTableInfo(player_world_rank_table_info value)
        {
            this.surroundRankTableInfo_ = value;
        }

        public player_daily_quest_table_info GetDailyQuestTableInfo()
        {
            return this.dailyQuestTableInfo_;
        }

        public void SetDailyQuestTableInfo(player_daily_quest_table_info value)
        {
            this.dailyQuestTableInfo_ = value;
        }

        public game_limited_item_info GetLimitedItemInfo()
        {
            return this.limitedItemInfo_;
        }

        public void SetLimitedItemInfo(game_limited_item_info value)
        {
            this.limitedItemInfo_ = value;
        }

        /// <summary>
        /// Clear resets result_ to 0, the same value a new instance starts with.
        /// </summary>
        private short result_;

        // New table info : answer logic 에 필요한 테이블들은 여기에서 받음
        private player_answer_info answerInfo_;
        private player_level_info levelInfo_;
        private player_money_info moneyInfo_;
        private player_car_table_info carTableInfo_;
        private player_car_table_info rewardCarTableInfo_;
        private player_card_table_info cardTableInfo_;
        private player_stage_table_info stageTableInfo_;
        private player_stage_current_table_info stageCurTableInfo_;
        private player_world_rank_table_info topRankTableInfo_;
        private player_world_rank_table_info surroundRankTableInfo_;
        private player_daily_quest_table_info dailyQuestTableInfo_;
        private game_limited_item_info limitedItemInfo_;
    }
}
