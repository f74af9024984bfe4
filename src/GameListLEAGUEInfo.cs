/*
 * Fills the league info sub scene from PVPLeagueManager: the league badge and stage, the bracket's
 * match items and lines for the 16-, 8-, 4- and 2-slot rounds, the top score, and the currency
 * bar. It also queues reward popups and scrolls the bracket toward the player. Button handlers
 * register this object with NetworkManager for a reply command before sending a request, and the
 * matching OnRecv handler deregisters it first. A confirmed reset clears the stored entry score
 * and stage, then requests fresh league info; that reply calls UpdatePVPLeagueInfo again, so the
 * whole view is redrawn from the manager. Starting a battle unloads this scene and moves
 * GameListLEAGUE to its team formation step.
 */
using UnityEngine;
using System.Collections;

public class GameListLEAGUEInfo : MonoBehaviour 
{
	/// <summary>
	/// Used by GetUserGroupPos, where each floor moves the scroll by 1/(3*2) = 1/6 of its range.
	/// </summary>
	private const int c_nMaxFloor = 3; 

	public Transform ParentTitleBar;

	public Transform ParentTopInfo;
	public Transform ParentLeagueInfo;	
	public Transform ParentPopup;

	public Transform ParentMatchList;

	public GameObject PrefabRewardPopup;
	public GameObject PrefabAwayWinPopup;
    public GameObject PrefabRankingPopup;
    public GameObject PrefabRewardInfoPopup;
	public GameObject PrefabGlobeShopPopup;

	MonoBehaviour ParentMono;

	/// <summary>
	/// These keep the live popup instances so UpdatePVPLeagueInfo adds a reward popup only when
	/// none exists yet.
	/// </summary>
	GameObject LeagueRewardPopupObject;
	GameObject AwayWinRewardPopupObject;

	void OnEnable()
	{
		// While this view is enabled the buff item list is hidden, and OnDisable shows it again;
		// both skip the change when MenuMain.instance is null.
		if (MenuMain.instance != null)
			MenuMain.instance.BuffItemListObject.gameObject.SetActive (false);
	}

	void OnDisable()
	{
		if (MenuMain.instance != null)
			MenuMain.instance.BuffItemListObject.gameObject.SetActive (true);
	}
	
	public void Show()
    {

    }

    public void UnShow()
    {

    }

	public void SetPVPLeagueInfoScene(MonoBehaviour _ParentMono)
	{
		// Slides the main top user info out and this scene's title bar in; BackBtnClick plays the
		// reverse.
		MenuMain.instance.MainTopUserInfo.GetComponent<TweenPosition>().Play(false);
		MenuMain.instance.rightArrow.SetActive(false);
		ParentTitleBar.GetComponent<TweenPosition>().Play(true);
		
		UpdatePVPLeagueInfo();
		
		// ParentMono is assigned after the first redraw, so nothing called from
		// UpdatePVPLeagueInfo can read it during that pass.
		ParentMono = _ParentMono;
	}

	public void UpdatePVPLeagueInfo()
	{
		SetLeagueInfo();
		SetMatchList();

		SetTopInfo();
		SetTitleBarInfo();

		// A popup is added only when its manager flag is set and no instance is held, so repeated
		// refreshes do not stack duplicates.
		if( Singleton<PVPLeagueManager>.Instance.LeagueComplete == true && LeagueRewardPopupObject == null )
			AddLeagueRewardPopup();

		if( Singleton<PVPLeagueManager>.Instance.AwayReward == true && AwayWinRewardPopupObject == null )
			AddAwayWinPopup();

		// Runs after both popups may have been queued, so a popup added in this pass can be shown
		// right away.
		Singleton<CPVPPopListManager>.Instance.ProcNextPopup();

		// The scroll is set in a coroutine that waits a frame, not inline.
		StartCoroutine(UpdateScrollPos());
		
		Singleton<MatchManager>.Instance.m_PlayStartChapterId = 0;
	}

	void SetLeagueInfo()
	{
		SetBackGroundLayer();

		// Score choice, repeated in SetTopInfo and needing to stay in step with it. After a
		// completed league the score before that league is used, e.g. PVPScore 1200 with
		// earn_score 150 gives 1050. Otherwise a recorded entry score is used when both
		// PrevEnterStage and PrevEnterScore are not -1. Otherwise the current PVPScore is used.
		int nTotalScore = 0;
		if( Singleton<PVPLeagueManager>.Instance.LeagueComplete == true )
		{
			nTotalScore = (int)Singleton<PVPLeagueManager>.Instance.PVPScore - Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.earn_score; 
		}
		else if(Singleton<PVPLeagueManager>.Instance.PrevEnterStage != -1 && Singleton<PVPLeagueManager>.Instance.PrevEnterScore != -1)
		{
			nTotalScore = (int)Singleton<PVPLeagueManager>.Instance.PrevEnterScore;
		}
		else
		{
			nTotalScore = (int)Singleton<PVPLeagueManager>.Instance.PVPScore; 
		}

		ePVPLEAGUE eLeague = Singleton<PVPLeagueManager>.Instance.GetLeague(nTotalScore);
		
		UILabel LabelLeague = ParentLeagueInfo.Find("LabelLeague").GetComponent<UILabel>();
		LabelLeague.text = Singleton<PVPLeagueManager>.Instance.GetLeagueName(nTotalScore);
		
		UILabel LabelStage = ParentLeagueInfo.Find("LabelStage").GetComponent<UILabel>();
		LabelStage.text = Singleton<PVPLeagueManager>.Instance.GetStageName(Singleton<PVPLeagueManager>.Instance.NowStage);
		
		UISprite SprLeague = ParentLeagueInfo.Find("SprLeague").GetComponent<UISprite>();
		SprLeague.spriteName = Singleton<PVPLeagueManager>.Instance.GetLeagueSpriteName(eLeague);
		
		Transform GroupReset = ParentLeagueInfo.Find("GroupReset");
		Transform GroupStart = ParentLeagueInfo.Find("GroupStart");
		// Exactly one of the reset and start groups is active; battle info is filled only when the
		// start group is showing.
		GroupReset.gameObject.SetActive(Singleton<PVPLeagueManager>.Instance.LeagueEnd);
		GroupStart.gameObject.SetActive(!Singleton<PVPLeagueManager>.Instance.LeagueEnd);

		if( Singleton<PVPLeagueManager>.Instance.LeagueEnd == false )
		{
			SetBattleInfo();
		}
	}
	
	void SetMatchList()
	{
		// Each bracket round reads slots from the manager by its size (16, 8, 4, 2); the number of
		// children under each group sets how many matches are filled.
		SetMatchItemChild(ParentMatchList.Find("Group16"), 16, 2);
		SetMatchItemChild(ParentMatchList.Find("Group8"), 8, 4);
		SetMatchItemChild(ParentMatchList.Find("Group4"), 4, 8);
		SetMatchItemChild(ParentMatchList.Find("Group2"), 2, 16);

		// Connector lines exist only for the 16, 8 and 4 rounds; the 2-slot round has no line
		// group.
		SetMatchLineChild(ParentMatchList.Find("GroupLine16"), 16, 2);
		SetMatchLineChild(ParentMatchList.Find("GroupLine8"), 8, 4);
		SetMatchLineChild(ParentMatchList.Find("GroupLine4"), 4, 8);
	}

	void SetTopInfo()
	{
		int nTotalScore = 0;

		if( Singleton<PVPLeagueManager>.Instance.LeagueComplete == true )
		{
			nTotalScore = (int)Singleton<PVPLeagueManager>.Instance.PVPScore - Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.earn_score; 
		}
		else if(Singleton<PVPLeagueManager>.Instance.PrevEnterStage != -1 && Singleton<PVPLeagueManager>.Instance.PrevEnterScore != -1)
		{
			nTotalScore = (int)Singleton<PVPLeagueManager>.Instance.PrevEnterScore;
		}
		else
		{
			nTotalScore = (int)Singleton<PVPLeagueManager>.Instance.PVPScore;
		}

		UILabel LabelLeague = ParentTopInfo.Find("LabelLeague").GetComponent<UILabel>();
		LabelLeague.text = Singleton<PVPLeagueManager>.Instance.GetLeagueName(nTotalScore);
		
		UILabel LabelPoint = ParentTopInfo.Find("LabelPoint").GetComponent<UILabel>();
		// The point label shows the same chosen score as the league name, not necessarily the
		// current PVPScore.
		LabelPoint.text = nTotalScore.ToString();
	}

	void SetTitleBarInfo()
	{
		Transform CRY = ParentTitleBar.Find("CRY");
		UILabel LabelCRY = CRY.Find("Label").GetComponent<UILabel>();
		LabelCRY.text = UIUtil.ConvertToNumStrWithComma(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Cash);
		
		Transform GP = ParentTitleBar.Find("GP");
		UILabel LabelGP = GP.Find("Label").GetComponent<UILabel>();
		LabelGP.text = UIUtil.ConvertToNumStrWithComma(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.GP);
	}
	
	void SetBackGroundLayer()
	{
		UISprite SprBackGround = ParentLeagueInfo.Find("BackgroundLayer").GetComponent<UISprite>();
		// Stages up to 4 use the default background sprite, and stages 5 and above use the blue
		// one.
		SprBackGround.spriteName = Singleton<PVPLeagueManager>.Instance.NowStage <= 4 ? "results_layerPopupBg" : "results_layerPopupBg_blue";
	}
	
	void SetBattleInfo()
	{
		Transform GroupStart = ParentLeagueInfo.Find("GroupStart");
		Transform BattleInfo = GroupStart.Find("BattleInfo");
		
		// Left side shows the player's slot and right side the current match target.
		GalaxySlot UserSlotInfo = Singleton<PVPLeagueManager>.Instance.GetUserSlotInfo();
		GalaxySlot TargetSlotInfo = Singleton<PVPLeagueManager>.Instance.GetMatchTargetSlotInfo();
		
		SetBattleInfoChild(BattleInfo.Find("LeftInfo"),  UserSlotInfo);
		SetBattleInfoChild(BattleInfo.Find("RightInfo"), TargetSlotInfo);
	}
	
	void SetBattleInfoChild(Transform Parent, GalaxySlot SlotInfo)
	{
		UILabel LabelName = Parent.Find("LabelName").GetComponent<UILabel>();
		// The nickname is passed through Util.GetStringTrimNull before display.
		LabelName.text = Util.GetStringTrimNull(SlotInfo.nickname);
		
		UISprite SprThumb = Parent.Find("SprThumb").GetComponent<UISprite>();
		
		// The thumbnail comes from the character record looked up by the slot's card_id.
		Character CharInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(SlotInfo.card_id);
		
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprThumb, CharInfo);
	}
	
	void SetMatchItemChild(Transform Parent, int nStep, int nGroup)
	{
		for( int i=0; i<Parent.childCount; i++ )
		{
			// Child MatchList{i} takes the two slots at index i*2 with selectors 0 and 1; for
			// example, child 3 reads index 6. A missing child name throws here.
			CPVPMatchItem MatchItem = Parent.Find(string.Format("MatchList{0}", i)).Find("PVPMatchItem").GetComponent<CPVPMatchItem>();
			
			GalaxySlot UserSlot	  	= Singleton<PVPLeagueManager>.Instance.GetSlotInfoByStep(nStep, i * 2, 0);
			GalaxySlot TargetSlot 	= Singleton<PVPLeagueManager>.Instance.GetSlotInfoByStep(nStep, i * 2, 1);
			
			MatchItem.SetPVPMatchItem(UserSlot, TargetSlot);
		}
	}
	
	void SetMatchLineChild(Transform Parent, int nStep, int nGroup)
	{
		for( int i=0; i<Parent.childCount; i++ )
		{
			// Tries five line names in a fixed order and uses the first one found; if none exists,
			// TransLine stays null and GetComponent throws.
			Transform TransLine = Parent.Find(string.Format("MatchListLine{0}", i)).Find("PVPLineFinal");
			if( TransLine == null )
				TransLine = Parent.Find(string.Format("MatchListLine{0}", i)).Find("PVPLongLineLeft");
			if( TransLine == null )
				TransLine = Parent.Find(string.Format("MatchListLine{0}", i)).Find("PVPLongLineRight");
			if( TransLine == null )
				TransLine = Parent.Find(string.Format("MatchListLine{0}", i)).Find("PVPLineLeft");
			if( TransLine == null )
				TransLine = Parent.Find(string.Format("MatchListLine{0}", i)).Find("PVPLineRight");
				
			CPVPLine MatchLine = TransLine.GetComponent<CPVPLine>();
			
			GalaxySlot UserSlot	  	= Singleton<PVPLeagueManager>.Instance.GetSlotInfoByStep(nStep, i * 2, 0);
			GalaxySlot TargetSlot 	= Singleton<PVPLeagueManager>.Instance.GetSlotInfoByStep(nStep, i * 2, 1);
			
			MatchLine.SetPVPMatchLine(UserSlot, TargetSlot);
		}
	}

	public void AddLeagueRewardPopup()
	{
		// The previous instance is destroyed immediately, so only one league reward popup exists
		// at a time.
		if( LeagueRewardPopupObject != null )
			DestroyImmediate(LeagueRewardPopupObject);
		
		LeagueRewardPopupObject = Instantiate(PrefabRewardPopup) as GameObject;
		// Parenting under ParentPopup and then resetting scale and local position places the popup
		// at that parent's origin at unit scale.
		LeagueRewardPopupObject.transform.parent 		 = ParentPopup;
		LeagueRewardPopupObject.transform.localScale 	 = Vector3.one;
		LeagueRewardPopupObject.transform.localPosition = Vector3.zero;
		
		// Created inactive and handed to CPVPPopListManager, which decides when it appears.
		LeagueRewardPopupObject.gameObject.SetActive(false);

		Singleton<CPVPPopListManager>.Instance.AddPopup (LeagueRewardPopupObject.GetComponent<CPVPRewardPopup>());
	}

	public void AddAwayWinPopup()
	{
		if( AwayWinRewardPopupObject != null )
			DestroyImmediate(AwayWinRewardPopupObject);
		
		AwayWinRewardPopupObject = Instantiate(PrefabAwayWinPopup) as GameObject;
		AwayWinRewardPopupObject.transform.parent 		 = ParentPopup;
		AwayWinRewardPopupObject.transform.localScale 	 = Vector3.one;
		AwayWinRewardPopupObject.transform.localPosition = Vector3.zero;

		// Same pattern as the league reward popup: inactive until CPVPPopListManager shows it.
		AwayWinRewardPopupObject.gameObject.SetActive(false);
		Singleton<CPVPPopListManager>.Instance.AddPopup (AwayWinRewardPopupObject.GetComponent<CPVPAwayWinPopup>());
	}

	void ShowPVPRankingBtnClick()
	{
		CS_GalaxyRank msg = new CS_GalaxyRank();
		// Requests the first page with type 0; the reply handler builds the ranking popup from
		// that page.
		msg.page = 1;
		msg.type = 0;
		
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_GALAXY_RANK, this);
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
	}
	
	void OnRecv_SC_GalaxyRank(SC_GalaxyRank msg, int attachedInfoStartOffset)
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_GALAXY_RANK, this);
		
		// The page is stored in the manager before the popup is created, then the popup receives
		// the page numbers and type from the reply.
		Singleton<PVPLeagueManager>.Instance.SetCurrentPageRank(msg);

		GameObject t_goInstanceObject = Instantiate(PrefabRankingPopup) as GameObject;
		t_goInstanceObject.transform.parent = ParentPopup;
		t_goInstanceObject.transform.localScale = Vector3.one;
		t_goInstanceObject.transform.localPosition = Vector3.zero;

		t_goInstanceObject.GetComponent<CPVPRankingPopup>().SetPVPRank(msg.current_page, msg.max_page, msg.type);
	}

    void ShowRewardBtnClick()
    {
        GameObject t_goInstanceObject = Instantiate(PrefabRewardInfoPopup) as GameObject;
        t_goInstanceObject.transform.parent = ParentPopup;
        t_goInstanceObject.transform.localScale = Vector3.one;
        t_goInstanceObject.transform.localPosition = Vector3.zero;
    }
	
	void BattleStartBtnClick()
	{
		// With no globes left, a globe shop popup opens instead of a match request. It sits at
		// local z -10 (Vector3.back is (0,0,-1)) and gets this object as its NetworkReceiver.
		// OnRecv_SC_ShopGlobe in this class handles the SC_SHOP_GLOBE reply.
		if(SingletonBehaviour<PlayerAssetManager>.Instance.Globe <= 0)
		{
			GameObject t_goInstanceObject = Instantiate(PrefabGlobeShopPopup) as GameObject;
			t_goInstanceObject.transform.parent = ParentPopup;
			t_goInstanceObject.transform.localScale = Vector3.one;
			t_goInstanceObject.transform.localPosition = Vector3.back * 10f;

			t_goInstanceObject.GetComponent<CPVPGlobeShopPopup>().NetworkReceiver = this;

			return;
		}

		// The content is recorded before the request, so the match is tagged as league play.
		Singleton<MatchManager>.Instance.m_PlayStartContent = eCONTENT.LEAGUE;

		GalaxySlot GalaxySlotInfo = Singleton<PVPLeagueManager>.Instance.GetMatchTargetSlotInfo();
		
		CS_GalaxyMatchTarget msg = new CS_GalaxyMatchTarget();
		// The server is asked to match against the sid of the current target slot shown on the
		// right side.
		msg.target_sid = GalaxySlotInfo.sid;
		
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_GALAXY_MATCH_TARGET, this);
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
	}

	void OnRecv_SC_GalaxyMatchTarget(SC_GalaxyMatchTarget msg)
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_GALAXY_MATCH_TARGET, this);
		
		Singleton<PVPLeagueManager>.Instance.SetPVPTargetInfo(msg);
		
		// Opens the PVP team formation view, then unloads this sub scene. Setting step 1
		// (TEAMFORMATION) makes the app back button call GameListLEAGUE.MainBackBtnClick, which
		// reloads this scene.
		MainBattleTeamFormationViewExt.SetPVPViewSafe(MenuMain.instance.teamformationView);

		SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.PVP, false);

		MenuMain.instance.gameList.transform.Find(eCONTENT.LEAGUE.ToString()).GetComponent<GameListLEAGUE>().SetLeagueStep(1);
	}

	public void BattleResetBtnClick()
	{
		// A RemainResetTime of 0 picks the free prompt text, and any other value picks the paid
		// prompt; both confirm through ActionResetOK.
		if( 0 == Singleton<PVPLeagueManager>.Instance.RemainResetTime )		// 0번은 무료.
		{
			MsgBoxManager.Instance.MsgBox2Btn.Open(
				SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_main_title") , 
				SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_reset_popup_free"),
				SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_confirm"), 
				SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_cancel"), 
				ActionResetOK, 
				null, 
				null);
		}
		else
		{
			MsgBoxManager.Instance.MsgBox2Btn.Open(
				SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_main_title") , 
				SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_reset_popup_pay"),
				SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_confirm"), 
				SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_cancel"), 
				ActionResetOK, 
				null, 
				null);
		}

	}

	void ActionResetOK()
	{
		CS_GalaxyLeagueReset msg = new CS_GalaxyLeagueReset();
		// RemainResetTime is read again when the prompt is confirmed: 0 sends is_pay 0, and any
		// other value sends 1.
		msg.is_pay = (byte)(Singleton<PVPLeagueManager>.Instance.RemainResetTime == 0 ? 0 : 1);
		
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_GALAXY_LEAGUE_RESET, this);
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
	}

	void OnRecv_SC_GalaxyLeagueReset(SC_GalaxyLeagueReset msg)
	{
		Debug.Log("NetworkManaer SC_GalaxyLeagueReset");
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_GALAXY_LEAGUE_RESET, this);
		
		// The reset count from the reply is stored before the league comparison below.
		Singleton<PVPLeagueManager>.Instance.RemainResetTime = msg.remain_reset_time;

		// The league is taken from the current PVPScore and compared with PrevEnterLeague. A
		// higher value opens the promotion notice, a lower one the demotion notice, and an equal
		// one opens neither. The text is formatted with the previous league name first, then the
		// current one.
		int Curleague = (int)Singleton<PVPLeagueManager>.Instance.GetLeague((int)Singleton<PVPLeagueManager>.Instance.PVPScore);
		if(Singleton<PVPLeagueManager>.Instance.PrevEnterLeague != Curleague)
		{
			if(Curleague > Singleton<PVPLeagueManager>.Instance.PrevEnterLeague)
			{
				string k_Notice = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_promotion"), Singleton<PVPLeagueManager>.Instance.GetLeagueNameByLeague((int)Singleton<PVPLeagueManager>.Instance.PrevEnterLeague), Singleton<PVPLeagueManager>.Instance.GetLeagueNameByLeague(Curleague));
				MsgBoxManager.Instance.MsgBoxNotice.OpenByFullStrDesc(OkPVPLeagueUp, "ui_pvp_promotion_title", k_Notice);
			}
			else
			{
				string k_Notice = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_demotion"), Singleton<PVPLeagueManager>.Instance.GetLeagueNameByLeague((int)Singleton<PVPLeagueManager>.Instance.PrevEnterLeague), Singleton<PVPLeagueManager>.Instance.GetLeagueNameByLeague(Curleague));
				MsgBoxManager.Instance.MsgBoxNotice.OpenByFullStrDesc(OkPVPLeagueDown, "ui_pvp_demotion_title", k_Notice);
			}
		}
		
		// Clearing both entry markers to -1 makes later score choices fall through to PVPScore
		// unless LeagueComplete is set, and the current league is saved as the new reference.
		Singleton<PVPLeagueManager>.Instance.PrevEnterScore = -1;
		Singleton<PVPLeagueManager>.Instance.PrevEnterStage = -1;
		Singleton<PVPLeagueManager>.Instance.SaveLeague(Curleague);

		// The fresh league info reply goes to OnRecv_SC_GalaxyInfo in this class, which stores it
		// and redraws the whole view.
		CS_GalaxyInfo reqMsg = new CS_GalaxyInfo();
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_GALAXY_INFO, this);
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(reqMsg);
	}

	void OkPVPLeagueUp()
	{
	}
	
	void OkPVPLeagueDown()
	{
	}

	void OnRecv_SC_GalaxyInfo(SC_GalaxyInfo msg)
	{
		Debug.Log("NetworkManaer SC_GalaxyInfo");
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_GALAXY_INFO, this);

		Singleton<PVPLeagueManager>.Instance.SetPVPLeagueInfo(msg);
		
		UpdatePVPLeagueInfo();
	}

    void OnRecv_SC_ShopGlobe(SC_ShopGlobe msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_SHOP_GLOBE, this);
		
        // Result codes 0, 1 and 2 each open a notice with a different message key; any other value
        // shows nothing.
        if(msg.result == 0)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_pvp_battleball_charge_start", "ui_pvp_battleball_complete");
        }
        else if(msg.result == 1)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_pvp_battleball_charge_start", "ui_pvp_battleball_existence_error");
        }
        else if(msg.result == 2)
        {
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_pvp_battleball_charge_start", "ui_cashshop_gold_fail");
        }
    }
	
	IEnumerator UpdateScrollPos()
	{
		// Waiting one frame means the drag panel is moved after this frame's bracket updates. The
		// second call passes true, which also updates the scrollbars.
		yield return null;

		UIDraggablePanel MatchListDragPanel = ParentMatchList.GetComponent<UIDraggablePanel>();
		MatchListDragPanel.SetDragAmount(0, GetUserGroupPos(), false);
		MatchListDragPanel.SetDragAmount(0, GetUserGroupPos(), true);
	}
	
	float GetUserGroupPos()
	{
		// Example: with NowLeagueFloor 2, the result is 2/6 ≈ 0.333. If the player's slot index is
		// 8 or higher, it is mirrored to 1 - 0.333 ≈ 0.667.
		float fPos = 1f/(c_nMaxFloor * 2);
		float fPosRate = fPos * Singleton<PVPLeagueManager>.Instance.NowLeagueFloor;
		
		if( Singleton<PVPLeagueManager>.Instance.GetUserSlotIndex() > 7 )
			fPosRate = 1-fPosRate;
		
		return fPosRate;
	}

	public void BackBtnClick()
	{
		// Leaves the league scene: it unloads the PVP sub scene, sets the game content to NOTHING,
		// restores the main menus and background lock, and reverses the tweens from
		// SetPVPLeagueInfoScene.
		SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.PVP, true);
		MenuMain.instance.eGameContent = eCONTENT.NOTHING;
		MenuMain.instance.subContentsMenuBg.GetComponent<SubContentsMenuBackground>().setClose();
		MenuMain.instance.SetShowParentBackGround(true);
		MenuMain.instance.subContentsMenuBg.SetActive(true);
		
		MenuMain.instance.gameContents.GetComponent<MenuContents>().init();
		
		MenuMain.instance.background.GetComponent<MainBackground>().isLock = false;				
		MenuMain.instance.leftMenus.GetComponent<MainMenus>().setUp();
		
		MenuMain.instance.rightArrow.SetActive(true);
		MenuMain.instance.MainTopUserInfo.GetComponent<TweenPosition>().Play(true);
		
		// Removes this component from the back-button list.
		AppBackButtonManager.Instance.RemoveObject(this);
	}
}
