/*
 * Keeps a map from short keys to game_item_info objects and implements IObjectBase on it,
 * following the same count-then-pairs layout as the other reward tables. Serialize writes a uint
 * count and each key with its nested item table, and Deserialize reads them back through
 * SetRewardTable with a new item table per key. All copying ends in MergeFrom, which stores
 * references, so copies share their game_item_info objects with the source.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	public class game_league_season_rank_reward_table_info : IObjectBase
{
		public game_league_season_rank_reward_table_info()
		{
		}
		public game_league_season_rank_reward_table_info(game_league_season_rank_reward_table_info from)
		{
			MergeFrom(from);
		}
		static private TypeInfo game_league_season_rank_reward_table_infoTypeInfo_ = new TypeInfo(45236735, 1, "tellalix.protocol.game_league_season_rank_reward_table_info");
		static public TypeInfo StaticTypeInfo()
		{
			return game_league_season_rank_reward_table_infoTypeInfo_;
		}
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		/// <summary>
		/// Unique short keys; a repeated set replaces the stored item table.
		/// </summary>
		private Dictionary<short, game_item_info> rewardTable_ = new Dictionary<short, game_item_info>();
		public IObjectBase NewInstance()
		{
			return new game_league_season_rank_reward_table_info();
		}
		public IObjectBase Clone()
		{
			return new game_league_season_rank_reward_table_info(this);
		}
		public void Clear()
		{
			rewardTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int size = 0;
			// Adds 4 for the count, 2 per key and each item table's nested size; two entries whose
			// item tables each hold one pair give 4 + 4 + 2 × 10 = 28.
			size += 4;
			size += 2 * rewardTable_.Count;
			foreach (KeyValuePair<short, game_item_info> item in rewardTable_)
			{
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_league_season_rank_reward_table_info)from);
		}
		public void CopyFrom(game_league_season_rank_reward_table_info from)
		{
			// Returns on self, since Clear would otherwise erase the source.
			if(from == this)
				return;
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_league_season_rank_reward_table_info)from);
		}
		public void MergeFrom(game_league_season_rank_reward_table_info from)
		{
			if(from == this)
				return;
			// Upserts by reference; keys only in this map stay.
			foreach (KeyValuePair<short, game_item_info> p in from.GetRewardTable())
			{
				SetRewardTable(p.Key, p.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint rewardTableCount = (uint) rewardTable_.Count;
			if(!Internal.Serialize(writer, rewardTableCount))
				return false;
			// The first failed write returns false, leaving partial output.
			foreach (KeyValuePair<short, game_item_info> item in rewardTable_)
			{
				if(!Internal.Serialize(writer, item.Key))
					return false;
				if(!Internal.Serialize(writer, item.Value))
					return false;
			}
			return true;
		}
		public bool Deserialize(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream);
			uint rewardTableCount = 0;
			if(!Internal.Deserialize(reader, out rewardTableCount))
				return false;
			// Decoded pairs are added to existing ones without clearing; a duplicate key keeps the
			// later value.
			for (uint i = 0; i < rewardTableCount; ++i)
			{
				short key;
				if(!Internal.Deserialize(reader, out key))
					return false;
				game_item_info value = new game_item_info();
				if(!Internal.Deserialize(reader, value))
					return false;
				SetRewardTable(key, value);
			}
			return true;
		}
		/// <summary>
		/// Returns the internal dictionary, not a copy.
		/// </summary>
		public Dictionary<short, game_item_info> GetRewardTable()
		{
			return rewardTable_;
		}
		public bool GetRewardTable(short key, out game_item_info value)
		{
			return rewardTable_.TryGetValue(key, out value);
		}
		public void SetRewardTable(short key, game_item_info value)
		{
			rewardTable_[key] = value;
		}
}
}
