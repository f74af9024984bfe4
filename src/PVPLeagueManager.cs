/*
 * Holds the player's PvP league state received from the server and derives display values from it.
 * The Set* methods copy server messages into the score fields, the 16-slot bracket, the opponent
 * team and the current ranking page. UI classes read these fields and use helpers that map a score
 * to a league through the DB reward thresholds, a league to an icon sprite and text key, and a
 * stage number to its label. List8, List4 and List2 hold the slot indices still in each round, and
 * the slot helpers translate a position within a round into a slot index. The last saved league is
 * kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVPLeagueManager : Singleton<PVPLeagueManager>
{
    /// <summary>
    /// Formation index of the PvP team; PVPAceCard reads the same formation with a literal 5.
    /// </summary>
    public const int c_nPVPTeamIndex = 5;
    public const int c_nValidEnterLevel = 10;				//PVP 참여가능 레벨
    public const int c_nNeedEnterBP = 10;                   //PVP 참여시 BP
    public const int c_nPVPSupportIndex = 10;               //PVP 서포트 인덱스
    public const int c_nRechargeGlobeCrystal = 10;          //10포인트당 크리스탈 1개

    /// <summary>
    /// Row indices into the DB PvP reward table. GetLeague compares a score against each row's
    /// Pr_require, highest league first.
    /// </summary>
    public const int c_nDB_GALAXYIndex = 6;                 //DB 상 은하연맹 인덱스
    public const int c_nDB_CHAMPIONSIndex = 5;              //DB 상 챔피언 인덱스
    public const int c_nDB_DIAMONDIndex = 4;                //DB 상 다이아 인덱스
    public const int c_nDB_PLATINUMIndex = 3;               //DB 상 플래티늄 인덱스
    public const int c_nDB_GOLDIndex = 2;                   //DB 상 골드 인덱스
    public const int c_nDB_SILVERIndex = 1;                  //DB 상 실버 인덱스
    public const int c_nDB_BRONZEIndex = 0;                 //DB 상 브론즈 인덱스

    /// <summary>
    /// PlayerPrefs key written by SaveLeague and read by PrevEnterLeague.
    /// </summary>
    public const string c_SaveLeague = "PrevLeague";        
    
    private long m_nSupportCardID = 0;

    public PVPLeagueManager()
    {
        // Both start at -1, a value that matches none of the stages 1, 2, 4, 8 and 16 used
        // elsewhere.
        PrevEnterScore = -1;
        PrevEnterStage = -1;
    }

    //서버로 부터 받아오는 정보   
    //나의 점수, 공식적으로 참여가능한 인원 정보
    //현재 삭제되는 부분은 서버에서 처리해서 준다.    
    public long PVPScore { get; set; }                      //나의 점수
    public byte NowStage { get; set; }                      //현재 단계
    public byte LeagueResult { get; set; }                  //리그 승패
    public byte LeagueCK { get; set; }                      //리그 보상 수령 여부 0이 수령 1이 미수령
    public uint RemainResetTime { get; set; }               //리셋 시간 0일때 무료 리셋 시간이 남아있으면 유료리셋
    
    /// <summary>
    /// Eleven entries filled from the match target message. SetPVPTargetInfo then patches empty
    /// ones among the first ten.
    /// </summary>
    public InvenCard[] TargetTeam = new InvenCard[11];             //전투 상대방 팀 정보 
    public byte TargetAceIndex { get; set; }                //전투 상대방의 에이스 인덱스

    public long SupportCardID
    {
        get { return m_nSupportCardID; }
        set { m_nSupportCardID = value; }
    }              //서포트 카드 정보
    /// <summary>
    /// Looked up in the inventory on every read, so it always follows the current SupportCardID.
    /// </summary>
    public InvenCard PVPSupportCard
    {
        get
        {
            return Inventory.Instance.GetCard(SupportCardID);            
        }
    }

    public InvenCard PVPAceCard
    {
        get
        {
            return TeamFormationManager.Instance.GetFormation(5).Ace;
        }
    }

    public SC_GalaxyMatchComplete MatchCompleteMsg { get; set; }                                //한 경기 끝
    public SC_GalaxyLeagueComplete LeagueCompleteMsg { get; set; }                                           //최종 리그 보상
    public SC_GalaxyAwayReward AwayRewardMsg { get; set; }                                                //자리비움 보상

    /// <summary>
    /// SetPVPLeagueInfo writes each field into the existing elements and never allocates new ones.
    /// </summary>
    public GalaxySlot[] SlotList = new GalaxySlot[16];      //한 리그에 참가중인 유저 리스트 
    /// <summary>
    /// The round lists hold indices into SlotList in ascending slot order, not positions in the
    /// bracket.
    /// </summary>
    public List<int> List8 = new List<int>();                                                               //8강 유저 리스트    
    public List<int> List4 = new List<int>();                                                              //4강 유저 리스트
    public List<int> List2 = new List<int>();                                                               //2강 유저 리스트

    /// <summary>
    /// One entry per row on a ranking page. SetCurrentPageRank overwrites them in place.
    /// </summary>
    public GalaxyRank[] PageRanker = new GalaxyRank[5];                 // page 유저 리스트

    public ePVPLEAGUE PVPLeague                                         //유저의 PVP 등급
    {
        get
        {
            return GetLeague((int)PVPScore);
        }
    }

    public bool LeagueEnd                                               //리그가 끝났는지 여부
    {
        // True after winning the final (stage 1 with result 1) or on elimination (result 2) at any
        // stage.
        get
        {            
            if (NowStage == 1 && LeagueResult == 1)               //우승
            {
                return true;
            }

            if(LeagueResult == 2)                                 //탈락
            {
                return true;
            }

            return false;
        }
    }

    public bool LeagueComplete { get; set; }                    //리그가 완전히 끝남

    public bool AwayReward { get; set; }                        //자리비움 보상이 있는지

    public bool VaildLeagueReward                               //보상 수령할 수 있는지 
    {
        get
        {           
            if (LeagueCK == 0)
                return true;

            return false;
        }
    }

    public int NowLeagueFloor                                       //현재 몇강 인지 UI 구분하기 위해서
    {
        // Stage 16 and any unlisted stage give 0, 8 gives 1, 4 gives 2, and both the final (2) and
        // the win (1) give 3.
        get
        {
            if(NowStage == 2 || NowStage == 1)
            {
                return 3;
            }
            else if(NowStage == 4)
            {
                return 2;
            }
            else if(NowStage == 8)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    public long PrevEnterScore { get; set; }                            //내가 예전에 들어왔던 리그의 PVP 점수

    public int PrevEnterStage { get; set; }                             //내가 예전에 들어왔던 리그의 단계

    public int PrevEnterLeague                                                 //저장된 이전     
    {
        get
        {
            // PlayerPrefs.GetInt returns 0 when the key has never been saved, so this reads 0
            // until SaveLeague is called.
            return PlayerPrefs.GetInt(c_SaveLeague);
        }
    }

    public int UserRank { get; set; }                                   //RankMsg에서 utc_type에 해당하는 my_rank

    ///////////////////////////////////
    //외부에서 호출되는 함수
    ///////////////////////////////////

    public void SetPVPLeagueInfo(SC_GalaxyInfo InfoMsg)
    {
        // Scalar state is copied as sent, then the three round lists are rebuilt from scratch out
        // of the new slot data.
        PVPScore = InfoMsg.pvp_score;
        NowStage = InfoMsg.now_league;
        LeagueResult = InfoMsg.league_result;
        LeagueCK = InfoMsg.league_ck;
        RemainResetTime = InfoMsg.remain_reset_time;

        Debug.Log(string.Format("PVP Score is {0}", PVPScore));
        
        List8.Clear();
        List4.Clear();
        List2.Clear();

        //유저 리스트 갱신           
        for (int i = 0; i < InfoMsg.slot.Length; ++ i)
        {            
            // Slot i of the message goes into SlotList[i], so the message must have no more than
            // 16 slots.
            SlotList[i].sid = InfoMsg.slot[i].sid;
            SlotList[i].card_id = InfoMsg.slot[i].card_id;
            SlotList[i].final_league = InfoMsg.slot[i].final_league;
            SlotList[i].slot_index = InfoMsg.slot[i].slot_index;
            SlotList[i].nickname = InfoMsg.slot[i].nickname;
            SlotList[i].country = InfoMsg.slot[i].country;

            // A slot goes into a round list when its final_league is at most that round:
            // final_league 4 puts it in List8 and List4 but not List2. The player's own slot is
            // added to all three whatever its final_league, so the player always appears in every
            // round list.
            if (SlotList[i].final_league <= 8 || SlotList[i].sid == PlayerAssetManager.Instance.AssetInfo.UserHandle)
            {
                List8.Add(i);                
            }

            if (SlotList[i].final_league <= 4 || SlotList[i].sid == PlayerAssetManager.Instance.AssetInfo.UserHandle)
            {
                List4.Add(i);                
            }

            if (SlotList[i].final_league <= 2 || SlotList[i].sid == PlayerAssetManager.Instance.AssetInfo.UserHandle)
            {
                List2.Add(i);                
            }
        }
    }

    public void SetPVPTargetInfo(SC_GalaxyMatchTarget TargetInfoMsg)
    {
        // Copies the ace index and the cards, then replaces any empty card among the first ten
        // with a generated extra. The message must carry at least ten cards, or the empty-check
        // below reads a null entry.
        TargetAceIndex = TargetInfoMsg.target_ace_index;

        for (int i = 0; i < TargetInfoMsg.Card.Length; ++i)
        {
            TargetTeam[i] = new InvenCard(ref TargetInfoMsg.Card[i]);
            Debug.Log(string.Format("MatchTargetInfo Index : {0}, ID : {1}", i, TargetInfoMsg.Card[i].iId));
        }

        Debug.Log(string.Format("MatchTargetInfo Ace Index : {0}", TargetAceIndex));

        //만약 데이터의 정보가 맞지 않아 예외처리 된 경우 엑스트라를 생성해서 이어준다.
        InvenCard AceChar = GetTargetAceInfo();
        eChPosition eAddPosition = eChPosition.NONE;
        int nCheck = 0;

        // The position steps up every third index starting from NONE: indices 0 to 2 get NONE+1, 3
        // to 5 get NONE+2, 6 to 8 get NONE+3, and 9 gets NONE+4. Extras copy the ace's level and
        // first element, so the ace entry must be filled.
        for (int i = 0; i < 10; ++i)
        {
            nCheck = i % 3;
            if (nCheck == 0)
            {
                eAddPosition = (eChPosition)((int)eAddPosition + 1);
            }

            if (TargetTeam[i].CharInfo == null || TargetTeam[i].CharInfo.Ch_ID == 0)
            {                
                TargetTeam[i] = TeamFormationManager.Instance.CreateExceptitonExtra(eAddPosition, AceChar.Lv, AceChar.CharInfo.Ch_Elements[0]);                
            }
        }
    }

    public void SetCurrentPageRank(SC_GalaxyRank RankMsg)                           //갱신된 페이지 정보 갱신
    {
        // Ranks are copied by index into the five existing entries. A message with fewer rankers
        // leaves the later entries holding the previous page; CPVPRankItem hides only rows with
        // rank 0.
        UserRank = RankMsg.my_rank;

        for (int i = 0; i < RankMsg.ranker.Length; ++i)
        {            
            PageRanker[i].rank = RankMsg.ranker[i].rank;
            PageRanker[i].score = RankMsg.ranker[i].score;            
            PageRanker[i].nickname = RankMsg.ranker[i].nickname;
            PageRanker[i].ace_card = RankMsg.ranker[i].ace_card;            
            PageRanker[i].country = RankMsg.ranker[i].country;
        }
    }

    /////////////////////////////////
    //외부에서 호출되는 정보 얻어오기
    ////////////////////////////////

    public ePVPLEAGUE GetLeague(int nPoint)                                             //PVP 점수로 등급 가져오기
    {
        //은하연맹
        if (nPoint >= DBManager.Instance.GetPVPRewardItem(c_nDB_GALAXYIndex).Pr_require)
        {
            // Thresholds are tried from the highest league down, and the first one the score
            // reaches wins: if gold needed 1000 and platinum 2000, a score of 1500 would return
            // GOLD. Anything under the silver threshold is BRONZE, so the bronze row's Pr_require
            // is never read.
            return ePVPLEAGUE.GALAXY;
        }

        //챔피언스
        if (nPoint >= DBManager.Instance.GetPVPRewardItem(c_nDB_CHAMPIONSIndex).Pr_require)
        {
            return ePVPLEAGUE.CHAMPIONS;
        }

        //다이아
        if (nPoint >= DBManager.Instance.GetPVPRewardItem(c_nDB_DIAMONDIndex).Pr_require)
        {
            return ePVPLEAGUE.DIAMOND;
        }

        //플레티늄
        if (nPoint >= DBManager.Instance.GetPVPRewardItem(c_nDB_PLATINUMIndex).Pr_require)
        {
            return ePVPLEAGUE.PLATINUM;
        }
        
        //골드
        if (nPoint >= DBManager.Instance.GetPVPRewardItem(c_nDB_GOLDIndex).Pr_require)
        {
            return ePVPLEAGUE.GOLD;
        }

        //실버
        if (nPoint >= DBManager.Instance.GetPVPRewardItem(c_nDB_SILVERIndex).Pr_require)
        {
            return ePVPLEAGUE.SILVER;
        }

        //브론즈
        return ePVPLEAGUE.BRONZE;
    }

    public string GetLeagueName(int nPoint)                                             //PVP 점수로 리그 이름 가져오기
    {
        // League text keys count from 1, so the league value is shifted by one;
        // GetLeagueNameByLeague applies the same shift to a league number.
        int Index = ((int)GetLeague(nPoint)) + 1;
        return DBManager.Instance.GetText(string.Format("ui_pvp_league_Rank_{0}", Index));
    }

    public string GetLeagueNameByLeague(int nLeague)                                    //PVP의 리그로 리그 이름 가져오기
    {        
        return DBManager.Instance.GetText(string.Format("ui_pvp_league_Rank_{0}", nLeague + 1));
    }

    public string GetStageName(int nStage)                                              //PVP Step값으로 리그 외국어 이름 가져오기
    {
        string tmpStage = string.Empty;

        // Stages 1, 2 and 4 have fixed labels. Any other stage, such as 8 or 16, uses the
        // quarterfinal template with the stage number as {0}.
        if (nStage == 1)
        {
            tmpStage = DBManager.Instance.GetText("ui_pvp_result_victory");
        }
        else if (nStage == 2)
        {
            tmpStage = DBManager.Instance.GetText("ui_pvp_result_final");
        }
        else if (nStage == 4)
        {
            tmpStage = DBManager.Instance.GetText("ui_pvp_result_semifinal");
        }
        else
        {
            tmpStage = string.Format(DBManager.Instance.GetText("ui_pvp_result_quarterfinal"), nStage);
        }

        return tmpStage;
    }

    public string GetLeagueSpriteName(ePVPLEAGUE eLeague)                                   //등급으로 UI 아이콘 이름 가져오기
    {
        // Any league value outside the seven cases returns an empty sprite name.
        string SpriteName = string.Empty;

        switch (eLeague)
        {
            case ePVPLEAGUE.BRONZE:
                SpriteName = "pvpCon_Bronze";
                break;
            case ePVPLEAGUE.SILVER:
                SpriteName = "pvpCon_Silver";
                break;
            case ePVPLEAGUE.GOLD:
                SpriteName = "pvpCon_Gold";
                break;
            case ePVPLEAGUE.PLATINUM:
                SpriteName = "pvpCon_Platinum";
                break;
            case ePVPLEAGUE.DIAMOND:
                SpriteName = "pvpCon_Diamond";
                break;
            case ePVPLEAGUE.CHAMPIONS:
                SpriteName = "pvpCon_Champions";
                break;
            case ePVPLEAGUE.GALAXY:
                SpriteName = "pvpCon_Gallaxy";
                break;
        }

        return SpriteName;
    }

    public int GetUserSlotIndex()                                                       //내 슬롯 인덱스
    {        
        // Finds the player's slot by matching sid to the user handle. If no slot matches, it logs
        // an error and returns 1, so callers still get a valid index.
        for (int i = 0; i < SlotList.Length; ++ i)
        {
            if (SlotList[i].sid == PlayerAssetManager.Instance.AssetInfo.UserHandle)
            {                
                return i;
            }
        }

        Debug.LogError("GetMySlotIndex Call is Error");
        return 1;
    }

    public GalaxySlot GetUserSlotInfo()                                                 //내 슬롯 정보
    {        
        return SlotList[GetUserSlotIndex()];
    }

    public int GetUserIndex()                                                           //계층안에서 내 슬롯 인덱스
    {
        // In the 16-player round the bracket position equals the slot index. In later rounds the
        // slot index is searched for in that round's list, and its position there is returned; if
        // it is missing, the method logs an error and returns 0.
        if (NowStage == 16)
        {
            return GetUserSlotIndex();
        }

        int nMainIndex = GetUserSlotIndex();

        List<int> NowList = GetSlotList(NowStage);

        for (int i = 0; i < NowList.Count; ++ i)
        {
            if (NowList[i] == nMainIndex)
            {
                return i;
            }
        }

        Debug.LogError("GetUserIndex Call is Error");
        return 0;
    }

    public GalaxySlot GetMatchTargetSlotInfo()                                          //대전 상대방 슬롯 정보 반환
    {
        int nMyIndex = 0;
        int nTargetIndex = 0;

        nMyIndex = GetUserIndex();

        // Opponents are paired neighbours: positions 0 and 1, 2 and 3, and so on, so position 5
        // faces 4 and position 6 faces 7.
        if (nMyIndex % 2 == 0)
        {
            nTargetIndex = nMyIndex + 1;
        }
        else
        {
            nTargetIndex = nMyIndex - 1;
        }

        if (NowStage == 16)
        {            
            return SlotList[nTargetIndex];
        }

        List<int> NowList = GetSlotList(NowStage);

        return SlotList[NowList[nTargetIndex]];     
    }

    public InvenCard GetTargetAceInfo()                                                 //대결할 목표의 에이스 정보
    {
        return TargetTeam[TargetAceIndex];
    }

    public GalaxySlot GetSlotInfoByStep(int nStep, int nStartIndex, int nAddIndex)      //해당 마크안에 있는 슬롯 정보 반환
    {        
        // nStartIndex + nAddIndex is a position within the round. Only at step 16 is it a slot
        // index directly; otherwise it is mapped through that round's list.
        if (nStep == 16)
        {            
            return SlotList[nStartIndex + nAddIndex];
        }

        List<int> NowList = GetSlotList(nStep);

        return SlotList[NowList[nStartIndex + nAddIndex]];        
    }    

    public List<int> GetSlotList(int nStep)                                             //해당 마크안에 있는 슬롯 리스트
    {
        // Only 8 and 4 have their own lists; every other step, including 2 and 1, gets List2.
        // Callers handle step 16 before calling here.
        if(nStep == 8)
        {
            return List8;
        }
        else if(nStep == 4)            
        {
            return List4;
        }

        return List2;
    }

    public bool IsHighRank(int nRank)                                                   //상위권 내에 있는 유저인지 체크    
    {
        // Only ranks 1 to 3 count as high. CPVPRankItem relies on this range to find its Rank0 to
        // Rank2 child objects.
        switch (nRank)
        {
            case 1:
            case 2:
            case 3:
                return true;
        }

        return false;
    }

    public void SaveLeague(int nLeague)
    {
        // Persists the league number for PrevEnterLeague to read back later.
        PlayerPrefs.SetInt(c_SaveLeague, nLeague);
    }
}
