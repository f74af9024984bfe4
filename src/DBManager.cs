using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System;

public class DBManager : SingletonBehaviour<DBManager>{

    private Dictionary<eChExpertPosition, Position> m_Positions = new Dictionary<eChExpertPosition, Position>();
	private Dictionary<int, Character> m_Characters = new Dictionary<int, Character>();
	private Dictionary<int, Skill> m_Skills = new Dictionary<int, Skill>();
	private Dictionary<int, Text> m_Texts = new Dictionary<int, Text>();
	private Dictionary<int, Chapter> m_GameChapters = new Dictionary<int, Chapter>();
	private Dictionary<int, Chapter> m_SpecialGameChapters = new Dictionary<int, Chapter>();
	private Dictionary<int, Chapter> m_ChallengeGameChapters = new Dictionary<int, Chapter>();
	private Dictionary<int, Match> m_GameMatch = new Dictionary<int, Match>();
	private Dictionary<int, Box> m_Boxs = new Dictionary<int, Box>();
	private Dictionary<int, Boxitem> m_BoxItems = new Dictionary<int, Boxitem>();
	private Dictionary<int, Drop> m_Drops = new Dictionary<int, Drop>();
	private Dictionary<int, Evolution> m_Evolutions = new Dictionary<int, Evolution>();
	private Dictionary<int, Rank> m_Ranks = new Dictionary<int, Rank>();
	private Dictionary<int, Mission> m_Missions = new Dictionary<int, Mission>();
	private Dictionary<int, SMission> m_SMissions = new Dictionary<int, SMission>();
	private Dictionary<int, CMission> m_CMissions = new Dictionary<int, CMission>();
	private List<Tutorial> m_Tutorials = new List<Tutorial>();
	private List<Tutorial2> m_Tutorial2s = new List<Tutorial2>();
	private List<StoryEvent> m_StoryEventsMan = new List<StoryEvent>();
	private List<StoryEvent2> m_StoryEventsWoman = new List<StoryEvent2>();
	private Dictionary<int, Transfer> m_Transfers = new Dictionary<int, Transfer>();
	private List<Heroin> m_HeroinManList = new List<Heroin>();
	private List<Heroin2> m_HeroinWomanList = new List<Heroin2>();
	private List<Updateheroin> m_UpdateHeroinList = new List<Updateheroin>();
	private List<Prohibit> m_ProhibitList = new List<Prohibit>();
    private List<DailyeventA> m_DailyEvnetAList = new List<DailyeventA>();
    private List<DailyeventB> m_DailyEvnetBList = new List<DailyeventB>();

    private List<Vevent> m_VeventList = new List<Vevent>();
	private Dictionary<int, Collection> m_Collections = new Dictionary<int, Collection>();
    private Dictionary<eColElement, List<Collection>> m_CollectionListByElement = new Dictionary<eColElement, List<Collection>>();

	private List<CReward> m_CRewardList = new List<CReward>();

	private Dictionary<int, SChapter> schapters = new Dictionary<int, SChapter>();
	private Dictionary<int, HChapter> hchapters = new Dictionary<int, HChapter>();
	private Dictionary<int, SMatch> smatchs = new Dictionary<int, SMatch>();
	private Dictionary<int, HMatch> hmatchs = new Dictionary<int, HMatch>();
	private Dictionary<int, RMatch> rmatchs = new Dictionary<int, RMatch>();
	private Dictionary<int, CMatch> cmatchs = new Dictionary<int, CMatch>();
	
    private List<LtCharacter> m_LtCharacterList = new List<LtCharacter>();
    private List<Gold> m_PurchaseGoldList = new List<Gold>();
    private Dictionary<int, crystal> m_Crystals = new Dictionary<int, crystal>();
    private Dictionary<int, GachaEvent> m_GachaEvents = new Dictionary<int, GachaEvent>();
    private Dictionary<int, GachaColor> m_GachaColors = new Dictionary<int, GachaColor>();
    private List<GERC> m_GERCs = new List<GERC>();
    private List<GEGC> m_GEGCs = new List<GEGC>();
    private List<GEBC> m_GEBCs = new List<GEBC>();
    private List<GEYC> m_GEYCs = new List<GEYC>();
    private List<GEPC> m_GEPCs = new List<GEPC>();
    private List<GRC> m_GRCs = new List<GRC>();
    private List<GGC> m_GGCs = new List<GGC>();
    private List<GBC> m_GBCs = new List<GBC>();
    private List<GYC> m_GYCs = new List<GYC>();
    private List<GPC> m_GPCs = new List<GPC>();
    private Dictionary<eGachaTable, List<GachaTable>> m_GachaTables = new Dictionary<eGachaTable, List<GachaTable>>();
    private Dictionary<int, Item> m_Items = new Dictionary<int, Item>();
    private List<PvpRewardLink> m_PVPRewards = new List<PvpRewardLink>();
    private Dictionary<int, StEvent> m_StEvents = new Dictionary<int, StEvent>();
    private List<BuffItem> m_BuffItems = new List<BuffItem>();

	//---------------------------------------------------
	//DBManager - Constructor
	//---------------------------------------------------
	private DBManager() 
	{
        IsLoaded = false;
	}

	//---------------------------------------------------
	//public Member Functions
	//---------------------------------------------------
	
	public enum eDB
    {
        POSITION,
        CHARACTER,
        SKILL,

        TEXT,
        CHAPTER,
        SCHAPTER,
        HCHAPTER,
        MATCH,
        SMATCH,
        HMATCH,
        RMATCH,

        BOX,
        BOXITEM,
        DROP,

        EVOLUTION,
        RANK ,
        MISSION,
        SMISSION,
        CMISSION,
        TUTORIAL_MAN,
        TUTORIAL_WOMAN,
        STORYEVENT_MAN,
        STORYEVENT_WOMAN,
        TRANSFER,
        HEROIN_MAN,
        HEROIN_WOMAN,
        VEVENT,
        COLLECTION,
        CMATCH,
        CREWARD,
        LTCHARACTER,
        GOLD,
        CRYSTAL,
        GACHA_EVENT,
        GACHA_COLOR,
        GERC,
        GEGC,
        GEBC,
        GEYC,
        GEPC,
        GRC,
        GGC,
        GBC,
        GYC,
        GPC,
        ITEM,
        PVPREWARD,
        STEVENT,
        DAILYEVENT_A,
        DAILYEVENT_B,
        BUFFITEM,

        MAX
    }
    
    public bool  IsLoaded  { get; private set; }

	public int MaxCMatchCount { get; set; }

	public int LastChapterId { get; set; }

	public int LastHChapterId { get; set; }


    public bool[] m_arLoadComplete = new bool[(int)eDB.MAX];
    
    private T GetData<T,K>(K id, Dictionary<K, T> dic) where T : class
    {
        T data = null;
        return dic.TryGetValue(id, out data) ? data : null;
    }

    public Position GetPosition(eChExpertPosition pos)
    {
		return GetData<Position, eChExpertPosition> ( pos, m_Positions );
    }

    public Character GetCharacter(int id)
    {
		return GetData<Character, int> ( id, m_Characters );
    }

    public int GetTotalChracterCount()
    {
        return m_Characters.Count;
    }

    public Dictionary<int, Character> Characters {
		get {
			return m_Characters;
		}
	}


    public Skill GetSkill(int id)
    {
		return GetData<Skill,int> ( id, m_Skills );
    }

    private string GetText(int id_hash)
    {
        eLanguage knownLanguage = OptionManager.Instance.KnownLanguage;
        switch (knownLanguage) {
            case eLanguage.ko:
            return m_Texts[id_hash].Text_Content;
            case eLanguage.en:
            return m_Texts[id_hash].Text_Content_en;
            case eLanguage.ja:
            return m_Texts[id_hash].Text_Content_ja;
            case eLanguage.zh_CN:
            return m_Texts[id_hash].Text_Content_zh_CN;
            case eLanguage.zh_TW:
            return m_Texts[id_hash].Text_Content_zh_TW;
            case eLanguage.fr:
            return m_Texts[id_hash].Text_Content_fr;
            case eLanguage.de:
            return m_Texts[id_hash].Text_Content_de;
            default:
            return m_Texts[id_hash].Text_Content;
        }
    }

    public string GetText(Symbol id_sym)
    {
        int id_hash = id_sym.GetHashCodeSafe();
        return  m_Texts.ContainsKey(id_hash) ? GetText(id_hash) : id_sym.GetStrSafe();
    }

    public string GetText(string id)
    {
        return GetText(new Symbol(id));
    }

	public Dictionary<int, Chapter> GetChapterDic(eCONTENT contentType, bool? bChallenge = null )
	{
        if( bChallenge == null)
            bChallenge = MatchManager.Instance.IsChallengeMode;

		switch ( contentType )
		{
		case eCONTENT.NORMAL:
			return ( true == bChallenge ) ? m_ChallengeGameChapters : m_GameChapters;
		case eCONTENT.SPECIAL:
			return m_SpecialGameChapters;
		}

		return null;
	}


	public Chapter GetGameChapter(int id, eCONTENT contentType = eCONTENT.NORMAL, bool? bChallenge = null )
	{
        if( bChallenge == null)
            bChallenge = MatchManager.Instance.IsChallengeMode;

		var dic = GetChapterDic ( contentType, bChallenge );
		return ( dic != null ) ? GetData<Chapter, int> ( id, dic ) : null;
	}

	public int GetGameChapterCount(eCONTENT contentType = eCONTENT.NORMAL, bool? bChallenge = null )
	{
		var list = GetGameChapterList ( contentType, bChallenge );
        return ( list == null ) ? 0 : list[list.Count - 1].chapter_num;
	}

	public List<Chapter> GetGameChapterList(eCONTENT contentType = eCONTENT.NORMAL, bool? bChallenge = null )
	{
        if( bChallenge == null)
            bChallenge = MatchManager.Instance.IsChallengeMode;

        List<Chapter> list = null;

        var dic = GetChapterDic(contentType, bChallenge);
		if ( dic != null ) {
			list = new List<Chapter>(dic.Values);
            list.Sort( (Chapter x, Chapter y) => { return x.CompareSortOrder(y); } );
        }

		return list;
	}

    public Chapter GetSpecialGameChapter(int id)
    {
		return GetData<Chapter,int> ( id, m_SpecialGameChapters );
    }

    public Match GetGameMatch(int id)
    {
		return GetData<Match,int> ( id, m_GameMatch );
    }

    public Box GetBox(int id)
    {
		return GetData<Box, int> ( id, m_Boxs );
    }

    public Boxitem GetBoxItem(int id)
    {
		return GetData<Boxitem, int> ( id, m_BoxItems );
    }

    public Drop GetDrop(int id)
    {
		return GetData<Drop, int> ( id, m_Drops );
	}

    public Evolution GetEvolution(int id)
    {
		return GetData<Evolution, int> ( id, m_Evolutions );
	}

    public Rank GetRank(int key)
    {
		Rank rank = GetData<Rank, int> ( key, m_Ranks );
		if ( rank == null )
			rank = GetData<Rank, int> ( key - 1, m_Ranks );
		return rank;
    }

    public Mission GetMission(int key) {
		return GetData<Mission, int> ( key, m_Missions );
    }
    
    public SMission GetSMission(int key) {
		return GetData<SMission, int> ( key, m_SMissions );
    }

    public SMission GetSMissionIdx(int idx)
    {
        int i = 0;
        foreach (int key in m_SMissions.Keys)
        {
            if (i == idx)
            {
                return GetSMission(key);
            }
            i++;
        }
        return null;
    }

    public int GetSMissionCount()
    {
        return m_SMissions.Count;
    }

    public CMission GetCMission(int key) {
		return GetData<CMission, int> ( key, m_CMissions );
    }

    public int GetTotalReqExp(int nRank)
    {
        int retval = 0;

        for (int i = 1; i < nRank; i++)
        {
            Rank rankInfo = GetRank(i);
            if (rankInfo != null)
            {
                retval += rankInfo.Pl_Req_Exp;
            }
        }

        return retval;
    }

    public Tutorial GetTutorialListData(int index)
    {
        if (PlayerAssetManager.Instance.AssetInfo.DefaultCard == 2)
        {
            return m_Tutorial2s[index];
        }

        return m_Tutorials[index];
    }

    public int MaxTutorialListCount()
    {
        if (PlayerAssetManager.Instance.AssetInfo.DefaultCard == 2)
        {
            return m_Tutorial2s.Count;
        }
        return m_Tutorials.Count;
    }

    public StoryEvent GetStoryEventListData(int index)
    {
        if (PlayerAssetManager.Instance.AssetInfo.DefaultCard == 2)
        {
            return m_StoryEventsWoman[index];
        }
        
        return m_StoryEventsMan[index];
    }

    public int MaxStoryEventListCount()
    {
        if (PlayerAssetManager.Instance.AssetInfo.DefaultCard == 2)
        {
            return m_StoryEventsWoman.Count;
        }
        return m_StoryEventsMan.Count;
    }

    public Transfer GetTransfer(int id)
    {
		return GetData<Transfer, int> ( id, m_Transfers );

	}

    public Heroin GetHeroineByIdx(ref int idx)
    {
        if (PlayerAssetManager.Instance.AssetInfo.DefaultCard == 2)
        {
            if (m_HeroinWomanList.Count <= idx)
            {
                idx = 0;
            }
            return m_HeroinWomanList[idx];
        }

        if (m_HeroinManList.Count <= idx)
        {
            idx = 0;
        }
		return m_HeroinManList[idx];
    }

    public Updateheroin GetUpdateHeroinIndex(int idx) 
    {
        return m_UpdateHeroinList[idx % m_UpdateHeroinList.Count];
    }

    public bool IsProhibited(string str)
    {
        foreach (Prohibit item in m_ProhibitList)
        {
            if (str.IndexOf(item.Prohibit_Word, StringComparison.CurrentCultureIgnoreCase) >= 0)
            {
                return true;
            }
        }
        return false;
    }

    public Dailyevent GetDailyEvent(int type, int idx)
    {
        if (type == 0)
        {
            if (idx >= m_DailyEvnetAList.Count)
                return null;

            return m_DailyEvnetAList[idx];
        }
        else
        {
            if (idx >= m_DailyEvnetBList.Count)
                return null;

            return m_DailyEvnetBList[idx];
        }
    }

    public List<Vevent> VeventList
    {
        get { return m_VeventList; }
    }

    public BuffItem GetBuffItem(int nKey)
    {
        foreach (BuffItem item in m_BuffItems)
        {
            if (item.buff_id == nKey)
            {
                return item;
            }
        }

        return null;
    }

    private void BuildGachaTables()
    {
        m_GachaTables.Clear();
        
        var tmpGachaTable = new List<GachaTable>();
        foreach (var item in m_GERCs)
            tmpGachaTable.Add(item);
        m_GachaTables.Add(eGachaTable.GERCs, tmpGachaTable); 

        tmpGachaTable = new List<GachaTable>();
        foreach (var item in m_GEGCs)
            tmpGachaTable.Add(item);
        m_GachaTables.Add(eGachaTable.GEGCs, tmpGachaTable); 

        tmpGachaTable = new List<GachaTable>();
        foreach (var item in m_GEBCs)
            tmpGachaTable.Add(item);
        m_GachaTables.Add(eGachaTable.GEBCs, tmpGachaTable); 

        tmpGachaTable = new List<GachaTable>();
        foreach (var item in m_GEYCs)
            tmpGachaTable.Add(item);
        m_GachaTables.Add(eGachaTable.GEYCs, tmpGachaTable); 

        tmpGachaTable = new List<GachaTable>();
        foreach (var item in m_GEPCs)
            tmpGachaTable.Add(item);
        m_GachaTables.Add(eGachaTable.GEPCs, tmpGachaTable); 

        tmpGachaTable = new List<GachaTable>();
        foreach (var item in m_GRCs)
            tmpGachaTable.Add(item);
        m_GachaTables.Add(eGachaTable.GRCs, tmpGachaTable); 

        tmpGachaTable = new List<GachaTable>();
        foreach (var item in m_GGCs)
            tmpGachaTable.Add(item);
        m_GachaTables.Add(eGachaTable.GGCs, tmpGachaTable); 

        tmpGachaTable = new List<GachaTable>();
        foreach (var item in m_GBCs)
            tmpGachaTable.Add(item);
        m_GachaTables.Add(eGachaTable.GBCs, tmpGachaTable); 

        tmpGachaTable = new List<GachaTable>();
        foreach (var item in m_GYCs)
            tmpGachaTable.Add(item);
        m_GachaTables.Add(eGachaTable.GYCs, tmpGachaTable); 

        tmpGachaTable = new List<GachaTable>();
        foreach (var item in m_GPCs)
            tmpGachaTable.Add(item);
        m_GachaTables.Add(eGachaTable.GPCs, tmpGachaTable); 
    }


    private void BuildCollectionListByElement()
    {
        m_CollectionListByElement.Clear();
        foreach (eColElement element in Enum.GetValues(typeof(eColElement)))
        {
            m_CollectionListByElement.Add(element, new List<Collection>());
        }

        foreach (Collection col in m_Collections.Values)
        {
            m_CollectionListByElement[col.Col_Color].Add(col);
        }

        foreach (List<Collection> colList in m_CollectionListByElement.Values)
        {
            colList.Sort((Collection a, Collection b) => { return a.Col_order < b.Col_order ? -1 : 1; });
        }
    }


    public List<Collection> GetCollectionList(eColElement element)
    {
        return m_CollectionListByElement[element];
    }


    public Collection GetCollection(int id) {
		return GetData<Collection, int> ( id, m_Collections );
	}

    public int GetTotalCollectionCardCount()
    {
        int retval = 0;
        foreach (List<Collection> colList in m_CollectionListByElement.Values)
        {
            foreach (Collection col in colList)
            {
                for (int i = 0; i < col.ColPlayerInfoList.Length; i++)
                {
                    if (col.ColPlayerInfoList[i].Col_Player_N == 0)
                        continue;

                    retval++;
                }
            }
        }

        return retval;
    }


	public CReward GetCReward(int index) {
		return m_CRewardList[index];
	}


    public LtCharacter GetRandomLtCharacter()
    {
        return m_LtCharacterList[UnityEngine.Random.Range(0, m_LtCharacterList.Count)];
    }


    public List<Gold> GetPurchaseGoldList()
    {
        return m_PurchaseGoldList;
    }


    public Gold GetPurchaseGold(int index)
    {
        return m_PurchaseGoldList[index];
    }

    public crystal GetPurchaseCash(int id)
    {
		return GetData<crystal, int> ( id, m_Crystals );
    }


    public crystal GetPurchaseCash(string pid)
    {
        foreach (var val in m_Crystals.Values)
        {
            if (val.product_id == pid) 
                return val;
        }
        return null;
    }

    public crystal GetPurchaseCashGiftBox()
    {
        foreach (var val in m_Crystals.Values) 
        {
            if (val.IsGiftBox) 
                return val;
        }
        return null;
    }

    public crystal GetPurchaseCashBeginnerPackage()
    {
        foreach (var val in m_Crystals.Values) 
        {
            if (val.IsBeginnerPackage) 
                return val;
        }
        return null;
    }


    public List<crystal> GetPurchaseCashNormalItems()
    {
        List<crystal> retval = new List<crystal>();
        foreach (var val in m_Crystals.Values) 
        {
            if (val.IsNormalCashItem)
                retval.Add(val);

        }

        retval.Sort( (crystal x, crystal y) => { return x.CompareSortOrder(y); } );

        return retval;
    }


    public string[] GetPurchaseCashPIDList()
    {
        List<string> pidList = new List<string>();
        foreach (crystal val in m_Crystals.Values)
        {
            pidList.Add(val.crystal_product);
        }

        return pidList.ToArray();
    }


    public GachaEvent GetGachaEvent(int id)
    {
		return GetData<GachaEvent, int> ( id, m_GachaEvents );
    }

    public GachaColor GetGachaColor(eChElement element)
    {
		return GetData<GachaColor, int> ( (int)element, m_GachaColors );
	}

    public List<Character> GetGachaTable(eGachaTable table, int rarity)
    {
        var list = GetData<List<GachaTable>, eGachaTable>(table, m_GachaTables);

        var retval = new List<Character>();
        for (int i = 0; i < list.Count; i++)
        {
            var character = GetCharacter(list[i].Gacha_CardID);
            if (character.Ch_Value == rarity) {
                retval.Add(character);
            }
        }

        return retval;
    }

    public Item GetItem(int id)
    {
		return GetData<Item, int> ( id, m_Items );
	}

    public PvpRewardLink GetPVPRewardItem(int nIndex)
    {
        return m_PVPRewards[nIndex];
    }

    public StEvent GetStEvent(int id)
    {
        return GetData<StEvent, int>(id, m_StEvents);
    }



    public void LoadUpdateSceneXml()
    {
        LoadResourceXml<Text, Texts, int>("UpdateTexts", m_Texts);
        LoadResourceXml<Updateheroin, Updateheroins, int>("Updateheroins", m_UpdateHeroinList);
        LoadResourceXml<Prohibit, Prohibits, string>("Prohibits", m_ProhibitList);
    }

    public void LoadUpdateSceneTextXML(TextAsset xmlAsset)
    {
        LoadResourceXml<Text, Texts, int>(xmlAsset, m_Texts);
    }

    public void LoadUpdateSceneHeroinXML(TextAsset xmlAsset)
    {
        LoadResourceXml<Updateheroin, Updateheroins, int>(xmlAsset, m_UpdateHeroinList);
    }
    
    public void LoadUpdateSceneProhibitXML(TextAsset xmlAsset)
    {
        LoadResourceXml<Prohibit, Prohibits, string>(xmlAsset, m_ProhibitList);
    }

	public Action m_EndLoadAction;
    
    public void LoadAllXml (Action EndLoadAction = null ) {
        m_EndLoadAction = EndLoadAction;

        if (IsLoaded == true)
        {
            return;
        }

        Debug.Log("LoadAllXml");
        IsLoaded = true;

        LoadXml<Position, Positions, eChExpertPosition>("Positions", m_Positions, eDB.POSITION);
		LoadXml<Character, Characters, int>("Characters", m_Characters,eDB.CHARACTER);
		LoadXml<Skill, Skills, int>("Skills", m_Skills, eDB.SKILL);
		
        LoadXml<Text, Texts, int>("Texts", m_Texts, eDB.TEXT);
        LoadXml<Chapter, Chapters, int>("Chapters", m_GameChapters, eDB.CHAPTER);
        LoadXml<SChapter, SChapters, int>("SChapters", schapters, eDB.SCHAPTER);
        LoadXml<HChapter, HChapters, int>("HChapters", hchapters, eDB.HCHAPTER);
        LoadXml<Match, Matchs, int>("Matchs", m_GameMatch, eDB.MATCH);
        LoadXml<SMatch, SMatchs, int>("SMatchs", smatchs, eDB.SMATCH);
        LoadXml<HMatch, HMatchs, int>("HMatchs", hmatchs, eDB.HMATCH);
        LoadXml<RMatch, RMatchs, int>("RMatchs", rmatchs, eDB.RMATCH);
        LoadXml<CMatch, CMatchs, int>("CMatchs", cmatchs, eDB.CMATCH);

        Singleton<HandleGenerator>.Instance.Refresh();

        Singleton<TeamFormationManager>.Instance.CurTeamIdx = TeamFormations.CurTeamIdxStatic;


        LoadXml<Box, Boxs, int>("Boxs", m_Boxs, eDB.BOX);
        LoadXml<Boxitem, Boxitems, int>("Boxitems", m_BoxItems, eDB.BOXITEM);
        LoadXml<Drop, Drops, int>("Drops", m_Drops, eDB.DROP);
        LoadXml<Evolution, Evolutions, int>("Evolutions", m_Evolutions, eDB.EVOLUTION);
        LoadXml<Rank, Ranks, int>("Ranks", m_Ranks, eDB.RANK);
        LoadXml<Mission, Missions, int>("Missions", m_Missions, eDB.MISSION);
        LoadXml<SMission, SMissions, int>("SMissions", m_SMissions, eDB.SMISSION);
        LoadXml<CMission, CMissions, int>("CMissions", m_CMissions, eDB.CMISSION);
        LoadXml<Tutorial, Tutorials, int>("Tutorials", m_Tutorials, eDB.TUTORIAL_MAN);
        LoadXml<Tutorial2, Tutorial2s, int>("Tutorial2s", m_Tutorial2s, eDB.TUTORIAL_WOMAN);

        LoadXml<StoryEvent, StoryEvents, int>("StoryEvents", m_StoryEventsMan, eDB.STORYEVENT_MAN);
        LoadXml<StoryEvent2, StoryEvent2s, int>("StoryEvent2s", m_StoryEventsWoman, eDB.STORYEVENT_WOMAN);
        LoadXml<Transfer, Transfers, int>("Transfers", m_Transfers, eDB.TRANSFER);
        LoadXml<Heroin, Heroins, int>("Heroins", m_HeroinManList, eDB.HEROIN_MAN);
        LoadXml<Heroin2, Heroin2s, int>("Heroin2s", m_HeroinWomanList, eDB.HEROIN_WOMAN);
        LoadXml<DailyeventA, DailyeventAs, int>("DailyeventAs", m_DailyEvnetAList, eDB.DAILYEVENT_A);
        LoadXml<DailyeventB, DailyeventBs, int>("DailyeventBs", m_DailyEvnetBList, eDB.DAILYEVENT_B);

        LoadXml<Vevent, Vevents, int>("Vevents", m_VeventList, eDB.VEVENT);
        LoadXml<Collection, Collections, int>("Collections", m_Collections, eDB.COLLECTION);

        LoadXml<CReward, CRewards, int>("CRewards", m_CRewardList, eDB.CREWARD);

        LoadXml<LtCharacter, LtCharacters, int>("LtCharacters", m_LtCharacterList, eDB.LTCHARACTER);
        LoadXml<Gold, Golds, int>("Golds", m_PurchaseGoldList, eDB.GOLD);
        LoadXml<crystal, crystals, int>("crystals", m_Crystals, eDB.CRYSTAL);

        LoadXml<GachaEvent, GachaEvents, int>("GachaEvents", m_GachaEvents, eDB.GACHA_EVENT);
        LoadXml<GachaColor, GachaColors, int>("GachaColors", m_GachaColors, eDB.GACHA_COLOR);
        LoadXml<GERC, GERCs, int>("GERCs", m_GERCs, eDB.GERC);
        LoadXml<GEGC, GEGCs, int>("GEGCs", m_GEGCs, eDB.GEGC);
        LoadXml<GEBC, GEBCs, int>("GEBCs", m_GEBCs, eDB.GEBC);
        LoadXml<GEYC, GEYCs, int>("GEYCs", m_GEYCs, eDB.GEYC);
        LoadXml<GEPC, GEPCs, int>("GEPCs", m_GEPCs, eDB.GEPC);
        LoadXml<GRC, GRCs, int>("GRCs", m_GRCs, eDB.GRC);
        LoadXml<GGC, GGCs, int>("GGCs", m_GGCs, eDB.GGC);
        LoadXml<GBC, GBCs, int>("GBCs", m_GBCs, eDB.GBC);
        LoadXml<GYC, GYCs, int>("GYCs", m_GYCs, eDB.GYC);
        LoadXml<GPC, GPCs, int>("GPCs", m_GPCs, eDB.GPC);
        
        LoadXml<Item, Items, int>("Items", m_Items, eDB.ITEM);

        LoadXml<PvpRewardLink, PvpRewardLinks, int>("PvpRewardLinks", m_PVPRewards, eDB.PVPREWARD);

        LoadXml<StEvent, StEvents, int>("StEvents", m_StEvents, eDB.STEVENT);

        LoadXml<BuffItem, BuffItems, int>("BuffItems", m_BuffItems, eDB.BUFFITEM);

        CheckCompleteAllLoad();
    }
    
    public void LoadXml<T, Ts, K>(string xmlFileName, Dictionary<K, T> outDic, eDB DBType, string path = "DB") where T : IData<K> where Ts : IDataList<T, K>
    {
        StartCoroutine(XmlLoadCoroutine<T, Ts, K>(xmlFileName, outDic, DBType, path));
    }

    private IEnumerator XmlLoadCoroutine<T, Ts, K>(string xmlFileName, Dictionary<K, T> outDic, eDB DBType, string path) where T : IData<K> where Ts : IDataList<T, K>
    {
        TextAsset xmlAsset = null;
        int nKey = xmlFileName.GetHashCode();
        AssetBundleBase AssetBase = AssetBundleManager.Instance.GetAssetBundle(nKey);


        if (AssetBase == null)
        {

            byte[] XmlAssetBytes = AssetBundleManager.Instance.GetAssetBundleBytes(xmlFileName);

            if( XmlAssetBytes == null )
            {
                Debug.Log(xmlFileName);
                yield break;
            }

            if (XmlAssetBytes.IsEncAsset() == false)
            {
                Debug.Log("Org Text " + xmlFileName);
            }
            else
            {
                Debug.Log ("Enc Text " + xmlFileName );
                XmlAssetBytes = Cipher.Instance.DecrpytAsset(XmlAssetBytes);
            }

            AssetBundleCreateRequest CreateAsset = AssetBundle.CreateFromMemory(XmlAssetBytes);

            while (CreateAsset.isDone == false)
            {
                yield return null;
            }

            if( CreateAsset.assetBundle != null )
            {
                xmlAsset = CreateAsset.assetBundle.mainAsset as TextAsset;
            }

            AssetBundleManager.Instance.AddBundle(nKey, xmlFileName, CreateAsset.assetBundle, null);

        }
        else
        {
            xmlAsset = AssetBase.ThisAssetBundle.mainAsset as TextAsset;
        }
        
        using (System.IO.Stream memStream = new System.IO.MemoryStream(xmlAsset.bytes))
        {
            XmlSerializer xs = new XmlSerializer(typeof(Ts));

            Ts dataList = (Ts)xs.Deserialize(memStream);

            if (dataList != null)
                foreach (T data in dataList.DataList)
                {
                    if (outDic.ContainsKey(data.Key))
                    {
                        if (data is Text)
                        {
                            Debug.Log(string.Format("Already exist - {0} {1}", data.GetType().Name, (data as Text).Text_ID_Symbol.GetStrSafe()));
                        }
                        else
                        {
                            Debug.Log(string.Format("Already exist - {0} {1}", data.GetType().Name, data.Key));
                        }
                    }
                    else
                    {
                        outDic.Add(data.Key, data);
                    }
                }

        }


        m_arLoadComplete[(int)DBType] = true;

        CheckCompleteAllLoad();
    }

    public void LoadXml<T, Ts, K>(string xmlFileName, List<T> outList, eDB DBType, string path = "DB") where T : IData<K> where Ts : IDataList<T, K>
    {
        StartCoroutine(XmlLoadCoroutineList<T, Ts, K>(xmlFileName, outList, DBType, path));
    }

    private IEnumerator XmlLoadCoroutineList<T, Ts, K>(string xmlFileName, List<T> outList, eDB DBType, string path = "DB") where T : IData<K> where Ts : IDataList<T, K>
    {
        TextAsset xmlAsset = null;
        int nKey = xmlFileName.GetHashCode();
        AssetBundleBase AssetBase = AssetBundleManager.Instance.GetAssetBundle(nKey);


        if (AssetBase == null)
        {

            byte[] XmlAssetBytes = AssetBundleManager.Instance.GetAssetBundleBytes(xmlFileName);
            if (XmlAssetBytes == null)
            {
                yield break;
            }

            if (XmlAssetBytes.IsEncAsset() == false)
            {
                Debug.Log("Org Text " + xmlFileName);
            }
            else
            {
                Debug.Log ("Enc Text " + xmlFileName );
                XmlAssetBytes = Cipher.Instance.DecrpytAsset(XmlAssetBytes);
            }


            AssetBundleCreateRequest CreateAsset = AssetBundle.CreateFromMemory(XmlAssetBytes);
            while (CreateAsset.isDone == false)
            {
                yield return null;
            }

            if( CreateAsset.assetBundle != null )
            {
                xmlAsset = CreateAsset.assetBundle.mainAsset as TextAsset;
            }

            AssetBundleManager.Instance.AddBundle(nKey, xmlFileName, CreateAsset.assetBundle, null);
        }
        else
        {
            xmlAsset = AssetBase.ThisAssetBundle.mainAsset as TextAsset;
        }

        using (System.IO.Stream memStream = new System.IO.MemoryStream(xmlAsset.bytes))
        {
            XmlSerializer xs = new XmlSerializer(typeof(Ts));

            Ts dataList = (Ts)xs.Deserialize(memStream);

            if (dataList != null)
                foreach (T data in dataList.DataList)
                {
                    outList.Add(data);
                }
        }


        m_arLoadComplete[(int)DBType] = true;

        CheckCompleteAllLoad();
    }


    public void AllLoadResourceXml(Action EndLoadAction = null)
	{
		m_EndLoadAction = EndLoadAction;

		if (IsLoaded == true)
		{
			return;
		}
		
		Debug.Log("AllLoadResourceXml");
		IsLoaded = true;

		LoadResourceXml<Position, Positions, eChExpertPosition>("Positions", m_Positions);
		LoadResourceXml<Character, Characters, int>("Characters", m_Characters);
		LoadResourceXml<Skill, Skills, int>("Skills", m_Skills);
		
		LoadResourceXml<Text, Texts, int>("Texts", m_Texts);
		LoadResourceXml<Chapter, Chapters, int>("Chapters", m_GameChapters, "DB");



		LoadResourceXml<SChapter, SChapters, int>("SChapters", schapters);
		foreach ( var item in schapters.Values )
			m_SpecialGameChapters.Add ( item.Key, item );

		LoadResourceXml<HChapter, HChapters, int>("HChapters", hchapters);
		foreach ( var item in hchapters.Values )
			m_ChallengeGameChapters.Add ( item.Key, item );
		
		LoadResourceXml<Match, Matchs, int>("Matchs", m_GameMatch);
		LoadResourceXml<SMatch, SMatchs, int>("SMatchs", smatchs);
		foreach ( var item in smatchs.Values )
			m_GameMatch.Add ( item.Key, item );

		LoadResourceXml<HMatch, HMatchs, int>("HMatchs", hmatchs);
		foreach ( var item in hmatchs.Values )
			m_GameMatch.Add ( item.Key, item );

		LoadResourceXml<RMatch, RMatchs, int>("RMatchs", rmatchs);
		foreach ( var item in rmatchs.Values )
			m_GameMatch.Add ( item.Key, item );

		LoadResourceXml<CMatch, CMatchs, int>("CMatchs", cmatchs);
		foreach ( var item in cmatchs.Values )
			m_GameMatch.Add ( item.Key, item );



		Singleton<HandleGenerator>.Instance.Refresh();

		Singleton<TeamFormationManager>.Instance.CurTeamIdx = TeamFormations.CurTeamIdxStatic;

		LoadResourceXml<Box, Boxs, int>("Boxs", m_Boxs);
		LoadResourceXml<Boxitem, Boxitems, int>("Boxitems", m_BoxItems);
		LoadResourceXml<Drop, Drops, int>("Drops", m_Drops);
		LoadResourceXml<Evolution, Evolutions, int>("Evolutions", m_Evolutions);
		LoadResourceXml<Rank, Ranks, int>("Ranks", m_Ranks);
		LoadResourceXml<Mission, Missions, int>("Missions", m_Missions);
		LoadResourceXml<SMission, SMissions, int>("SMissions", m_SMissions);
		LoadResourceXml<CMission, CMissions, int>("CMissions", m_CMissions);
		LoadResourceXml<Tutorial, Tutorials, int>("Tutorials", m_Tutorials);
        LoadResourceXml<Tutorial2, Tutorial2s, int>("Tutorial2s", m_Tutorial2s);

		LoadResourceXml<StoryEvent, StoryEvents, int>("StoryEvents", m_StoryEventsMan);
        LoadResourceXml<StoryEvent2, StoryEvent2s, int>("StoryEvent2s", m_StoryEventsWoman);
		LoadResourceXml<Transfer, Transfers, int>("Transfers", m_Transfers);
		LoadResourceXml<Heroin, Heroins, int>("Heroins", m_HeroinManList);
		LoadResourceXml<Heroin2, Heroin2s, int>("Heroin2s", m_HeroinWomanList);

        LoadResourceXml<DailyeventA, DailyeventAs, int>("DailyeventAs", m_DailyEvnetAList);
        LoadResourceXml<DailyeventB, DailyeventBs, int>("DailyeventBs", m_DailyEvnetBList);

        LoadResourceXml<Vevent, Vevents, int>("Vevents", m_VeventList);
		LoadResourceXml<Collection, Collections, int>("Collections", m_Collections);
		BuildCollectionListByElement();

		LoadResourceXml<CReward, CRewards, int>("CRewards", m_CRewardList);

        LoadResourceXml<LtCharacter, LtCharacters, int>("LtCharacters", m_LtCharacterList);
        LoadResourceXml<Gold, Golds, int>("Golds", m_PurchaseGoldList);
        LoadResourceXml<crystal, crystals, int>("crystals", m_Crystals);

        LoadResourceXml<GachaEvent, GachaEvents, int>("GachaEvents", m_GachaEvents);
        LoadResourceXml<GachaColor, GachaColors, int>("GachaColors", m_GachaColors);
        LoadResourceXml<GERC, GERCs, int>("GERCs", m_GERCs);
        LoadResourceXml<GEGC, GEGCs, int>("GEGCs", m_GEGCs);
        LoadResourceXml<GEBC, GEBCs, int>("GEBCs", m_GEBCs);
        LoadResourceXml<GEYC, GEYCs, int>("GEYCs", m_GEYCs);
        LoadResourceXml<GEPC, GEPCs, int>("GEPCs", m_GEPCs);
        LoadResourceXml<GRC, GRCs, int>("GRCs", m_GRCs);
        LoadResourceXml<GGC, GGCs, int>("GGCs", m_GGCs);
        LoadResourceXml<GBC, GBCs, int>("GBCs", m_GBCs);
        LoadResourceXml<GYC, GYCs, int>("GYCs", m_GYCs);
        LoadResourceXml<GPC, GPCs, int>("GPCs", m_GPCs);
        BuildGachaTables();
        
        LoadResourceXml<Item, Items, int>("Items", m_Items);

        LoadResourceXml<PvpRewardLink, PvpRewardLinks, int>("PvpRewardLinks", m_PVPRewards);

        LoadResourceXml<StEvent, StEvents, int>("StEvents", m_StEvents);

        LoadResourceXml<BuffItem, BuffItems, int>("BuffItems", m_BuffItems);

        if( m_EndLoadAction != null )
        {
			m_EndLoadAction();
			m_EndLoadAction = null;
		}


        LastChapterId = 0;
		foreach ( var item in m_GameChapters.Values )
			LastChapterId = item.chapter_id;

		LastHChapterId = 0;
		foreach ( var item in hchapters.Values )
			LastHChapterId = item.chapter_id;

		MaxCMatchCount = 0;
		foreach ( var item in cmatchs.Values )
			++MaxCMatchCount;



	}



	public void LoadResourceXml<T, Ts, K>(string xmlFileName, Dictionary<K, T> outDic, string path = "DB") where T : IData<K> where Ts : IDataList<T, K>
	{
#if !XMLSQL

		var xmlAsset = Resources.Load(path + "/" + xmlFileName) as TextAsset;
		if( xmlAsset == false )
			return;

		try
		{
			using (System.IO.Stream memStream = new System.IO.MemoryStream(xmlAsset.bytes))
			{
				XmlSerializer xs = new XmlSerializer(typeof(Ts));


				Ts dataList = (Ts)xs.Deserialize(memStream);

				if( dataList != null )
					foreach (T data in dataList.DataList)
					{
						if( outDic.ContainsKey(data.Key ) )
						{
							if (data is Text)
							{
								Debug.Log(string.Format("Already exist - {0} {1}", data.GetType().Name, (data as Text).Text_ID_Symbol.GetStrSafe()));
							}
							else
							{
								Debug.Log(string.Format("Already exist - {0} {1}", data.GetType().Name, data.Key)); 
							}
						}
						else
						{
							outDic.Add(data.Key, data);	
						}
					}
			}
		}
		catch (System.Exception e){
			Debug.LogError(xmlFileName + " " + e.Message);
			throw e;
		}
#endif
	}

	public void LoadResourceXml<T, Ts, K>(string xmlFileName, List<T> outList, string path = "DB") where T : IData<K> where Ts : IDataList<T, K>
	{
		var xmlAsset = Resources.Load(path + "/" + xmlFileName) as TextAsset;
		if( xmlAsset == false )
			return;
		
		using (System.IO.Stream memStream = new System.IO.MemoryStream(xmlAsset.bytes))
		{
			XmlSerializer xs = new XmlSerializer(typeof(Ts));
			
			Ts dataList = (Ts)xs.Deserialize(memStream);
			
			if( dataList != null )
				foreach (T data in dataList.DataList)
				{
					outList.Add(data);	
				}
		}

	}

    public void LoadResourceXml<T, Ts, K>(TextAsset xmlAsset, Dictionary<K, T> outDic, string path = "DB") where T : IData<K> where Ts : IDataList<T, K>
    {
        if (xmlAsset == false)
            return;


        using (System.IO.Stream memStream = new System.IO.MemoryStream(xmlAsset.bytes))
        {
            XmlSerializer xs = new XmlSerializer(typeof(Ts));

            Ts dataList = (Ts)xs.Deserialize(memStream);

            if (dataList != null)
                foreach (T data in dataList.DataList)
                {
                    if (outDic.ContainsKey(data.Key))
                    {
                        if (data is Text)
                        {
                            Debug.Log(string.Format("Already exist - {0} {1}", data.GetType().Name, (data as Text).Text_ID_Symbol.GetStrSafe()));
                        }
                        else
                        {
                            Debug.Log(string.Format("Already exist - {0} {1}", data.GetType().Name, data.Key));
                        }
                    }
                    else
                    {
                        outDic.Add(data.Key, data);
                    }
                }
        }

    }

    public void LoadResourceXml<T, Ts, K>(TextAsset xmlAsset, List<T> outList, string path = "DB") where T : IData<K> where Ts : IDataList<T, K>
    {
        if (xmlAsset == false)
            return;


        using (System.IO.Stream memStream = new System.IO.MemoryStream(xmlAsset.bytes))
        {
            XmlSerializer xs = new XmlSerializer(typeof(Ts));

            Ts dataList = (Ts)xs.Deserialize(memStream);

            if (dataList != null)
                foreach (T data in dataList.DataList)
                {
                    outList.Add(data);
                }
        }

    }


    public void LoadXmlSaveFile<T, Ts, K>(string xmlFileName, Dictionary<K, T> outDic, bool bForce = false ) where T : IData<K> where Ts : IDataList<T, K>
    {
        if (NetworkManager.Instance.IsActivated && !bForce)
        {
            return;
        }

		string filePath = Application.persistentDataPath + "/Save/" + xmlFileName + ".xml";
		if( !File.Exists (filePath))
		{
            return;
		}


		using (TextReader reader = new StreamReader (filePath))
		{
			XmlSerializer xs = new XmlSerializer(typeof(Ts));


			Ts dataList = (Ts)xs.Deserialize(reader);
			
			if( dataList != null )
			foreach (T data in dataList.DataList)
			{
				outDic.Add(data.Key, data);
			}
			
		} 

    }


    public void CheckCompleteAllLoad()
    {
        bool CheckComplete = true;


        for (int i = 0; i < m_arLoadComplete.Length; ++i)
        {
            if (m_arLoadComplete[i] == false)
            {
                CheckComplete = false;
                Debug.Log((eDB)i);

                break;
            }
        }

        if (CheckComplete == true)
        {
			if( m_EndLoadAction != null )
			{
				LastChapterId = 0;
				foreach ( var item in m_GameChapters.Values )
					LastChapterId = item.chapter_id;
					
				LastHChapterId = 0;
				foreach ( var item in hchapters.Values )
					LastHChapterId = item.chapter_id;
					
				MaxCMatchCount = 0;
				foreach ( var item in cmatchs.Values )
					++MaxCMatchCount;


				foreach ( var item in schapters.Values )
					m_SpecialGameChapters.Add ( item.Key, item );

				foreach ( var item in hchapters.Values )
					m_ChallengeGameChapters.Add ( item.Key, item );


				foreach ( var item in smatchs.Values )
					m_GameMatch.Add ( item.Key, item );
				
				foreach ( var item in hmatchs.Values )
					m_GameMatch.Add ( item.Key, item );
				
				foreach ( var item in rmatchs.Values )
					m_GameMatch.Add ( item.Key, item );
				
				foreach ( var item in cmatchs.Values )
					m_GameMatch.Add ( item.Key, item );


                BuildCollectionListByElement();
                BuildGachaTables();

                schapters.Clear();
				hchapters.Clear();			
				smatchs.Clear();			
				hmatchs.Clear();			
				rmatchs.Clear();			
				cmatchs.Clear();
                
                schapters = null;
				hchapters = null;			
				smatchs = null;		
				hmatchs = null;		
				rmatchs = null;		
				cmatchs = null;

				m_EndLoadAction ();
				m_EndLoadAction = null;
			}
        }
    }


    private System.DateTime lstTime = DateTime.Now;
    public void ReceivedMemoryWarning(string msg)
    {
        if ((System.DateTime.Now - lstTime).TotalSeconds < 3.0f)
        {
            Debug.Log("ReceivedMemoryWarning Skip");
            return;
        }
        lstTime = System.DateTime.Now;

        Debug.Log("ReceivedMemoryWarning ");
        Resources.UnloadUnusedAssets();
    }


}
