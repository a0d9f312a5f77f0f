/*
 * Holds an answer made of a result code, an answer info, a money info and six more nested player
 * objects, and writes or reads them as one binary block in a fixed order. Every field after
 * result_ is a nested object that Size, Serialize and Deserialize hand to Internal one after
 * another. The order in those three methods is therefore the wire layout and must stay identical.
 * MergeFrom overwrites each field with the source's value, so this answer ends up sharing the
 * source's nested objects rather than holding copies. CopyFrom runs Clear before MergeFrom, and
 * Clone builds a fresh instance through the same MergeFrom path.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    /// <summary>
    /// Answer to gc_ls_player_table_req: the player's cars, cards, crew and crew team, and the player's stage
    /// tables (stageTableInfo by stage, stageCurTableInfo by race), which the login answer does not carry.
    /// </summary>
    public class gc_ls_player_table_ans : IObjectBase
    {
        /// <summary>
        /// Written first on the wire, ahead of every nested object, and copied by value on merge.
        /// </summary>
        private short result_;
        /// <summary>
        /// Each nested field starts as its own instance so Clear and Deserialize can work on it in
        /// place; a setter given null would make Clear throw.
        /// </summary>
        private player_answer_info answerInfo_ = new player_answer_info();
        private player_money_info moneyInfo_ = new player_money_info();
        private player_car_table_info carTableInfo_ = new player_car_table_info();
        private player_card_table_info cardTableInfo_ = new player_card_table_info();
        private player_crew_table_info crewTableInfo_ = new player_crew_table_info();
        private player_crew_set_info crewSetInfo_ = new player_crew_set_info();
        private player_stage_table_info stageTableInfo_ = new player_stage_table_info();
        private player_stage_current_table_info stageCurTableInfo_ = new player_stage_current_table_info();
        public gc_ls_player_table_ans()
        {
        }
        public gc_ls_player_table_ans(gc_ls_player_table_ans from)
        {
            // MergeFrom only assigns references, so the new answer shares all eight nested objects
            // with the source, and a table changed through one answer is changed in the other.
            MergeFrom(from);
        }

        private static TypeInfo gc_ls_player_table_ansTypeInfo_ = new TypeInfo(263322883,1,"tellalix.protocol.gc_ls_player_table_ans");
        public static TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_table_ansTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new gc_ls_player_table_ans();
        }

        public IObjectBase Clone()
        {
            // Only result_ ends up independent of the source; the eight nested objects are shared,
            // as in the copy constructor.
            return new gc_ls_player_table_ans(this);
        }

        /// <summary>
        /// Nested objects and tables are cleared in place rather than replaced.
        /// </summary>
        public void Clear()
        {
            // Because clearing happens in place, another answer that shares these objects through
            // MergeFrom or Clone sees them emptied as well.
            result_ = 0;
            answerInfo_.Clear();
            moneyInfo_.Clear();
            carTableInfo_.Clear();
            cardTableInfo_.Clear();
            crewTableInfo_.Clear();
            crewSetInfo_.Clear();
            stageTableInfo_.Clear();
            stageCurTableInfo_.Clear();
        }

        public bool Initialized()
        {
            // No field is required, so this never reports a missing value.
            return true;
        }

        public int Size()
        {
            // Sums the result code and the eight nested objects in the order Serialize writes
            // them; Internal supplies each nested object's own size.
            int size_ = 0;
            size_ += Internal.Size(result_);
            size_ += Internal.Size(answerInfo_);
            size_ += Internal.Size(moneyInfo_);
            size_ += Internal.Size(carTableInfo_);
            size_ += Internal.Size(cardTableInfo_);
            size_ += Internal.Size(crewTableInfo_);
            size_ += Internal.Size(crewSetInfo_);
            size_ += Internal.Size(stageTableInfo_);
            size_ += Internal.Size(stageCurTableInfo_);
            return size_;
        }

        public void CopyFrom(IObjectBase from)
        {
            // A message of any other type throws InvalidCastException at this cast.
            CopyFrom((gc_ls_player_table_ans)from);
        }

        public void CopyFrom(gc_ls_player_table_ans from)
        {
            // Returning early keeps Clear from emptying the very objects MergeFrom would then
            // assign back.
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // After Clear, MergeFrom swaps in the source's nested objects, so the objects just
            // cleared are no longer held by this answer.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_table_ans)from);
        }

        /// <summary>
        /// Nested objects are shared by reference with the source; table entries are upserted.
        /// </summary>
        public void MergeFrom(gc_ls_player_table_ans from)
        {
            // Every step below is a plain reassignment, so a self-merge would change nothing.
            if( System.Object.ReferenceEquals(from, this) )
                return;

            // Each field is replaced, never combined: a source with an empty car table leaves this
            // answer sharing that empty table.
            SetResult(from.GetResult());
            SetAnswerInfo(from.GetAnswerInfo());
            SetMoneyInfo(from.GetMoneyInfo());
            SetCarTableInfo(from.GetCarTableInfo());
            SetCardTableInfo(from.GetCardTableInfo());
            SetCrewTableInfo(from.GetCrewTableInfo());
            SetCrewSetInfo(from.GetCrewSetInfo());
            SetStageTableInfo(from.GetStageTableInfo());
            SetStageCurTableInfo(from.GetStageCurTableInfo());
        }

        public bool Serialize(Stream stream)
        {
            // Writes the result code first, then each nested object; stopping at the first false
            // leaves the earlier fields already written.
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            if( !Internal.Serialize(binaryWriter, result_) )
                return false;
            if( !Internal.Serialize(binaryWriter, answerInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, moneyInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, carTableInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, cardTableInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, crewTableInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, crewSetInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, stageTableInfo_) )
                return false;
            if( !Internal.Serialize(binaryWriter, stageCurTableInfo_) )
                return false;

            return true;
        }

        /// <summary>
        /// Nested objects are read in place; stops with false at the first field that fails.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            // Nothing is cleared beforehand. If a read fails, the fields before it hold new values
            // while the later ones keep their old values.
            BinaryReader binaryReader = new BinaryReader(stream);

            if( !Internal.Deserialize(binaryReader, out result_) )
                return false;
            if( !Internal.Deserialize(binaryReader, answerInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, moneyInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, carTableInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, cardTableInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, crewTableInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, crewSetInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, stageTableInfo_) )
                return false;
            if( !Internal.Deserialize(binaryReader, stageCurTableInfo_) )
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
            // Getters return the live nested object, so edits made through them change what
            // Serialize writes.
            return answerInfo_;
        }

        public void SetAnswerInfo(player_answer_info value)
        {
            // Setters store the reference as given without copying, and this answer stops using
            // the previous object.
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

        public player_car_table_info GetCarTableInfo()
        {
            return carTableInfo_;
        }

        public void SetCarTableInfo(player_car_table_info value)
        {
            carTableInfo_ = value;
        }

        public player_card_table_info GetCardTableInfo()
        {
            return cardTableInfo_;
        }

        public void SetCardTableInfo(player_card_table_info value)
        {
            cardTableInfo_ = value;
        }

        public player_crew_table_info GetCrewTableInfo()
        {
            return crewTableInfo_;
        }

        public void SetCrewTableInfo(player_crew_table_info value)
        {
            crewTableInfo_ = value;
        }

        public player_crew_set_info GetCrewSetInfo()
        {
            return crewSetInfo_;
        }

        public void SetCrewSetInfo(player_crew_set_info value)
        {
            crewSetInfo_ = value;
        }

        public player_stage_table_info GetStageTableInfo()
        {
            return stageTableInfo_;
        }

        public void SetStageTableInfo(player_stage_table_info value)
        {
            stageTableInfo_ = value;
        }

        public player_stage_current_table_info GetStageCurTableInfo()
        {
            return stageCurTableInfo_;
        }

        public void SetStageCurTableInfo(player_stage_current_table_info value)
        {
            stageCurTableInfo_ = value;
        }
    }
}
