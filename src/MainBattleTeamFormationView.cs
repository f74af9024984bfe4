using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class MainBattleTeamFormationView : SimpleComeOutBehaviour
{
	#region const field

	const ushort c_nUserExtraLevel = 5;
	public const int c_nMaxCardCount = 11;

	const float c_fCardItemWidth = 100f;
	const float c_fCardSpace = 10f;

	const float c_fMoveDistance = 40f;
	const float c_fMoveTime = 0.3f;

	const float c_fThumbMoveTime = 0.2f;

	#endregion


	#region Object Member

	public Transform m_ParentBack;
	public Transform m_ParentUserCards;
	public Transform m_ParentRivalCards;
	public Transform m_ParentTopInfo;
	public Transform m_ParentLeftPanel;
	public Transform m_ParentRightPanel;
	public Transform m_ParentCapacity;

	public UICheckbox	m_BtnCheckUserTeam;
	public UICheckbox	m_BtnCheckRivalTeam;

	private Transform	m_transform;

	private List<InvenCard>[]		m_UserPosInvenCardList = new List<InvenCard>[4];	// Index 0 : FW, Index 1 : MF, Index 2 : DF / MF , Index 3 : GK
	private List<InvenCard>[]		m_RivalPosInvenCardList = new List<InvenCard>[4];	// Index 0 : FW, Index 1 : MF, Index 2 : DF / MF , Index 3 : GK
	
	private List<GameObject>		m_UserCardObjectList = new List<GameObject>();
	private List<GameObject>		m_RivalCardObjectList = new List<GameObject>();
	private ArrayList               m_arUserCardList;
    private ArrayList               m_arRivalCardList;
     
    private ePLAYER					m_ShowPlayer;
    private eCONTENT				m_eGameType;
    private eCHAPTER				m_eChapterType;
    private Chapter					m_Chapter;
    private Match					m_Match;

    private FriendInfo				m_Friend;
	private InvenCard				m_PVPSupport;

    private FormationType			m_eFormationType;

    private int						m_nTeamIndex;
    private TeamFormation			m_TeamFormation;

    private bool					m_IsForCreateAllStarMatch;
    

    private int						m_nPlusCardPosIndex;
	private GameObject				m_PlusCardThumbObject;

    private bool					m_CreateCompleteThumbnail;
    
    public bool						m_StartBtnClick;

    #endregion

    #region 함수

    void Awake()
	{
        base.Awake();
        m_transform = transform;
        m_BtnCheckUserTeam.onStateChange = OnUserTeamCheckBtn;
        m_BtnCheckRivalTeam.onStateChange = OnRivalTeamCheckBtn;
        m_BtnCheckUserTeam.isChecked = true;

    }

    public void SetView(eCONTENT gameType, eCHAPTER ChapterType, Chapter chapter, Match match, FriendInfo friend, TeamFormation team = null, bool isForCreateAllStarMatch = false)
    {
        m_CreateCompleteThumbnail = false;
        m_ShowPlayer = ePLAYER.PLAYER_USER;
        m_BtnCheckUserTeam.isChecked = true;
        m_StartBtnClick = false;

        m_eGameType = gameType;
        m_eChapterType = ChapterType;
        m_Chapter = chapter;
        m_Match = match;
        m_Friend = friend;
        m_IsForCreateAllStarMatch = isForCreateAllStarMatch;

        if ( team == null)
        {
			m_nTeamIndex = PlayerPrefs.GetInt("PlayTeamIdx");
			
			if ( m_nTeamIndex == 0 )
				m_nTeamIndex = 1;
				
			m_TeamFormation = Singleton<TeamFormationManager>.Instance.GetFormation(m_nTeamIndex);
			UpdateTeamIndexLabel();
        }
        else
        {
            m_nTeamIndex = 0;
            m_TeamFormation = team;
		}

		Singleton<BattleInfo>.Instance.AllStarRoomSID = (gameType == eCONTENT.ALLSTAR && !isForCreateAllStarMatch) ? Singleton<MatchManager>.Instance.MyAllStarRoomInfo.SID : 0;

		m_ParentBack.Find("BtnLeft").gameObject.SetActive( team == null);
		m_ParentBack.Find("BtnRight").gameObject.SetActive(team == null );

		m_ParentBack.Find("FormationIndex").gameObject.SetActive(team == null);

		m_ParentTopInfo.Find("Rank").gameObject.SetActive(true);
		m_ParentTopInfo.Find("Rank").Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_teamrank");

		if ( m_ShowPlayer == ePLAYER.PLAYER_USER)
	        SetUserPlayerCardObject();
	    else
	        SetRivalPlayerCardObject();	
	        
	    SetPanel(m_ParentLeftPanel, m_TeamFormation.Ace);
		SetPanel(m_ParentRightPanel, m_Friend.CardInfo, (m_Friend.State == FriendInfo.FriendState.VIRTUAL_HERO)? eHELPCARD.HERO : eHELPCARD.FRIEND, m_Friend);

		Singleton<MatchManager>.Instance.PlayMatchId = 0;

        m_CreateCompleteThumbnail = true;

        UpdateBackGround(m_ShowPlayer);
		setOpen();

		MenuMain.instance.SetShowParentBackGround(false);
        //스트라이커 즐팀용
        MenuMain.instance.subContentsMenuBg.SetActive(false);

		if(TutorialManager.CreateInstance) 
		{
            SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.FRIEND, true);
            SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.CARDMANAGE, true);
        }
    }

    public void SetPVPView()
    {
        m_CreateCompleteThumbnail = false;
        m_ShowPlayer = ePLAYER.PLAYER_USER;
        m_BtnCheckUserTeam.isChecked = true;
        m_StartBtnClick = false;
        m_Match = null;

        m_eGameType		= eCONTENT.LEAGUE;
        m_eChapterType	= eCHAPTER.LEAGUE;
        m_Friend		= null;
		m_PVPSupport	= Singleton<PVPLeagueManager>.Instance.PVPSupportCard;
		
		m_IsForCreateAllStarMatch = false;

		m_nTeamIndex = 5;
		m_TeamFormation = Singleton<TeamFormationManager>.Instance.GetFormation(m_nTeamIndex);
		UpdateTeamIndexLabel();


		Singleton<BattleInfo>.Instance.AllStarRoomSID = 0;
		
		
		m_ParentBack.Find("BtnLeft").gameObject.SetActive(m_TeamFormation == null);
		m_ParentBack.Find("BtnRight").gameObject.SetActive(m_TeamFormation == null );

		m_ParentBack.Find("FormationIndex").gameObject.SetActive(m_TeamFormation == null);

		m_ParentTopInfo.Find("Rank").gameObject.SetActive(true);
		m_ParentTopInfo.Find("Rank").Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_teamrank");
		
		SetRivalPlayerCardObject();
		SetUserPlayerCardObject();

		SetPanel(m_ParentLeftPanel, m_TeamFormation.Ace, null, null);
		SetPanel(m_ParentRightPanel, null, null, null);	
		
		Singleton<MatchManager>.Instance.PlayMatchId = 0;
		
		m_CreateCompleteThumbnail = true;
		
		UpdateBackGround(m_ShowPlayer);
		setOpen();
		
		MenuMain.instance.SetShowParentBackGround(false);
		//스트라이커 즐팀용
		MenuMain.instance.subContentsMenuBg.SetActive(false);
	}


    void Update()
    {
        if (!m_CreateCompleteThumbnail)
            return;
        if (m_ShowPlayer != ePLAYER.PLAYER_USER)
            return;

        Transform PlusCardPos = m_ParentUserCards.Find(string.Format("POS_{0}", m_nPlusCardPosIndex));
		MenuCardThumb[] arThumbs = PlusCardPos.GetComponentsInChildren<MenuCardThumb>();
		for ( int i = 0 ; i < arThumbs.Length ; ++i)
		{
			TweenPosition tp = arThumbs[i].GetComponent<TweenPosition>();
			if ( tp != null && !tp.enabled)
			{
				
				if ( arThumbs[i].IsMoveCollider(m_PlusCardThumbObject.transform.localPosition.x))
				{
					float fDist = Mathf.Abs(arThumbs[i].ColliderPosX - m_PlusCardThumbObject.GetComponent<MenuCardThumbFriend>().ColliderPosX);
					if ( fDist > 200.0f )
						continue;

					float fCollPos = arThumbs[i].ColliderPosX;
					arThumbs[i].ColliderPosX = m_PlusCardThumbObject.GetComponent<MenuCardThumbFriend>().ColliderPosX;
					m_PlusCardThumbObject.GetComponent<MenuCardThumbFriend>().ColliderPosX = fCollPos;                    

					int nIndex = arThumbs[i].m_nIndex;
					arThumbs[i].m_nIndex =  m_PlusCardThumbObject.GetComponent<MenuCardThumbFriend>().m_nIndex;
					 m_PlusCardThumbObject.GetComponent<MenuCardThumbFriend>().m_nIndex = nIndex;
					
					
					tp.from = tp.transform.localPosition;
					tp.to = new Vector3(arThumbs[i].ColliderPosX ,arThumbs[i].transform.localPosition.y);
					tp.Play(true);
					tp.Reset();
				}
			}
		}
	}
	

	void FriendThumbUnPress()
	{
		MenuCardThumbFriend cardThumb = m_PlusCardThumbObject.GetComponent<MenuCardThumbFriend>();
		Vector3 vTargetPos = new Vector3(cardThumb.ColliderPosX, m_PlusCardThumbObject.transform.localPosition.y, -1.0f);

		TweenPosition tp = TweenPosition.Begin(m_PlusCardThumbObject, c_fThumbMoveTime, vTargetPos);
		tp.onFinished = EndMoveFriendThumb;
	}

	void EndMoveFriendThumb(UITweener tween)
	{
		Destroy(tween);
	}

	public override void setOpen()
	{
		base.setOpen();

		m_ParentTopInfo.GetComponent<SimpleComeOutBehaviour>().setOpen();
	}

	public override void setClose()
	{
		base.setClose();
		m_ParentTopInfo.GetComponent<SimpleComeOutBehaviour>().setClose();
	}

	//카드 생성하기
	GameObject CreateCardThumbnail( InvenCard InvenCardData, Transform Parent , bool SameFriendLine)
	{
		GameObject CardThumbObject = Instantiate(Resources.Load("Prefab/Main/CardThumb")) as GameObject;
		CardThumbObject.transform.parent = Parent;
		CardThumbObject.transform.localScale = Vector3.one;

		if ( SameFriendLine )
		{
			TweenPosition tp = CardThumbObject.AddComponent("TweenPosition") as TweenPosition;
			tp.method = UITweener.Method.EaseOut;
			tp.duration = c_fThumbMoveTime;
			tp.enabled = false;
		}

        UISprite sprCardThumb = CardThumbObject.transform.Find("Texture").GetComponent<UISprite>();
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(sprCardThumb, InvenCardData.CharInfo, true);

		return CardThumbObject;
	}

	GameObject CreateCardThumbnailFriend( InvenCard InvenCardData, Transform Parent)
	{
		GameObject CardThumbObject = Instantiate(Resources.Load("Prefab/Main/CardThumbFriend")) as GameObject;
		CardThumbObject.transform.parent = Parent;
		CardThumbObject.transform.localScale = Vector3.one;
        
		UIDragObjectLimit limit = CardThumbObject.AddComponent("UIDragObjectLimit") as UIDragObjectLimit;
		limit.dragEffect = UIDragObjectLimit.DragEffect.None;
		limit.target = CardThumbObject.transform;
		limit.scale = Vector3.right;
		limit.ActionUnPress = FriendThumbUnPress;
		CardThumbObject.GetComponent<BoxCollider>().center += -Vector3.forward;

        UISprite sprCardThumb = CardThumbObject.transform.Find("Texture").GetComponent<UISprite>();
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(sprCardThumb, InvenCardData.CharInfo, true);

        return CardThumbObject;
	}

	#region 카드 생성해서 붙이기
	void CreateUserPlayerCards()
	{
		//카드 리스트 정리
        int[] PosCardCount = { 3, 3, 3, 1 };    // FW, MF, DF, GK
		m_UserPosInvenCardList = new List<InvenCard>[4];
		for ( int i = 0 ; i <= 3 ; ++i )
		{
			m_UserPosInvenCardList[i] = new List<InvenCard>();

			for ( int j = 0 ; j < PosCardCount[i] ; ++j)
			{
				if(TutorialManager.CreateInstance || m_TeamFormation.Ace == null)
				{
					m_UserPosInvenCardList[i].Add(m_TeamFormation.GetCardExceptionExtra((eChPosition)(i + 1) , j, c_nUserExtraLevel, eChElement.nothing));
				}
				else
				{
					m_UserPosInvenCardList[i].Add(m_TeamFormation.GetCardExceptionExtra((eChPosition)(i + 1) , j, m_TeamFormation.Ace.Lv, m_TeamFormation.Ace.CharInfo.Ch_Elements[0]));	
				}
			}
		}
		m_nPlusCardPosIndex = (int)m_Friend.CardInfo.CharInfo.Ch_Position - 1;
		if ( m_Friend.CardInfo.CharInfo.Ch_Position == eChPosition.GK )
			m_nPlusCardPosIndex -= 1;
		
		m_UserPosInvenCardList[m_nPlusCardPosIndex].Add(m_Friend.CardInfo);


        //카드 썸네일 리스트
        
        for ( int pos = 0 ; pos < m_UserPosInvenCardList.Length ; ++pos )
		{
			Transform Parent = m_ParentUserCards.Find(string.Format("POS_{0}", pos));
			float startPos = UIUtil.GetFirstPositionByCenterAlign(0f, c_fCardItemWidth, m_UserPosInvenCardList[pos].Count, c_fCardSpace);
			bool isSameFriendLine = (pos == m_nPlusCardPosIndex)?true:false;
	        for ( int i = 0 ; i < m_UserPosInvenCardList[pos].Count ; ++i)
	        {
	        	InvenCard CardInfo  = m_UserPosInvenCardList[pos][i];
	        	bool isAce = (m_TeamFormation.Ace == CardInfo)?true:false;
	        	bool isFriend = (m_Friend.CardInfo == CardInfo)?true:false;
                GameObject obj = null;
                if (isFriend == false)
                {
                    obj = CreateCardThumbnail(CardInfo, Parent, isSameFriendLine);
                }
                else if (isFriend == true)
                {
                    obj = CreateCardThumbnailFriend(CardInfo, Parent);

                    m_PlusCardThumbObject = obj;
                }
                    obj.GetComponent<MenuCardThumbBase>().Init(CardInfo, pos, i, isAce, isFriend, true);
	     
                float fPos = startPos + (i * (c_fCardItemWidth + c_fCardSpace));
	            obj.transform.localPosition = Vector3.right * fPos;
	            
				obj.GetComponent<MenuCardThumbBase>().SetColliderPos(fPos , isSameFriendLine);

                
                if ( isFriend )
                {
                	obj.transform.localPosition += -Vector3.forward;
                
                	UIDragObjectLimit limit = obj.GetComponent<UIDragObjectLimit>();
                	limit.LimitStartPos = new Vector3(startPos,0,-1.0f);
                	limit.LimitEndPos = new Vector3(fPos,0,-1.0f);
                }

                m_UserCardObjectList.Add(obj);
	        }
		}
	}

	void CreatePVPUserPlayerCards()
	{
		//카드 리스트 정리
        int[] PosCardCount = { 3, 3, 3, 1 };    // FW, MF, DF, GK
		m_UserPosInvenCardList = new List<InvenCard>[4];
		for ( int i = 0 ; i <= 3 ; ++i )
		{
			m_UserPosInvenCardList[i] = new List<InvenCard>();

			for ( int j = 0 ; j < PosCardCount[i] ; ++j)
			{
				m_UserPosInvenCardList[i].Add(m_TeamFormation.GetCardExceptionExtra((eChPosition)(i + 1) , j, m_TeamFormation.Ace.Lv, m_TeamFormation.Ace.CharInfo.Ch_Elements[0]));	
			}
		}
		InvenCard FriendCard = Singleton<PVPLeagueManager>.Instance.PVPSupportCard;
		m_nPlusCardPosIndex = (int)FriendCard.CharInfo.Ch_Position - 1;
        if (FriendCard.CharInfo.Ch_Position == eChPosition.GK)
			m_nPlusCardPosIndex -= 1;
		
		m_UserPosInvenCardList[m_nPlusCardPosIndex].Add(FriendCard);


        //카드 썸네일 리스트
        
        for ( int pos = 0 ; pos < m_UserPosInvenCardList.Length ; ++pos )
		{
			Transform Parent = m_ParentUserCards.Find(string.Format("POS_{0}", pos));
			float startPos = UIUtil.GetFirstPositionByCenterAlign(0f, c_fCardItemWidth, m_UserPosInvenCardList[pos].Count, c_fCardSpace);
			bool isSameFriendLine = (pos == m_nPlusCardPosIndex)?true:false;
	        for ( int i = 0 ; i < m_UserPosInvenCardList[pos].Count ; ++i)
	        {
	        	InvenCard CardInfo  = m_UserPosInvenCardList[pos][i];
	        	bool isAce = (m_TeamFormation.Ace == CardInfo)?true:false;
                bool isFriend = (CardInfo.Handle == Singleton<PVPLeagueManager>.Instance.SupportCardID) ? true : false;
                GameObject obj = null;
                if (isFriend == false)
                {
                    obj = CreateCardThumbnail(CardInfo, Parent, isSameFriendLine);
                }
                else if (isFriend == true)
                {
                    obj = CreateCardThumbnailFriend(CardInfo, Parent);

                    m_PlusCardThumbObject = obj;
                }
                    obj.GetComponent<MenuCardThumbBase>().Init(CardInfo, pos, i, isAce, isFriend, true);
	     
                float fPos = startPos + (i * (c_fCardItemWidth + c_fCardSpace));
	            obj.transform.localPosition = Vector3.right * fPos;
	            
				obj.GetComponent<MenuCardThumbBase>().SetColliderPos(fPos , isSameFriendLine);

                
                if ( isFriend )
                {
                	obj.transform.localPosition += -Vector3.forward;
                
                	UIDragObjectLimit limit = obj.GetComponent<UIDragObjectLimit>();
                	limit.LimitStartPos = new Vector3(startPos,0,-1.0f);
                	limit.LimitEndPos = new Vector3(fPos,0,-1.0f);
                }

                m_UserCardObjectList.Add(obj);
	        }
		}
	}

	void CreateRivalPlayerCards()
	{
        //카드 수집 (중복있는것은 싹다 제거된 상태)

        
        int[] arRivalCardHandle = { m_Match.match_player_f1, m_Match.match_player_f2, m_Match.match_player_f3, m_Match.match_player_f4,
                                    m_Match.match_player_m1, m_Match.match_player_m2, m_Match.match_player_m3, m_Match.match_player_m4,
                                    m_Match.match_player_d1, m_Match.match_player_d2, m_Match.match_player_d3, m_Match.match_player_d4,
                                    m_Match.match_player_g,                           0,                           0,                            0};
        int[] arRivalCardLevel = { m_Match.match_player_f1_lv, m_Match.match_player_f2_lv, m_Match.match_player_f3_lv, m_Match.match_player_f4_lv,
                                   m_Match.match_player_m1_lv, m_Match.match_player_m2_lv, m_Match.match_player_m3_lv, m_Match.match_player_m4_lv,
                                   m_Match.match_player_d1_lv, m_Match.match_player_d2_lv, m_Match.match_player_d3_lv, m_Match.match_player_d4_lv,
                                   m_Match.match_player_g_lv,   0,                         0,                          0};


        //FW MF DF GK의 순서대로 모두 몇장을 뽑아서 쓸지에 대한 count
        int[] PosCardCount = new int[] {0, 0, 0, 0 };
        for(int posIndex = 0 ; posIndex < 4 ; ++posIndex)
        {
            for(int cardIndex = 0 ; cardIndex < 4 ; ++cardIndex)
            {
                if (arRivalCardHandle[posIndex * 4 + cardIndex] != 0)
                    PosCardCount[posIndex]++;
            }
        }

        byte[] arSl = new byte[] { 1, 0, 0, 0 };		//스킬 레벨
        if (m_Match != null && m_Match.match_skill_lv > 0)
        {
            for (int i = 0; i < arSl.Length; ++i)
                arSl[i] = (byte)m_Match.match_skill_lv;
        }


        int[] arPosCardCount = {PosCardCount[0],PosCardCount[1],PosCardCount[2],PosCardCount[3] };


		//카드 리스트 준비
		m_RivalPosInvenCardList = new List<InvenCard>[4];
		for ( int i = 0 ; i <= 3 ; ++i )
		{
			m_RivalPosInvenCardList[i] = new List<InvenCard>();

			int startIndex = i * 4;
            for ( int j = 0 ; j < arPosCardCount[i] ; ++j)
			{
                InvenCard InvenCardItem = null;
                if(m_Match is RMatch)
                {
                    InvenCardItem = new InvenCard(Singleton<HandleGenerator>.Instance.Gen(), arRivalCardHandle[startIndex + j], (ushort)Singleton<ColosseumManager>.Instance.ChampMatchLv, 0, 0, 0, 0, 0, 0, 0, arSl);
                }
                else
                {
                    InvenCardItem = new InvenCard(Singleton<HandleGenerator>.Instance.Gen(), arRivalCardHandle[startIndex + j], (ushort)arRivalCardLevel[startIndex + j], 0, 0, 0, 0, 0, 0, 0, arSl);
                }
                m_RivalPosInvenCardList[i].Add(InvenCardItem);

			}				
		}

        // 아래부터 UI QA 사항으로 Rival Thumbs 는 반대로 쌓는다.
		int rivalPosIndex = 3;
        for (int pos = 0; pos < m_RivalPosInvenCardList.Length; ++pos)
        {
			Transform Parent = m_ParentRivalCards.Find(string.Format("POS_{0}", rivalPosIndex));
            float startPos = UIUtil.GetFirstPositionByCenterAlign(0f, c_fCardItemWidth, m_RivalPosInvenCardList[pos].Count, c_fCardSpace);
            for (int i = 0; i < m_RivalPosInvenCardList[pos].Count; ++i)
			{
				InvenCard CardInfo  = m_RivalPosInvenCardList[pos][i];
	        	
	        	bool isAce = (CardInfo.CharInfo.Ch_ID == m_Match.match_player_ace)?true:false;
	        	
	        	GameObject obj = null;
	        	obj = CreateCardThumbnail(CardInfo, Parent, false);
			    obj.GetComponent<MenuCardThumbBase>().Init(CardInfo, pos, i, isAce, false ,false);
	     
                float fPos = startPos + (i * (c_fCardItemWidth + c_fCardSpace));
	            obj.transform.localPosition = Vector3.right * fPos;
	            
				obj.GetComponent<MenuCardThumbBase>().SetColliderPos(fPos , false);

                m_RivalCardObjectList.Add(obj);
			}				
            rivalPosIndex--;
		}
	}

	void CreatePVPRivalPlayerCards()
	{
		int[] PosCardCount = { 3, 3, 3, 1 };    // FW, MF, DF, GK
		int j = 0;


		m_RivalPosInvenCardList = new List<InvenCard>[4];
		InvenCard AceInfo = Singleton<PVPLeagueManager>.Instance.GetTargetAceInfo();
		for ( int i = 0 ; i <= 3 ; ++i )
		{
			m_RivalPosInvenCardList[i] = new List<InvenCard>();

			for ( int k = 0 ; k < PosCardCount[i] ; ++k)
			{
				m_RivalPosInvenCardList[i].Insert(0, Singleton<PVPLeagueManager>.Instance.TargetTeam[j]);
				j++;
			}				
		} 

		InvenCard ExtraInfo = Singleton<PVPLeagueManager>.Instance.TargetTeam[10];		//마지막 엑스트라는 array[10]
		if(ExtraInfo.ID == 0)
        {
        	ExtraInfo = Singleton<TeamFormationManager>.Instance.CreateExceptitonExtra(eChPosition.MF, AceInfo.Lv, AceInfo.CharInfo.Ch_Elements[0]);
        }
        int posExtra = (int)ExtraInfo.CharInfo.Ch_Position - 1;
		if ( ExtraInfo.CharInfo.Ch_Position == eChPosition.GK )
			posExtra -= 1;
		
		m_RivalPosInvenCardList[posExtra].Add(ExtraInfo);

		//썸네일 생성
		int posIndex = 3;
        for (int pos = 0; pos < m_RivalPosInvenCardList.Length; ++pos)
        {
			Transform Parent = m_ParentRivalCards.Find(string.Format("POS_{0}", posIndex));
            float startPos = UIUtil.GetFirstPositionByCenterAlign(0f, c_fCardItemWidth, m_RivalPosInvenCardList[pos].Count, c_fCardSpace);
            for (int i = 0; i < m_RivalPosInvenCardList[pos].Count; ++i)
			{
				InvenCard CardInfo  = m_RivalPosInvenCardList[pos][i];
	        	
	        	bool isAce = (CardInfo.Handle == AceInfo.Handle)?true:false;
	        	
	        	GameObject obj = null;
	        	obj = CreateCardThumbnail(CardInfo, Parent, false);
			    obj.GetComponent<MenuCardThumbBase>().Init(CardInfo, pos, i, isAce, false ,false);
	     
                float fPos = startPos + (i * (c_fCardItemWidth + c_fCardSpace));
	            obj.transform.localPosition = Vector3.right * fPos;
	            
				obj.GetComponent<MenuCardThumbBase>().SetColliderPos(fPos , false);

                m_RivalCardObjectList.Add(obj);
			}				
			posIndex--;
		}
	}
	#endregion

	void SetUserPlayerCardObject()		//카드의 썸네일 만들어서 씬에 추가하기
	{
		//카드 오브젝트 생성
		for ( int i = 0 ; i < m_UserCardObjectList.Count ; ++i )
		{
			GameObject obj = m_UserCardObjectList[i];
			if ( obj != null )
				Destroy(obj);
		}
		m_UserCardObjectList.Clear();
		
		
		//카드 데이타 리스트 초기화
		for ( int i = 0 ; i < m_UserPosInvenCardList.Length ; ++i)
		{
			if ( m_UserPosInvenCardList[i] != null)
				m_UserPosInvenCardList[i].Clear();
		}
		m_UserPosInvenCardList = null;
		
		// 카드 데이타 생성
		if(m_eGameType == eCONTENT.LEAGUE)
			CreatePVPUserPlayerCards();
		else
			CreateUserPlayerCards();

		// 오버롤 다시 세팅
		SetTeamRank(m_UserPosInvenCardList);
	}

	void SetRivalPlayerCardObject()		//카드의 썸네일 만들어서 씬에 추가하기
	{
		//카드 오브젝트 생성
		for ( int i = 0 ; i < m_RivalCardObjectList.Count ; ++i )
		{
			GameObject obj = m_RivalCardObjectList[i];
			if ( obj != null )
				Destroy(obj);
		}
		m_RivalCardObjectList.Clear();
		
		
		//카드 데이타 리스트 초기화
		for ( int i = 0 ; i < m_RivalPosInvenCardList.Length ; ++i)
		{
			if ( m_RivalPosInvenCardList[i] != null)
				m_RivalPosInvenCardList[i].Clear();
		}
		m_RivalPosInvenCardList = null;

		if(m_eGameType == eCONTENT.LEAGUE)
			CreatePVPRivalPlayerCards();
		else
			CreateRivalPlayerCards();

		SetTeamRank(m_RivalPosInvenCardList);
	}
    

	void SetUserPlayerCards()		//InvenCard인스턴스로 어레이리스트를 채워준다.
    {
        m_TeamFormation.CheckAllPositionBonus(true);
        InvenCard aceInfo = m_TeamFormation.Ace;
        m_arUserCardList = new ArrayList();

        for (int posIndex = 0; posIndex < m_UserPosInvenCardList.Length; ++posIndex)
        {
			if(m_nPlusCardPosIndex == posIndex)
			{
				Transform Parent = m_ParentUserCards.Find(string.Format("POS_{0}", posIndex));
				MenuCardThumbBase[] arThumbs = Parent.GetComponentsInChildren<MenuCardThumbBase>();

				int nSettingCount = 0;
				for ( int i = 0 ; i < Parent.childCount ; ++i)
				{
					MenuCardThumbBase Thumb = Parent.GetChild(i).GetComponent<MenuCardThumbBase>();
					if(Thumb.m_nIndex == nSettingCount)
					{
						Card card = new Card();
						card.data = Thumb.m_InvenCard;
						if (card.data == aceInfo)
							card.isAce = true;
						if(m_Friend != null && card.data == m_Friend.CardInfo)
							card.eHelpCard = eHELPCARD.FRIEND;
						
						card.eSkillEffPos = (eSKILL_EFF_POS)posIndex;
						if(posIndex == 3)
							card.eSkillEffPos = eSKILL_EFF_POS.DF;
						card.data.CalcGameStats();
						m_arUserCardList.Add(card);

						nSettingCount++;
						i = -1;
						continue;
					}
				}

			}
			else
			{
				for (int i = 0; i < m_UserPosInvenCardList[posIndex].Count; ++i)
				{
					Card card = new Card();
					card.data = m_UserPosInvenCardList[posIndex][i];
					if (card.data == aceInfo)
						card.isAce = true;

					if(m_Friend != null && card.data == m_Friend.CardInfo)
						card.eHelpCard = eHELPCARD.FRIEND;


                    if (posIndex == 3)
                        card.IsGK = true;
					card.eSkillEffPos = (eSKILL_EFF_POS)posIndex;
					if(posIndex == 3)
                        card.eSkillEffPos = eSKILL_EFF_POS.DF;
                    card.data.CalcGameStats();
					m_arUserCardList.Add(card);
				}
			}
        }

		if ( m_UserPosInvenCardList[0].Count == 4 )
			m_eFormationType = FormationType.f334;
		else if ( m_UserPosInvenCardList[1].Count == 4 )
			m_eFormationType = FormationType.f343;
		else if ( m_UserPosInvenCardList[2].Count == 4 )
			m_eFormationType = FormationType.f433;
			
        Singleton<BattleInfo>.Instance.SetPlayerCards(m_arUserCardList, m_eFormationType);
        Singleton<BattleInfo>.Instance.SetMatchData(m_eGameType, m_eChapterType, m_Chapter, m_Match);
        Singleton<BattleInfo>.Instance.Friend = m_Friend;
    }

	void SetRivalPlayerCards()
    {
        //카드 수집 (중복있는것은 싹다 제거된 상태)
        int[] arRivalCardHandle = { m_Match.match_player_f1, m_Match.match_player_f2, m_Match.match_player_f3, m_Match.match_player_f4,
                                    m_Match.match_player_m1, m_Match.match_player_m2, m_Match.match_player_m3, m_Match.match_player_m4,
                                    m_Match.match_player_d1, m_Match.match_player_d2, m_Match.match_player_d3, m_Match.match_player_d4,
                                    m_Match.match_player_g,                           0,                           0,                            0};
        int[] arRivalCardLevel = { m_Match.match_player_f1_lv, m_Match.match_player_f2_lv, m_Match.match_player_f3_lv, m_Match.match_player_f4_lv,
                                   m_Match.match_player_m1_lv, m_Match.match_player_m2_lv, m_Match.match_player_m3_lv, m_Match.match_player_m4_lv,
                                   m_Match.match_player_d1_lv, m_Match.match_player_d2_lv, m_Match.match_player_d3_lv, m_Match.match_player_d4_lv,
                                   m_Match.match_player_g_lv,   0,                         0,                          0};


        //FW MF DF GK의 순서대로 모두 몇장을 뽑아서 쓸지에 대한 count
        int[] PosCardCount = new int[] {0, 0, 0, 0 };
        for(int posIndex = 0 ; posIndex < 4 ; ++posIndex)
        {
            for(int cardIndex = 0 ; cardIndex < 4 ; ++cardIndex)
            {
                if (arRivalCardHandle[posIndex * 4 + cardIndex] != 0)
                    PosCardCount[posIndex]++;
            }
        }


        //어떤 포지션을 몇명씩 뽑아야할지 정리
        FormationType ft;
        if (PosCardCount[0] == 4)
            ft = FormationType.f334;
        else if (PosCardCount[1] == 4)
            ft = FormationType.f343;
        else
            ft = FormationType.f433;

        int[] arPosCardCount = new int[c_nMaxCardCount];    // FW MF DF GK
        PosCardCount.CopyTo(arPosCardCount, 0);

        // match table 스킬 레벨
        byte[] arSl = new byte[] { 1, 0, 0, 0 };		//스킬 레벨
        
        if (m_Match != null && m_Match.match_skill_lv > 0)
        {
            for (int i = 0; i < arSl.Length; ++i)
                arSl[i] = (byte)m_Match.match_skill_lv;
        }

        //상대편 카드 어레이리스트 정리
        m_arRivalCardList = new ArrayList();
        for (int i = 0, j = 0; i < arRivalCardHandle.Length; ++i)
        {
            if (arRivalCardHandle[i] == 0)
                continue;

            Card card = new Card();
            InvenCard InvenCardItem = new InvenCard(Singleton<HandleGenerator>.Instance.Gen(), arRivalCardHandle[i], (ushort)arRivalCardLevel[i], 0, 0, 0, 0, 0, 0, 0, arSl);

            card.data = InvenCardItem;

            if (arRivalCardHandle[i] == m_Match.match_player_ace)
                card.isAce = true;

            if (arRivalCardHandle[i] == m_Match.match_player_g)
                card.IsGK = true;

            arPosCardCount[j]--;
            if (arPosCardCount[j] < 0)
            {
                j++;
                arPosCardCount[j]--;
            }
            card.eSkillEffPos = (eSKILL_EFF_POS)j;
            if(card.eSkillEffPos == eSKILL_EFF_POS.MAX)
                card.eSkillEffPos = eSKILL_EFF_POS.DF;
            m_arRivalCardList.Add(card);
        }
        arPosCardCount = null;

        //카드 정보 설정
        Singleton<BattleInfo>.Instance.SetRivalCards(m_arRivalCardList, ft);


    }
    void SetChampColosseumRivalPlayerCards()
    {
        //카드 수집 (중복있는것은 싹다 제거된 상태)
        int[] arRivalCardHandle = { m_Match.match_player_f1, m_Match.match_player_f2, m_Match.match_player_f3, m_Match.match_player_f4,
                                    m_Match.match_player_m1, m_Match.match_player_m2, m_Match.match_player_m3, m_Match.match_player_m4,
                                    m_Match.match_player_d1, m_Match.match_player_d2, m_Match.match_player_d3, m_Match.match_player_d4,
                                    m_Match.match_player_g,    0,                      0,                     0};

        int championLevel = Singleton<ColosseumManager>.Instance.ChampMatchLv;
        
        //FW MF DF GK의 순서대로 모두 몇장을 뽑아서 쓸지에 대한 count
        int[] PosCardCount = new int[] { 0, 0, 0 , 0 };
        for (int posIndex = 0; posIndex < 4; ++posIndex)
        {
            for (int cardIndex = 0; cardIndex < 4; ++cardIndex)
            {
                if (arRivalCardHandle[posIndex * 4 + cardIndex] != 0)
                    PosCardCount[posIndex]++;
            }
        }


        //어떤 포지션을 몇명씩 뽑아야할지 정리
        FormationType ft;
        if (PosCardCount[0] == 4)
            ft = FormationType.f334;
        else if (PosCardCount[1] == 4)
            ft = FormationType.f343;
        else
            ft = FormationType.f433;

        int[] arPosCardCount = new int[c_nMaxCardCount];    // FW MF DF GK
        PosCardCount.CopyTo(arPosCardCount, 0);

        //상대편 카드 어레이리스트 정리
        m_arRivalCardList = new ArrayList();
        for (int i = 0, j = 0; i < arRivalCardHandle.Length; ++i)
        {
            if (arRivalCardHandle[i] == 0)
                continue;

            Card card = new Card();
            InvenCard InvenCardItem = new InvenCard(Singleton<HandleGenerator>.Instance.Gen(), arRivalCardHandle[i], (ushort)championLevel, 0);
            
            card.data = InvenCardItem;

            if (arRivalCardHandle[i] == m_Match.match_player_ace)
                card.isAce = true;

            if (arRivalCardHandle[i] == m_Match.match_player_g)
                card.IsGK = true;

            arPosCardCount[j]--;
            if (arPosCardCount[j] < 0)
            {
                j++;
                arPosCardCount[j]--;
            }
            card.eSkillEffPos = (eSKILL_EFF_POS)j;
            if(card.eSkillEffPos == eSKILL_EFF_POS.MAX)
                card.eSkillEffPos = eSKILL_EFF_POS.DF;
            m_arRivalCardList.Add(card);
        }
        arPosCardCount = null;

        //카드 정보 설정
        Singleton<BattleInfo>.Instance.SetRivalCards(m_arRivalCardList, ft);
    }
    
    //PVP
	void SetPVPRivalPlayerCards()
	{
		InvenCard AceInfo = Singleton<PVPLeagueManager>.Instance.GetTargetAceInfo();

		int nCount = 0;
		eChPosition pos = eChPosition.NONE;
		for ( int i = 0 ; i < 10 ; ++i )
		{
			nCount = i%3;
			if ( nCount == 0 )
				pos++;

			int posIndex = (int)pos;
			if(Singleton<PVPLeagueManager>.Instance.TargetTeam[i] != null && Singleton<PVPLeagueManager>.Instance.TargetTeam[i].ID != 0)
			{
				Singleton<TeamFormationManager>.Instance.SetPositionBonus(Singleton<PVPLeagueManager>.Instance.TargetTeam[i], pos, nCount);
			}

		}
		
		m_arRivalCardList = new ArrayList();
		FormationType ft = FormationType.f334;
		if (m_RivalPosInvenCardList[0].Count == 4)
            ft = FormationType.f334;
        else if (m_RivalPosInvenCardList[1].Count == 4)
            ft = FormationType.f343;
        else if (m_RivalPosInvenCardList[2].Count == 4)
            ft = FormationType.f433;
            
		for ( int i = 0 ; i < m_RivalPosInvenCardList.Length ; ++i )
		{
            for (int j = 0; j < m_RivalPosInvenCardList[i].Count; ++j)
            {
                Card card = new Card();
                card.data = m_RivalPosInvenCardList[i][j];

                if (card.data == AceInfo)
                    card.isAce = true;

                if (i == 3)
                    card.IsGK = true;

                card.eSkillEffPos = (eSKILL_EFF_POS)i;
                if (i == 3)
                    card.eSkillEffPos = eSKILL_EFF_POS.DF;
                card.data.CalcGameStats();
                m_arRivalCardList.Add(card);
            }
		}
		
        Singleton<BattleInfo>.Instance.SetRivalCards(m_arRivalCardList, ft);
	}



	
	void TeamChangeLeftBtnClick()
	{
		//버튼은 플레이어를 보고있을때만 유효함
		if ( m_ShowPlayer == ePLAYER.PLAYER_RIVAL )
			return;

		if ( m_nTeamIndex > 1 )
		{
			m_CreateCompleteThumbnail = false;

			MenuCardThumbBase[] arThumbs = m_ParentUserCards.GetComponentsInChildren<MenuCardThumbBase>();
			for (int i = 0 ; i < arThumbs.Length ; ++i)
				arThumbs[i].CopyAndFadeOut(-c_fMoveDistance , c_fMoveTime);
			
			SetTeamChange( m_nTeamIndex - 1 );

			for (int i = 0 ; i < arThumbs.Length ; ++i)
				arThumbs[i].MoveFadeOut(m_UserCardObjectList[i], c_fMoveDistance, c_fMoveTime);

			
			arThumbs[0].EndMoveOutAction = EndThumbsMoveOut;
		}
	}

	void TeamChangeRightBtnClick()
	{
		//버튼은 플레이어를 보고있을때만 유효함
		if ( m_ShowPlayer == ePLAYER.PLAYER_RIVAL )
			return;

		if ( m_nTeamIndex < 5 )
		{
			MenuCardThumbBase[] arThumbs = m_ParentUserCards.GetComponentsInChildren<MenuCardThumbBase>();
			for (int i = 0 ; i < arThumbs.Length ; ++i)
				arThumbs[i].CopyAndFadeOut(c_fMoveDistance, c_fMoveTime);
			
			SetTeamChange( m_nTeamIndex + 1 );

			for (int i = 0 ; i < arThumbs.Length ; ++i)
				arThumbs[i].MoveFadeOut(m_UserCardObjectList[i], -c_fMoveDistance, c_fMoveTime);

			arThumbs[0].EndMoveOutAction = EndThumbsMoveOut;

		}
	}
	
	void EndThumbsMoveOut()
	{
		StartCoroutine(CreateSameFriendLineTweenPosition());
	}

	IEnumerator CreateSameFriendLineTweenPosition()
	{
		yield return null;
		
		int nFriendLinePos = 0;
		if(m_Friend != null)
		{
			nFriendLinePos = (int)m_Friend.CardInfo.CharInfo.Ch_Position - 1;
			if ( m_Friend.CardInfo.CharInfo.Ch_Position == eChPosition.GK )
				nFriendLinePos -= 1;
		}else if(m_eGameType == eCONTENT.LEAGUE){			//PVP에선 에서 상대의 정보를 보여줄 mypage가 없기 때문에 friend의 테두리를 표시해준다.
			InvenCard PVPSupportCard = Singleton<PVPLeagueManager>.Instance.PVPSupportCard;
			nFriendLinePos = (int)PVPSupportCard.CharInfo.Ch_Position - 1;
			if ( PVPSupportCard.CharInfo.Ch_Position == eChPosition.GK )
				nFriendLinePos -= 1;
		}
		
		MenuCardThumbBase[] arThumbs = m_ParentUserCards.GetComponentsInChildren<MenuCardThumbBase>();
		for ( int i = 0 ; i < arThumbs.Length ; ++i)
		{
			if ( arThumbs[i].m_nPos == nFriendLinePos )
			{
				GameObject ThumbObject = arThumbs[i].gameObject;
				TweenPosition ThumbTwPos = ThumbObject.AddComponent("TweenPosition") as TweenPosition;
                ThumbTwPos.method = UITweener.Method.EaseOut;
                ThumbTwPos.duration = c_fThumbMoveTime;
                ThumbTwPos.enabled = false;
			}
		}
			
		m_CreateCompleteThumbnail = true;	
	}

	void SetTeamChange(int _TeamIndex)
	{
		m_nTeamIndex = _TeamIndex;
		m_TeamFormation = Singleton<TeamFormationManager>.Instance.GetFormation(m_nTeamIndex);
		
		//화면 팀 번호 출력 업데이트
		UpdateTeamIndexLabel();

		SetUserPlayerCardObject();

		SetPanel(m_ParentLeftPanel, m_TeamFormation.Ace);
		UpdateTeamCapacity(m_UserPosInvenCardList);
	}


	void UpdateTeamIndexLabel()
	{
		Transform Parent = m_ParentBack.Find("FormationIndex");
		for ( int i = 0 ; i < Parent.childCount ; ++i)
		{
			Transform child = Parent.Find(string.Format("Index{0}", i));
			if ( i == m_nTeamIndex -1 )
			{	
				child.Find("On").gameObject.SetActive(true);
			}
			else
			{
				child.Find("On").gameObject.SetActive(false);
			}
		}
	}

	void UpdateTeamCapacity(List<InvenCard>[] InvenCardList)
	{
		//총 유저 카드 코스트
		int nCost = GetTeamCapacity(InvenCardList);
		UILabel lbVal = m_ParentCapacity.Find("ValLabel").GetComponent<UILabel>();
		lbVal.text = nCost.ToString();
	}

    void UpdateBackGround(ePLAYER player)
    {
        Transform Parent = m_ParentBack.Find("BG");
        Parent.Find("GroundUser").gameObject.SetActive(false);
        Parent.Find("GroundRival").gameObject.SetActive(false);

        if (player == ePLAYER.PLAYER_USER)
        {
            Parent.Find("GroundUser").gameObject.SetActive(true);
        }
        else if (player == ePLAYER.PLAYER_RIVAL)
        {
            Parent.Find("GroundRival").gameObject.SetActive(true);

        }
    }

	void OnUserTeamCheckBtn(bool bState)
	{
		UnityEngine.Debug.Log(bState);
		if(bState && m_TeamFormation != null)
		{
			m_ParentUserCards.gameObject.SetActive(true);
			m_ParentRivalCards.gameObject.SetActive(false);
			
            SetUserPlayerCardObject();
	        //setPanel
	        SetPanel(m_ParentLeftPanel, m_TeamFormation.Ace, null, null);

	        if ( m_eGameType == eCONTENT.LEAGUE)
	        	SetPanel(m_ParentRightPanel, null);
	        else
				SetPanel(m_ParentRightPanel, m_Friend.CardInfo, (m_Friend.State == FriendInfo.FriendState.VIRTUAL_HERO)? eHELPCARD.HERO : eHELPCARD.FRIEND, m_Friend);
			
			m_ShowPlayer = ePLAYER.PLAYER_USER;
			
			UpdateTeamCapacity(m_UserPosInvenCardList);
			
			UpdateBackGround(m_ShowPlayer);
			
			EnableRank(true);
		}
	}
	

	void OnRivalTeamCheckBtn(bool bState)
	{
		UnityEngine.Debug.Log(bState);
		if(bState && m_TeamFormation != null)
		{
			m_ParentUserCards.gameObject.SetActive(false);
			m_ParentRivalCards.gameObject.SetActive(true);

			SetRivalPlayerCardObject();

			//setPanel
			if ( m_eGameType == eCONTENT.LEAGUE)
			{
				SetRivalPanel(m_ParentLeftPanel, Singleton<PVPLeagueManager>.Instance.GetTargetAceInfo().CharInfo.Ch_ID);
	        	SetPanel(m_ParentRightPanel, null, null, null);
			}else{
				SetRivalPanel(m_ParentLeftPanel, m_Match.match_player_ace);
				SetPanel(m_ParentRightPanel, null, null, null);
			}
			
			m_ShowPlayer = ePLAYER.PLAYER_RIVAL;
			
			UpdateTeamCapacity(m_RivalPosInvenCardList);
			
			UpdateBackGround(m_ShowPlayer);
			EnableRank(false);
		}
	}

	
	void EnableRank( bool bEnable )
	{
		m_ParentTopInfo.Find("Rank").gameObject.SetActive(bEnable);
	}
	
	
	void ClearCardObjects(Transform ParentCards)
	{
		//컬렉션 정리 
		for(int posIndex = 0 ; posIndex < ParentCards.childCount ; ++posIndex)
        {
			Transform Parent = ParentCards.Find(string.Format("POS_{0}", posIndex));
            foreach (Transform child in Parent)
			{
				Destroy(child.gameObject);
			}
		}
	}

	void SetPanel(Transform Parent, InvenCard InvenCardInfo , eHELPCARD? HelpCard = null, FriendInfo _FriendInfo = null)  // 왼쪽이면 유저카드 아니면 우정카드
	{
		if ( InvenCardInfo == null )
		{
			Parent.gameObject.SetActive(false);
			return;
		}
		
		Parent.gameObject.SetActive(true);
		
		Transform Card = Parent.Find("Card");
		
		eChElement Element = InvenCardInfo.CharInfo.Ch_Element;

        UISprite ElementIcon = Card.Find("ElementIcon").GetComponent<UISprite>();
		ElementIcon.spriteName = Singleton<ResourceManager>.Instance.GetFriendElementIconSprName(Element);

        UISprite ElementFrame = Card.Find("Frame").GetComponent<UISprite>();
		ElementFrame.spriteName = Singleton<ResourceManager>.Instance.GetFriendElementFrameSprName(Element);

        UILabel LabelLevel = Card.Find("LabelLevel").GetComponent<UILabel>();
		LabelLevel.text = InvenCardInfo.Lv.ToString();
        LabelLevel.color = Singleton<ResourceManager>.Instance.GetElementColor(Element);

        UISprite SprLevel = Card.Find("SprLevel").GetComponent<UISprite>();
		SprLevel.color = Singleton<ResourceManager>.Instance.GetElementColor(Element);


		Transform PanelBG = Card.Find("PanelBG");

        UISprite BgTexture = PanelBG.Find("BgTexture").GetComponent<UISprite>();
        BgTexture.spriteName = Singleton<ResourceManager>.Instance.GetCardFrameBackSpriteName(Element, InvenCardInfo.CharInfo.Ch_Value, false);

        UITexture TexCard = PanelBG.Find("TexCard").GetComponent<UITexture>();
		string ImageName = Singleton<ResourceManager>.Instance.GetCardImageCSName(InvenCardInfo.CharInfo);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexCard.gameObject, ImageName, typeof(UITexture), false);
		Singleton<ResourceManager>.Instance.AdjustPositionFriendListCardImg(TexCard.transform, InvenCardInfo.CharInfo);

		//스킬정보 추출
		Transform SkillInfo = Parent.Find("SkillInfo");
		UILabel SkillName = SkillInfo.Find("LabelName").GetComponent<UILabel>();
		UILabel SkillDesc = SkillInfo.Find("LabelDesc").GetComponent<UILabel>();

		if ( _FriendInfo != null && InvenCardInfo.AceSkill != null && _FriendInfo.State == FriendInfo.FriendState.ADVENTURER )
		{
			SkillName.text = SingletonBehaviour<DBManager>.Instance.GetText("preview_friend_skill");
			SkillDesc.text = InvenCardInfo.AceSkill.GetDescStr(InvenCardInfo.Lv, 1);
			SkillDesc.alpha = 0.3f;
		}else if ( InvenCardInfo.AceSkill != null)
		{
			SkillName.text = SingletonBehaviour<DBManager>.Instance.GetText(InvenCardInfo.AceSkill.Sk_na_id_Symbol);
			SkillDesc.text = InvenCardInfo.AceSkill.GetDescStr(InvenCardInfo.Lv, 1);
			SkillDesc.alpha = 1.0f;
		}else {
			SkillName.text = string.Empty;
			SkillDesc.text = string.Empty;
		}

		if (HelpCard != null )
		{
			Card.Find("Type").GetComponent<UISprite>().spriteName = Singleton<ResourceManager>.Instance.GetHelpCardTypeSprName(HelpCard);
			Singleton<BattleInfo>.Instance.m_eHelpCard = (eHELPCARD)HelpCard;
		}
	}


	void SetRivalPanel(Transform Parent, int nAceId)
	{
        Character Ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(nAceId);
                
		if ( Ch == null )
		{
			Parent.gameObject.SetActive(false);
			return;
		}
		InvenCard InvenCardInfo = null;
		for ( int i = 0 ; i < m_RivalCardObjectList.Count ; ++i )
		{
			MenuCardThumbBase CardThumb  = m_RivalCardObjectList[i].GetComponent<MenuCardThumbBase>();
			if(CardThumb.m_InvenCard.CharInfo.Ch_ID == nAceId )
			{
				InvenCardInfo = CardThumb.m_InvenCard;
			}
		}

        if (InvenCardInfo == null)
        {
            Parent.gameObject.SetActive(false);
            return;
        }
		

		Transform Card = Parent.Find("Card");
		eChElement Element = InvenCardInfo.CharInfo.Ch_Element;
        UISprite ElementIcon = Card.Find("ElementIcon").GetComponent<UISprite>();
		ElementIcon.spriteName = Singleton<ResourceManager>.Instance.GetFriendElementIconSprName(Element);

        UISprite ElementFrame = Card.Find("Frame").GetComponent<UISprite>();
		ElementFrame.spriteName = Singleton<ResourceManager>.Instance.GetFriendElementFrameSprName(Element);

        UILabel LabelLevel = Card.Find("LabelLevel").GetComponent<UILabel>();
		LabelLevel.text = InvenCardInfo.Lv.ToString();
        LabelLevel.color = Singleton<ResourceManager>.Instance.GetElementColor(Element);

        UISprite SprLevel = Card.Find("SprLevel").GetComponent<UISprite>();
		SprLevel.color = Singleton<ResourceManager>.Instance.GetElementColor(Element);


		Transform PanelBG = Card.Find("PanelBG");

        UISprite BgTexture = PanelBG.Find("BgTexture").GetComponent<UISprite>();
        BgTexture.spriteName = Singleton<ResourceManager>.Instance.GetCardFrameBackSpriteName(Element, InvenCardInfo.CharInfo.Ch_Value, false);

        UITexture TexCard = PanelBG.Find("TexCard").GetComponent<UITexture>();
        string ImageName = Singleton<ResourceManager>.Instance.GetCardImageCSName(InvenCardInfo.CharInfo);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexCard.gameObject, ImageName, typeof(UITexture), false);
		Singleton<ResourceManager>.Instance.AdjustPositionFriendListCardImg(TexCard.transform, InvenCardInfo.CharInfo);

		//스킬정보 추출
		Transform SkillInfo = Parent.Find("SkillInfo");
		UILabel SkillName = SkillInfo.Find("LabelName").GetComponent<UILabel>();
		UILabel SkillDesc = SkillInfo.Find("LabelDesc").GetComponent<UILabel>();
		Skill skill = null;
		if(m_eGameType == eCONTENT.LEAGUE)
			skill = SingletonBehaviour<DBManager>.Instance.GetSkill(Ch.Skill_Ace_ID);
		else
			skill = SingletonBehaviour<DBManager>.Instance.GetSkill(m_Match.match_player_ace_skill);
		if(skill != null)
		{
			SkillName.text = SingletonBehaviour<DBManager>.Instance.GetText(skill.Sk_na_id_Symbol);
			SkillDesc.text = skill.GetDescStr(InvenCardInfo.Lv, 1);
			SkillDesc.alpha = 1.0f;
		}else {
			SkillName.text = string.Empty;
			SkillDesc.text = string.Empty;
		}
    }

	void SetTeamRank(List<InvenCard>[] InvenCardList)
	{
		float total = 0.0f;
		for (  int j = 0 ; j < InvenCardList.Length ; ++j )
		{
			for ( int i = 0 ; i < InvenCardList[j].Count ; ++i)
			{
				InvenCard card = InvenCardList[j][i];
				total += card.CharInfo.Ch_Value;
			}
		}
		
		total /= c_nMaxCardCount;
        Singleton<ResourceManager>.Instance.SetTeamRankInfo(m_ParentTopInfo.Find("Rank").gameObject , total);
	}
	
	int GetTeamCapacity(List<InvenCard>[] InvenCardList)
	{
		int retValue = 0;
		for ( int i = 0 ; i < InvenCardList.Length ; ++i)
		{
			for ( int j = 0 ; j < InvenCardList[i].Count ; ++j)
			{
				InvenCard card = InvenCardList[i][j];
				retValue+= UIUtil.GetCardCapacity(card);
			}
		}
		
		return retValue;
	}
	
	void PrevBtnClick()
    {
        if (m_StartBtnClick == true)
        {
            return;
        }
		if(m_IsForCreateAllStarMatch)
		{
			setClose();
			
			AllStarRoomPanelExt.OpenForCreateRoomSafe(MenuMain.instance.AllStarRoomPanel, m_Match.Key, m_Friend.CardInfo.Lv, m_Friend.State == FriendInfo.FriendState.VIRTUAL_HERO);
		}
		else
		MenuMain.instance.onGotoBack();
    }

	void StartBtnClick()
	{
		if ( !IsOpen )
			return;
		
		if(m_IsForCreateAllStarMatch)
		{
			CS_AllStarCreate pkData = new CS_AllStarCreate();
			pkData.using_card = m_TeamFormation.Ace.Handle;
			pkData.join_pos = TeamFormation.ToServerIdxFromFormationPosIdx(m_TeamFormation.AcePosition, m_TeamFormation.AceFormationIdx);
			
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(pkData);
		}
		else
		{
            if(m_eGameType != eCONTENT.ALLSTAR && m_TeamFormation.CalcCurCost() > SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Cost)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_n_error_cost_fail_title", "ui_n_error_cost_fail");
                return;
            }

			//유저 카드 이벤트 체크
	        SetUserPlayerCards();

	        //상대편 카드 이벤트 체크
	        if(m_eGameType == eCONTENT.COLOSSEUM && Singleton<ColosseumManager>.Instance.ChampMatch != 0)
	        {
	            SetChampColosseumRivalPlayerCards();
	        }else if(m_eGameType == eCONTENT.LEAGUE){
				SetPVPRivalPlayerCards();
			}
	        else
	        {
				SetRivalPlayerCards();
	        }

			if(m_Match != null && SingletonBehaviour<StoryEventManager>.Instance.ExecuteProcStart(m_Match.match_id, eSE_EVENTTYPE.SE_PrevEnter))
				SingletonBehaviour<StoryEventManager>.Instance.SetProcEndAction(StartBattlePlay);
			else	
				StartBattlePlay();
        }
	}
	
	void StartBattlePlay()
	{
		#if UNITY_ANDROID 
		AndroidJavaObject jo =  new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		if(jo.Call<bool>("FindHackingApp") == true)
		{
			MsgBoxYNBehaviour msgBoxNotice = MsgBoxManager.Instance.MsgBoxNotice;
			msgBoxNotice.Open(()=>Application.Quit(), "ui_hacking_sensing_title", "ui_hacking_sensing", "ui_button_confirm");
			if(msgBoxNotice.m_CloseBtn != null)
			{
				msgBoxNotice.m_CloseBtn.gameObject.SetActive(false);
			}
			return;
		}
		#endif
		

		Singleton<MatchManager>.Instance.PlayChapterId = 0;
		Singleton<MatchManager>.Instance.PlayMatchId = 0;
		Singleton<MatchManager>.Instance.PlayPVPLeague = false;
		if(m_eGameType == eCONTENT.ALLSTAR)
		{
			CS_AllStarMatchStart send = new CS_AllStarMatchStart();
			send.room_sid = Singleton<MatchManager>.Instance.MyAllStarRoomInfo.SID;
			send.match_id = m_Match.match_id;
			
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( send );
			
	        Singleton<ColosseumManager>.Instance.BattleMatchId = 0;
	        Singleton<ColosseumManager>.Instance.BattleChamp = false;
			Singleton<BattleInfo>.Instance.m_eFriendState = FriendInfo.FriendState.ALREADY_FRIEND;
		}
		else if(m_eGameType == eCONTENT.COLOSSEUM)
		{
			CS_ColosseumStart send = new CS_ColosseumStart();
			send.friend_sid = 0;
			
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( send );
			
			PlayerPrefs.SetInt("PlayTeamIdx", m_nTeamIndex);
			Singleton<BattleInfo>.Instance.SelectedTeamIdx = m_nTeamIndex;
	
	        Singleton<ColosseumManager>.Instance.BattleMatchId = Singleton<ColosseumManager>.Instance.Match;
	        Singleton<ColosseumManager>.Instance.BattleChamp = Singleton<ColosseumManager>.Instance.ChampMatch != 0 ? true : false;
	        Singleton<ColosseumManager>.Instance.BattleChampMatchId = Singleton<ColosseumManager>.Instance.ChampMatch;
	
			Singleton<BattleInfo>.Instance.m_eHelpCard = Singleton<ColosseumManager>.Instance.BattleChamp ? eHELPCARD.HERO : eHELPCARD.FRIEND;
			Singleton<BattleInfo>.Instance.m_eFriendState = FriendInfo.FriendState.ALREADY_FRIEND;
		}
		else if(m_eGameType == eCONTENT.LEAGUE)
		{
			CS_GalaxyMatchStart send = new CS_GalaxyMatchStart();
			
			send.target_sid = Singleton<PVPLeagueManager>.Instance.GetMatchTargetSlotInfo().sid;
			
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( send );
			
			Singleton<BattleInfo>.Instance.m_eHelpCard = eHELPCARD.NOTHING;
			Singleton<BattleInfo>.Instance.m_eFriendState = FriendInfo.FriendState.NONE;	
			Singleton<BattleInfo>.Instance.SelectedTeamIdx = 5;
			
			Singleton<PVPLeagueManager>.Instance.PrevEnterScore = Singleton<PVPLeagueManager>.Instance.PVPScore;
			Singleton<PVPLeagueManager>.Instance.PrevEnterStage = Singleton<PVPLeagueManager>.Instance.NowStage;
			
			//이클래스를 쓰는애들이 resultpanel, storage등 많으니 이렇게 해줍니다.
			Singleton<PVPLeagueManager>.Instance.SaveLeague((int)Singleton<PVPLeagueManager>.Instance.GetLeague((int)Singleton<PVPLeagueManager>.Instance.PVPScore)) ;

			Singleton<MatchManager>.Instance.PlayPVPLeague = true;
		}
		else
		{
	        if (m_TeamFormation.Ace == null)
	        {
	            MsgBoxManager.Instance.MsgBoxNotice.Open(null, string.Empty, "ui_rmatch_ace_deploy", "ui_ch_array_confirm");
	            return;
	        }

	        PlayerPrefs.SetInt("PlayTeamIdx", m_nTeamIndex);
	        Singleton<BattleInfo>.Instance.SelectedTeamIdx = m_nTeamIndex;

			Singleton<BattleInfo>.Instance.m_eHelpCard = eHELPCARD.FRIEND;

			CS_MatchStart send = new CS_MatchStart();
            send.match_id = m_Match.match_id;
            send.friend_sid = m_Friend.SID;


            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(send);

	        Singleton<ColosseumManager>.Instance.BattleMatchId = 0;
	        Singleton<ColosseumManager>.Instance.BattleChamp = false;
			if(m_Chapter != null)
				Singleton<MatchManager>.Instance.PlayChapterId = m_Chapter.chapter_id;
	        Singleton<BattleInfo>.Instance.m_eFriendState = m_Friend.State;
	        Debug.Log(Singleton<BattleInfo>.Instance.m_eFriendState);
	    }
	    if(m_Match != null)
	    {
			Singleton<MatchManager>.Instance.PlayMatchId = m_Match.match_id;
	        Singleton<MatchManager>.Instance.SaveLastPlayChapterId();
	    }
		
		m_StartBtnClick = true;
		StartCoroutine(InitStartBtnClick());
	}

    IEnumerator InitStartBtnClick()
    {
        yield return new WaitForSeconds(0.5f);
        m_StartBtnClick = false;
    }

    public void OnGameStart()
    {
        if (m_Friend != null)
			Singleton<FriendListManager>.Instance.LastPlayedPartner = (m_Friend.State == FriendInfo.FriendState.ADVENTURER || m_Friend.State == FriendInfo.FriendState.ALREADY_FRIEND) ? m_Friend : null;

		MenuMain.instance.HideBlackPanel.SetActive(true);
        
        if( (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MATCH8))||
        	(TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MATCH_3_7)) ||
        	(TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MATCH_4_4))  )
        {
        	  SingletonBehaviour<TutorialManager>.Instance.ClearCurrentObject();
			  SingletonBehaviour<TutorialManager>.Instance.DetachNGUIAnchor();
        }
        
		Singleton<MatchManager>.Instance.m_PlayBattle = true;
		SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.BATTLE);

        StopAllCoroutines();
	}

    #endregion
}
