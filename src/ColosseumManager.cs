/*
 * Holds the player's colosseum state. SetColosseumInfo copies an info message into the properties,
 * reads the friend ranking records attached to it from the network receive buffer, sorts them and
 * resets the season timers. The other helpers classify ranks and find the player's place among
 * friends from that stored data.
 */
using System;
using System.Collections.Generic;
using Network;

public class ColosseumManager : Singleton<ColosseumManager>
{
    /// <summary>
    /// Filled by SetColosseumInfo from the message's Rank field.
    /// </summary>
    public BasicColosseumRank[] arRankList = new BasicColosseumRank[5];
    public List<BasicColosseumRank> arFriendRankList = new List<BasicColosseumRank>();

	public const int c_nRateRank = 50;
	public const int c_nNORRewardGP = 1;
	public const int c_nCHAMPRewardGP = 3;
	public const int c_nValidEnterLevel = 8;
	const int c_nRemainDays = 7;

	public int Rank { get; set; }
	public int Match { get; set; }
	public int Score { get; set; }

	public int BattleMatchId { get; set; }
	public bool BattleChamp { get; set; }
	public int BattleChampMatchId { get; set; }

	public int ChampMatch { get; set; }
	public int ChampMatchLv { get; set; }

	public int HighMatch { get; set; }
	public int HighScore { get; set; }

	public int Season { get; set; }

	public int MaxList { get; set; }
	public int FreeReset { get; set; }

	public SC_ColosseumComplete CompleteMsg { get; set; }
	public int RewardType { get; set; }
	public int FriendCount { get; set; }

	public eCOLOSSEUM ChampType
	{
		get
		{
			// 1 when ChampMatch is nonzero, otherwise 0.
			return (eCOLOSSEUM)((ChampMatch != 0) ? 1 : 0);
		}
	}

    public DateTime EndSeason { get; set; }
    public TimeSpan DisTimeSpan { get; set; }

    public int TotalRemainMinutes { get; set; }
    public int RemainMinutes { get; set; }
    
    public void SetColosseumInfo(SC_ColosseumInfo InfoMsg, int attachedInfoStartOffset)
    {
        arFriendRankList.Clear();

        Rank = InfoMsg.now_rank;
        Match = InfoMsg.now_match;
        Score = InfoMsg.now_score;

        ChampMatch = InfoMsg.isChamp;
        ChampMatchLv = InfoMsg.champ_lv;

        HighMatch = InfoMsg.high_match;
        HighScore = InfoMsg.high_score;
        Season = InfoMsg.season;

        MaxList = InfoMsg.max_list;
        FreeReset = InfoMsg.free_reset;

        CNetConverter.ArrayMemCopy(InfoMsg.Rank, arRankList);

        RewardType = InfoMsg.reward_type;
        FriendCount = InfoMsg.friend_rank_count;

        int nSize = CNetConverter.GetSize<BasicColosseumRank>();
        // Friend records follow the message in RecvBuf, each nSize bytes long, so record i starts
        // at attachedInfoStartOffset + i * nSize. With a 40-byte record, record 2 starts 80 bytes
        // after the offset.
        for (int i = 0; i < FriendCount; ++i)
        {
            BasicColosseumRank rankData = CNetConverter.ByteArrayToObject<BasicColosseumRank>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + i * nSize);
            arFriendRankList.Add(rankData);
        }

        arFriendRankList.Sort(SortFriendRank);

        // Seven days are 7 × 24 × 60 = 10080 minutes.
        TotalRemainMinutes = c_nRemainDays * 24 * 60; //7일
        SetRemainMinutes();
    }

    int SortFriendRank(BasicColosseumRank RankA, BasicColosseumRank RankB)
    {
        // Orders by higher match first, then by higher score, and returns 0 when both are equal.
        if (RankA.match > RankB.match)
            return -1;

        if (RankA.match < RankB.match)
            return 1;

        if (RankA.score > RankB.score)
            return -1;

        if (RankA.score < RankB.score)
            return 1;

        return 0;
    }

    public void SetRemainMinutes()
    {
        // Whole minutes until EndSeason, truncated toward zero and negative once the season end
        // has passed.
        DisTimeSpan = EndSeason - DateTime.Now;
        RemainMinutes = (int)DisTimeSpan.TotalMinutes;
    }

    public bool IsHighRank(int nRank)
    {
        // Only ranks 1 to 3 count as high.
        switch (nRank)
        {
            case 1:     //1등

            case 2:     //2등                
            
            case 3:     //3등                
                
                return true;
                
            default:    //아님
                return false;
        }
    }

	public bool IsRateHighRank(int nRank)
	{
		// Any rank of 50 or below passes, including 0 and negative values.
		return nRank <= c_nRateRank;
	}

	public int GetMyFriendRank() 
    {
        // Returns the zero-based position of the player's entry in the sorted friend list. 0 is
        // also returned when no entry has the player's handle.
        for (int nCount = 0; nCount < arFriendRankList.Count; ++nCount)
        {
            if (arFriendRankList[nCount].sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
            {
                return nCount;
            }
        }

        return 0;
    }    
}
