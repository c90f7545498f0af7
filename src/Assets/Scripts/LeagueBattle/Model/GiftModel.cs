/*
 * Looks up a player's league battle ranking and lists the rewards for that rank. SetData must be
 * called first: it stores the ranking response and loads the reward table once, and the lookups
 * read both.
 */
using System.Collections.Generic;
using Packet;

namespace Assets.Scripts.LeagueBattle.Model
{
    public class GiftModel
    {
        Packet.LeagueBattleGetRankingPacketRes res;
        TerritoryWarRankData[] rankDatas;

        public GiftModel()
        {
        }

        public void SetData(Packet.LeagueBattleGetRankingPacketRes res)
        {
            if (rankDatas == null)
            {
                rankDatas = TeldatiaModuleManager.dataModule.LoadSourceData<TerritoryWarRankData>();
            }
            this.res = res;
        }

        public Packet.LeagueBattleRankData GetRankData(long leaderId)
        {
            // A linear search by leader partner id; the first match wins, and null means the
            // player is not ranked.
            foreach (var r in res.playerResultList)
            {
                if (r.leaderPartnerId == leaderId)
                {
                    return r;

                }
            }
            return null;
        }


        public string GetGiftString(long leaderId)
        {
            var rank = GetRankData(leaderId);
            if (rank == null)
            {
                return string.Empty;
            }

            var dataList = GetGift(rank);

            System.Text.StringBuilder str = new System.Text.StringBuilder();

            // Writes one line per reward, each ending in a newline, including the last.
            foreach (var data in dataList)
            {
                str.Append(GetString(data) + "\n");
            }

            return str.ToString();
        }

        public string GetString(TerritoryWarRankRewardData data)
        {
            return data.item.name + " " + data.amount;
        }

        public List<TerritoryWarRankRewardData> GetGift(LeagueBattleRankData rank)
        {
            List<TerritoryWarRankRewardData> datas = new List<TerritoryWarRankRewardData>();
            foreach (var r in rankDatas)
            {
                // Both bounds are inclusive, and each matching tier adds its items. For example,
                // rank 3 gets the items of both a 1 to 3 tier and a 3 to 5 tier.
                if (rank.rank >= r.rankStart && rank.rank <= r.rankEnd)
                {
                    datas.AddRange(r.itemGroup);
                }
            }
            return datas;
        }
    }
}
