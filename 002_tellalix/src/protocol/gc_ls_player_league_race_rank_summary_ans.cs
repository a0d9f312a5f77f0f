/*
 * Moves a reply made of a short result code and five nested protocol objects (answer, money,
 * league, league rank table and league race table) to and from a stream. Size, Serialize and
 * Deserialize each visit result_ first and then the nested objects in one fixed order, which
 * defines the wire layout. Every copy path goes through MergeFrom, which copies result_ by value
 * but takes the nested objects by reference. Copies therefore share those objects, and Clear or
 * Deserialize on one message reaches the others.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    /// <summary>
    /// League summary answer: result, answer info (league_progress), money info, the player's league info, the league rank table and the league's races by race number.
    /// </summary>
    public class gc_ls_player_league_race_rank_summary_ans : IObjectBase
    {
        /// <summary>
        /// result_ is the only value field: Clear sets it to 0 and MergeFrom copies it, while the
        /// nested objects below are cleared in place or shared.
        /// </summary>
        private short result_;
        private player_answer_info answerInfo_ = new player_answer_info();
        private player_money_info moneyInfo_ = new player_money_info();
        private player_league_info leagueInfo_ = new player_league_info();
        private player_league_rank_table_info rankTableInfo_ = new player_league_rank_table_info();
        private game_league_race_table_info raceTableInfo_ = new game_league_race_table_info();
        public gc_ls_player_league_race_rank_summary_ans()
        {
        }
        public gc_ls_player_league_race_rank_summary_ans(gc_ls_player_league_race_rank_summary_ans from)
        {
            // The new message shares the five nested objects with from, and only result_ is its
            // own copy.
            MergeFrom(from);
        }

        /// <summary>
        /// There is a single static TypeInfo for the class, and StaticTypeInfo and RuntimeTypeInfo
        /// both return it.
        /// </summary>
        private static TypeInfo gc_ls_player_league_race_rank_summary_ansTypeInfo_ = new TypeInfo(120857427,1,"tellalix.protocol.gc_ls_player_league_race_rank_summary_ans");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_league_race_rank_summary_ansTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        /// <summary>
        /// The result has fresh empty nested objects, unlike Clone, whose result shares them with
        /// this message.
        /// </summary>
        public IObjectBase NewInstance()
        {
            return new gc_ls_player_league_race_rank_summary_ans();
        }

        public IObjectBase Clone()
        {
            return new gc_ls_player_league_race_rank_summary_ans(this);
        }

        /// <summary>
        /// Sets result_ to 0 and empties each nested object in place, so a message sharing those
        /// objects through Clone or MergeFrom is emptied as well.
        /// </summary>
        public void Clear()
        {
            result_ = 0;
            answerInfo_.Clear();
            moneyInfo_.Clear();
            leagueInfo_.Clear();
            rankTableInfo_.Clear();
            raceTableInfo_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int size_ = 0;
            // The sum covers the same fields that Serialize writes, in the same order, so a field
            // added to one of Size, Serialize or Deserialize must be added to all three.
            size_ += Internal.Size(result_);
            size_ += Internal.Size(answerInfo_);
            size_ += Internal.Size(moneyInfo_);
            size_ += Internal.Size(leagueInfo_);
            size_ += Internal.Size(rankTableInfo_);
            size_ += Internal.Size(raceTableInfo_);
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((gc_ls_player_league_race_rank_summary_ans)from);
        }

        public void CopyFrom(gc_ls_player_league_race_rank_summary_ans from)
        {
            // CopyFrom onto itself would otherwise clear the data it is about to copy.
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // A null from passes the reference check, so Clear has already emptied this message by
            // the time MergeFrom throws.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_league_race_rank_summary_ans)from);
        }

        public void MergeFrom(gc_ls_player_league_race_rank_summary_ans from)
        {
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // result_ is copied by value, and the nested objects that follow become the same
            // objects that from holds.
            SetResult(from.GetResult());
            SetAnswerInfo(from.GetAnswerInfo());
            SetMoneyInfo(from.GetMoneyInfo());
            SetLeagueInfo(from.GetLeagueInfo());
            SetRankTableInfo(from.GetRankTableInfo());
            SetRaceTableInfo(from.GetRaceTableInfo());
        }

        public bool Serialize(Stream stream)
        {
            // The writer is not disposed, since that would close the stream the caller still uses.
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            if( !Internal.Serialize(binaryWriter, result_) )
                return false;
            if( !Internal.Serialize(binaryWriter, answerInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, moneyInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, leagueInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, rankTableInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, raceTableInfo_) )
                return false;

            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader binaryReader = new BinaryReader(stream);

            // Because the parameter is out, result_ is overwritten even when this read returns
            // false.
            if( !Internal.Deserialize(binaryReader, out result_) )
                return false;
            // Nested objects are filled in place, so a failure from here on leaves a new result_
            // beside partly updated nested data.
            if( !Internal.Deserialize(binaryReader, answerInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, moneyInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, leagueInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, rankTableInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, raceTableInfo_) )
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
            // This returns the live object, so edits through it show up in this message and in any
            // message sharing it.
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

        public player_league_info GetLeagueInfo()
        {
            return leagueInfo_;
        }

        public void SetLeagueInfo(player_league_info value)
        {
            leagueInfo_ = value;
        }

        public player_league_rank_table_info GetRankTableInfo()
        {
            return rankTableInfo_;
        }

        public void SetRankTableInfo(player_league_rank_table_info value)
        {
            rankTableInfo_ = value;
        }

        public game_league_race_table_info GetRaceTableInfo()
        {
            return raceTableInfo_;
        }

        public void SetRaceTableInfo(game_league_race_table_info value)
        {
            // The reference is stored as given, with no null check, and a null here makes Clear
            // throw NullReferenceException.
            raceTableInfo_ = value;
        }
    }
}
