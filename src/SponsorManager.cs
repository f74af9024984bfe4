using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Holds the loaded chain and sponsor mission lists used by the sponsor screens.
/// </summary>
public class SponsorManager : Singleton<SponsorManager>
{
    #region string ID

    public const string c_strSponsorName            = "ma_na_{0}";
    public const int c_nBigBallId                   = 101;

    #endregion
    #region Mission

    public List<BasicChainMission   > CMissionList  = new List<BasicChainMission>();
    public List<BasicSponsorMission > SMissionList  = new List<BasicSponsorMission>();
    public uint SeasonTermSec = 14 * 24 * 3600;  // 시즌 UI 2 주에 한번씩 갱신
    #endregion

    public bool m_bReqShowPopup                         = false;                                                        // 스폰서 요청 후 팝업 자동으로 띄우기
    public System.DateTime SeasonEndTime;                                                                               // 시즌 끝나는 시간

    /////////////////////////////////////////////////////////////////////////////
    #region Get

    // CMISSION
    public BasicChainMission GetCMission(int MissionId)
    {
        // Returns the first match only; duplicate mission ids after it are ignored.
        foreach( BasicChainMission mission in CMissionList.Where(prop => prop.mission_id == MissionId))
        {
            return mission;
        }

        return null;
    }

    // SMISSION
    public BasicSponsorMission GetSMission(int SponsorId)
    {
        foreach (BasicSponsorMission mission in SMissionList.Where(prop => prop.sponsor_id == SponsorId))
        {
            return mission;
        }

        return null;
    }

    // SMISSION INDEX : 스폰서 오픈 패킷 (Sponsor_Open_Ack) 에서 뺀 데이터는 인덱스로 넘어옴.
    public BasicSponsorMission GetSMissionIndex(int index)
    {
        if (index < SMissionList.Count)
            return SMissionList[index];

        return null;
    }

    #endregion
    #region Sort

    /// <summary>
    /// Comparison for sorting chain missions: status 2 goes last and status 1 goes first. When both
    /// have the same status they compare as equal.
    /// </summary>
    static public int SortByComplete(BasicChainMission A, BasicChainMission B)
    {
        if (A.status == 2) return B.status == 2 ? 0 : 1;                   // 완료 아닌데 okay 하면 맨뒤
        if (B.status == 2) return -1;

        if (A.status == 1) return B.status == 1 ? 0 : -1;  // A(change) > B
        if (B.status == 1) return 1;   // A < B(change)
        return 0;
    }
    #endregion

}
