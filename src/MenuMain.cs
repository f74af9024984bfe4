/*
 * Runs the lobby scene, which has a battle page, a main page and a management page. On load it
 * either resumes or offers the saved tutorial step, picks the starting page (the battle page when
 * the match manager asks for a direct return there), and opens the matching game list. CurPage is
 * the state that the arrow, back, popup and page handlers all branch on. Leaving a page goes
 * through closeMenu for the old page and then movePage or the background's setPage for the new
 * one. Full-screen panels hide the current page with ShowCurPage(false) and bring it back with
 * ShowCurPage(true); mail, collection, transfer market and sponsor panels that are still null are
 * loaded as sub-scenes on first open.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;

/// <summary>
/// arHeroinAtlas의 첨자: 남자 선호카드는 YUNA, 여자(eDEFAULTCARD.WOMAN)는 GAL.
/// </summary>
public enum eHeroinAtlas
{
   /// <summary>
   /// These values are cast to int and used as indices into arHeroinAtlas by GetAtlasByDefaultCard,
   /// so the array needs an element at index 1 for GAL.
   /// </summary>
   YUNA = 0,
   GAL,
}

public class MenuMain : MonoBehaviour
{
   /// <summary>
   /// Set in Awake and cleared in OnDestroy; Start and several handlers call through it, reaching
   /// this same object.
   /// </summary>
   public static MenuMain instance;

   public Transform MainSceneRootTrans;
   public Transform AnchorTrans;

   public Transform ParentBackGround;

   public GameObject MainTopUserInfo;
   public GameObject background;
   public GameObject pageObj;

   public GameObject MainPageCtrls;

   public GameObject MenuRootObj;
   public GameObject leftMenus;
   public GameObject centerMenus;
   public GameObject rightMenus;

   public CardManageSubMenu CardManageSubMenu;
   public ShopSubMenu ShopSubMenu;

   public GameObject leftArrow;
   public GameObject rightArrow;

   public GameObject ScreenCover;

   public GameObject centerMenuCharacter;

   public GameObject gameContents;
   public GameObject subContentsMenuBg;
   public GameObject eventBanner;
   public GameObject gameList;

   public GameObject CheatEnableButton;

   public GameObject MissionListPopup;

   public OptionInfoPopup OptionPopup;

   public GameObject GameChapterListItem;
   public GameObject GameMatchListItem;
   public GameObject FriendListItem;
   public GameObject AllStarRoomListItem;
   public NoticeBubble NoticeBubble;
   public MatchRankingPopup m_MatchRankingPopup;
   public DailyEventPopup m_DailyEventPopup;
   public GiftBoxBehaviour GiftBox;
   public GameObject BeginnerPackage;

   /// <summary>
   /// Indexed by eHeroinAtlas; chosen per the player's default card in GetAtlasByDefaultCard.
   /// </summary>
   public UIAtlas[] arHeroinAtlas;
   public UISprite MainHeroine;
   /// <summary>
   /// Sprite names here are switched between day and night forms by RefreshMainBackground.
   /// </summary>
   public UISprite[] MainBackgroundSprs;

   public GameObject GuestBind;
   public GameObject BuffItemListObject;

   /// <summary>
   /// Starts as MAIN; Start may change it to BATTLE before the first page is shown, and movePage,
   /// the arrows and onGoToMain reassign it.
   /// </summary>
   public eMAINPAGE CurPage = eMAINPAGE.MAIN;
   /// <summary>
   /// Names the child of gameList to work with; set by SetGameList and reset to NOTHING when
   /// leaving the battle page through onGoToMain.
   /// </summary>
   public eCONTENT eGameContent = eCONTENT.NOTHING;

   /// <summary>
   /// Advanced by one on each heroine click so that consecutive clicks step through heroines; it is
   /// passed by ref, so the value after the lookup is what gets incremented.
   /// </summary>
   private int m_HeroineClickIdx;

   /// <summary>
   /// Resolves the game list by child name, so the children of gameList must be named exactly like
   /// the eCONTENT members.
   /// </summary>
   public GameList CurGameList {
      get
      {
         return gameList.transform.Find(eGameContent.ToString()).GetComponent<GameList>();
      } 
   }

   /// <summary>
   /// These start unset here; the Show* methods treat a null panel as not yet loaded and load its
   /// sub-scene on first open.
   /// </summary>
   public MailPanel MailPanel { get; set; }
   public CollectionPanel CollectionPanel { get; set; }
   public TransferMarketPanel TransferMarketPanel { get; set; }
   public FriendListPanel FriendListPanel { get; set; }
   public ProfileInfoPopup ProfileInfoPopup { get; set; }
   public SponsorMissionUI SponsorMissionObjectUI { get; set; }
   public ManagerUseSkillPopup ManagerUseSkillPopup { get; set; }
   public AllStarRoomPanel AllStarRoomPanel { get; set; }
   public MainBattleTeamFormationView teamformationView { get; set; }
   public GameObject HideBlackPanel { get; set; }
   public MsgBoxPurchasePackage MsgBoxPurchasePackage { get; set; }


   void Awake()
   {
      // Frees assets left unreferenced by the previous scene before this scene builds its UI.
      Resources.UnloadUnusedAssets();
      // Assigned first so that anything triggered later in Awake can already reach the menu
      // through instance.
      instance = this;

      // Drops back-button entries registered by the previous scene.
      AppBackButtonManager.Instance.ClearList();

      SingletonBehaviour<StoryEventManager>.Instance.Initialize();

      if(HideBlackPanel != null)
      {
         HideBlackPanel.SetActive(false);
      }

      // Adds the top user-info component by type name at runtime, then enables its slide tween.
      MainTopUserInfo.AddComponent("MainTopUserInfo");
      MainTopUserInfo.GetComponent<TweenPosition>().enabled = true;

      // Set only when the continue-or-restart tutorial box is shown; it suppresses the battle-info
      // arrow at the end of Awake.
      bool skipAniTeamInfo = false;

      // No tutorial object exists, so the server-stored step decides what happens. A stored 0 is
      // treated as 1 by Mathf.Max. If the step equals the completion step, a sale box follows. If
      // it is the character-select step, the tutorial starts directly. Any other unfinished step
      // asks the player whether to continue. Example: stored 0 becomes 1, which opens the tutorial
      // directly only if 1 is STEP_CHARACTER_SEL.
      if (false == TutorialManager.CreateInstance)
      {
         int nTT_Step = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Tutorial;
         int nTTS = Mathf.Max(1, nTT_Step); //nTT_Step가 0이면 1로 변경
         if (nTTS != TutorialManager.c_nCompleteStep)
         {
            if (nTTS == (int)eTutorialStep.STEP_CHARACTER_SEL)
            {
               SingletonBehaviour<TutorialManager>.Instance.Initialize();
               SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(nTTS);
            }
            else
            {
               // The confirm button resumes at nTTS through ActTutorialStep; the other button
               // sends a full tutorial reset request through TutorialAllReset.
               MsgBox2BtnBehaviour msgBox2Btn = MsgBoxManager.Instance.MsgBox2Btn;

               msgBox2Btn.Open(SingletonBehaviour<DBManager>.Instance.GetText("ui_tutorial_continue_title"),
                  SingletonBehaviour<DBManager>.Instance.GetText("ui_tutorial_continue"),
                  SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_confirm"),
                  SingletonBehaviour<DBManager>.Instance.GetText("ui_tutorial_restart"),
                  () => ActTutorialStep(nTTS), 
                  TutorialAllReset);

               // X버튼 비활성화
               if (null != msgBox2Btn.m_CloseBtn)
               {
                  // Hiding the close button leaves only the two choices, so the box can't be
                  // dismissed without picking one.
                  msgBox2Btn.m_CloseBtn.gameObject.SetActive(false);
               }

               skipAniTeamInfo = true;
            }
         }
         else
         {
            // 엔딩 튜토리얼 후 매칭 타입 나가기 - X(닫기)버튼 눌렀을때도 판매창을 띄워주는건 사양으로 정해짐.  
            if (Singleton<CashPriceManager>.Instance.AvailablePackageID != 0)
            {
               MsgBoxPurchasePackage.OpenSafe(Singleton<CashPriceManager>.Instance.AvailablePackageID);
            }
            else
            {
               MsgBoxManager.Instance.MsgBoxFP.Open();
            }
         }
      }
      else
      {
         // A tutorial object exists but hasn't ended, so it is initialized and then
         // ExecuteExceptionTutorial may move it to a safe waiting step.
         if (!TutorialManager.EndTutorial)
         {
            SingletonBehaviour<TutorialManager>.Instance.Initialize();
            ExecuteExceptionTutorial();
         }
      }

      // Heroine face and day/night background are set before the first frame, and are refreshed
      // again whenever movePage shows the main page.
      SetMainHeroinSprite();
      RefreshMainBackground();

      // Starts false here; SponsorBtnClick sets it to true when it requests the mission list.
      Singleton<SponsorManager>.Instance.m_bReqShowPopup = false;

      //2016.09.23 너프 F2P 이동 화살표 표시
      if(!skipAniTeamInfo)
         Singleton<BeginnerManager>.Instance.CreateBattleInfoArrow();

      // Fills the buff item list on the main screen once per scene load.
      BuffItemListObject.GetComponent<CMainBuffItemList>().UpdateMainBuffItemList();
   }

   void OnDestroy()
   {
      instance = null;
   }

   void OnEnable()
   {
      // Runs on every enable: the center character is hidden while a tutorial object exists, and
      // the beginner-pack button follows the player's ShowBeginnerPack flag.
      if(TutorialManager.CreateInstance)
         centerMenuCharacter.SetActive(false);
      else
         centerMenuCharacter.SetActive(true);
      
      if(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.ShowBeginnerPack)
         BeginnerPackage.SetActive(true);
      else
         BeginnerPackage.SetActive(false);
   }

   public void OpenDailyEventPopup()
   {
      // The popup decides for itself whether today's event may be shown; otherwise nothing opens.
      if(m_DailyEventPopup.IsValidShowDailyEvent())
         m_DailyEventPopup.gameObject.SetActive(true);
   }
   /// <summary>
   /// On the battle page it re-checks the storage and spirit-stone limit boxes; on the management
   /// page it restarts the management cool-time coroutine when that view exists. The main page does
   /// nothing here.
   /// </summary>
   public void OnComeBack()
   {
      if (eMAINPAGE.BATTLE == CurPage)
      {
         // Open() returns whether the storage-limit box was shown. Only when it was not does the
         // spirit-stone box get a chance, so at most one of the two opens here.
         if (MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open() == false)
         {
			 // 스피릿스톤 한도초과 팝업 띄우기.
			 MsgBoxManager.Instance.MsgBoxSpiritStoneLimitOver.Open();
         }
      }
      else if (eMAINPAGE.MANAGE == CurPage)
      {
         if (ManagementMain.Instance != null)
         {
            ManagementMain.Instance.RestartCoolTimeCoroutine();
         }
      }
   }

   // Use this for initialization
   void Start()
   {
      // All three menu groups and both arrows start hidden; setMainPage below raises only the ones
      // for the starting page.
      leftMenus.SetActive(false);
      centerMenus.SetActive(false);
      rightMenus.SetActive(false);

      leftArrow.SetActive(false);
      rightArrow.SetActive(false);

      Debug.Log("PlayerAssetManager.Instance.AssetInfo.IsGuest = " + SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest, gameObject);
      // The guest-bind button is visible only for guest accounts.
      GuestBind.SetActive(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest);

      // Each of the three checks can force the battle page. The branches below are an else-if
      // chain, so the normal match wins over colosseum, and colosseum wins over league.
      bool playbattlepage = Singleton<MatchManager>.Instance.IsDirectBattlePageByNormalMatch();
      if (playbattlepage)
         CurPage = eMAINPAGE.BATTLE;


      var isColosseumDirect = Singleton<MatchManager>.Instance.IsDirectBattlePageByColosseum();
      if (isColosseumDirect)
         CurPage = eMAINPAGE.BATTLE;

      var IsLeague = Singleton<MatchManager>.Instance.IsDirectBattlePageByLeague();
      if (IsLeague)
         CurPage = eMAINPAGE.BATTLE;

      // Delivers messages queued before the scene change to this object before the page is built.
      Singleton<MsgOverScenesManager>.Instance.PopAllMsg(this.gameObject);

      // Stops the center character's entrance motion when the scene opens on a page other than
      // main.
      if (eMAINPAGE.MAIN != CurPage)
         centerMenuCharacter.GetComponent<MenuCharacter>().IsForbidAppearMotion = true;

      // Moves the background with false as its second argument, unlike the arrow and back paths,
      // which pass true; then movePage sets up the page.
      setMainPage(CurPage);

      // Opens the saved chapter directly when no tutorial object exists, or when one exists and
      // the match manager allows the direct battle step. Example: a tutorial in a step that is not
      // the direct-battle step skips this branch; its colosseum and league branches are also
      // barred while a tutorial object exists.
      if (playbattlepage && (!TutorialManager.CreateInstance || (TutorialManager.CreateInstance && Singleton<MatchManager>.Instance.IsDirectBattlePageTutorialStep())))
      {
         gameContents.GetComponent<MenuContents>().setClose();

         var newLeague = Singleton<MatchManager>.Instance.IsValidPlayMCNewLeague();
         Chapter chapterData = SingletonBehaviour<DBManager>.Instance.GetGameChapter(Singleton<MatchManager>.Instance.m_PlayStartChapterId, Singleton<MatchManager>.Instance.m_PlayStartContent);
         // Reopens the list for the content, chapter and chapter type the last match started from,
         // along with the new-league flag.
         instance.SetGameList(Singleton<MatchManager>.Instance.m_PlayStartContent, chapterData, Singleton<MatchManager>.Instance.m_PlayStartChapterType, newLeague);
      }
      else if (isColosseumDirect && (false == TutorialManager.CreateInstance))
      {
         gameContents.GetComponent<MenuContents>().setClose();
         // The colosseum list needs no chapter, so null is passed; its info panel is then shown
         // directly if the component is found.
         instance.SetGameList(eCONTENT.COLOSSEUM, null, eCHAPTER.COLOSSEUM);

         GameListCOLOSSEUM colosseumList = instance.gameList.transform.Find(eCONTENT.COLOSSEUM.ToString()).GetComponent<GameListCOLOSSEUM>();
         if (colosseumList != null)
         {
            colosseumList.GameListObject.GetComponent<GameListColosseumInfo>().ShowColosseumInfo();
         }

      }
      else if (IsLeague && (false == TutorialManager.CreateInstance))
      {
         instance.gameContents.GetComponent<MenuContents>().setClose();

         // The league child is activated by hand instead of through SetGameList, so the background
         // and event banner are not opened for it.
         gameList.transform.Find("LEAGUE").gameObject.SetActive(true);

         // The league list is registered for the galaxy-info reply before the request is sent, so
         // the reply has a receiver when it arrives.
         SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_GALAXY_INFO, instance.gameList.transform.Find(eCONTENT.LEAGUE.ToString()).GetComponent<GameList>());

         CS_GalaxyInfo Msg_GalaxyInfo = new CS_GalaxyInfo();
         SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(Msg_GalaxyInfo);
      }

      // Background music is chosen by the page's integer value.
      CSoundManager.Instance.PlayBGM((int)CurPage);

      // Clears the in-battle flag now that the lobby is up, and lets the match manager send any
      // pending fail message.
      Singleton<MatchManager>.Instance.m_PlayBattle = false;
      Singleton<MatchManager>.Instance.SendCompleteFailMsg();

      Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
   }

   public void OpenBuyCashPage()
   {
      // The cash page opens only through the callback after the purchase manager reports it is
      // initialized.
      SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.CheckInitialized(ConfirmOpenBuyCashPage);
   }

   private void ConfirmOpenBuyCashPage ()
   {
      // The coroutine lowers the center menu one frame later, after onGotoBack and the shop page
      // have run in this frame, so that setDown comes last.
      StartCoroutine(ExceptionBuyCashPageCoroutine());
      instance.onGotoBack();
      ShopSubMenu.OpenBuyCashPage();
   }

   IEnumerator ExceptionBuyCashPageCoroutine()
   {
      yield return null;
      centerMenus.GetComponent<MainMenus>().setDown();
   }

   /// <summary>
   /// Same steps as the cash page, but without the purchase-manager initialization check.
   /// </summary>
   public void OpenBuyGoldPage()
   {
      StartCoroutine(ExceptionBuyCashPageCoroutine());
      instance.onGotoBack();
      ShopSubMenu.OpenBuyGoldPage();
   }

   void CheckInventory()
   {
      StartCoroutine(CheckInventoryCoroutine());
   }
   IEnumerator CheckInventoryCoroutine()
   {
      // The one-frame wait defers opening the limit box to the next frame.
      yield return null;
      MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open();
   }
   public void LimitOverBoxCheckInventory()
   {
      MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open();
   }

   private void StartAllStarMatchCreate()
   {
      // A room is created only when the flag manager reports a powerful enemy; its match ID, raid
      // level and entry-hero flag are passed through.
      if (Singleton<FlagManager>.Instance.IsAppearPowerfulEnemy)
      {
         AllStarRoomPanel.OpenForCreateRoomSafe(Singleton<FlagManager>.Instance.PowerfulEnemyMatchID, Singleton<FlagManager>.Instance.RaidLevel, Singleton<FlagManager>.Instance.IsEntryHero);
      }
   }

   private void FriendRequest(FriendInfo target)
   {
      // An existing friend gets the already-friend box; any other state gets the request box.
      if (target.State == FriendInfo.FriendState.ALREADY_FRIEND)
         MsgBoxManager.Instance.MsgBoxAlreadyFriend.Open(target);
      else
         MsgBoxManager.Instance.MsgBoxReqFriend.Open(target);
   }

   void InitPageBeforeStart(eMAINPAGE page = eMAINPAGE.MAIN)
   {
      // Sets the page value only; no menus, background or music are changed.
      CurPage = page;

      Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
   }

   /// <summary>
   /// Snaps the background and sets up the page without calling closeMenu first, so callers that
   /// leave another page must close it themselves.
   /// </summary>
   public void setMainPage(eMAINPAGE page)
   {
      background.GetComponent<MainBackground>().setPage((int)page, false);

      movePage(page);
   }

   public void closeMenu(eMAINPAGE page)
   {
      // Each page tears down only its own widgets; the shop and card submenus below are closed
      // after the switch in every case.
      switch (page)
      {
      case eMAINPAGE.BATTLE:
         leftMenus.GetComponent<MainMenus>().setDown();
         gameContents.GetComponent<MenuContents>().setClose();
         subContentsMenuBg.GetComponent<SubContentsMenuBackground>().setClose();
         eventBanner.GetComponent<EventBanner>().setClose();

         // Every eCONTENT value below MAX must exist as a child of gameList; each list's items are
         // deleted and the child is hidden.
         for (int index = 0; index < (int)eCONTENT.MAX; ++index)
         {
            gameList.transform.Find(((eCONTENT)index).ToString()).GetComponent<GameList>().DeleteItemList();
            gameList.transform.Find(((eCONTENT)index).ToString()).gameObject.SetActive(false);
         }

         // Plays the info panel's position tween in reverse to slide it out.
         gameList.transform.Find("GameListInfo").GetComponent<TweenPosition>().Play(false);

         teamformationView.setCloseSafe();
         break;
      case eMAINPAGE.MAIN:
         // Stops the main page's controls, notice bubble, gift box and battle-info arrow that
         // movePage started for the main page.
         MainPageCtrls.SetActive(false);
         centerMenus.GetComponent<MainMenus>().setDown();
         this.NoticeBubble.Stop();
         this.GiftBox.Stop();
         Singleton<BeginnerManager>.Instance.SetActiveBattleInfoArrow(false);
         break;
      case eMAINPAGE.MANAGE:
         rightMenus.GetComponent<MainMenus>().setDown();

         if (ManagementMain.Instance != null)
         {
            // The management view exists only after it has been opened, hence the null check.
            ManagementMain.Instance.Close();
         }
         break;
      }

      ShopSubMenu.Open(false);
      SetPopupMenuUnShow();
   }

   public void movePage(eMAINPAGE page)
   {
      // CurPage is updated before the per-page setup, so code reacting to the setup already sees
      // the new page.
      CurPage = page;
      pageObj.GetComponent<MainPage>().setPage((int)page);

      switch (page)
      {
         case eMAINPAGE.BATTLE:
            // Same at-most-one-box rule as OnComeBack; entering the battle page prompts about
            // storage or spirit-stone limits.
            if (MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open() == false)
            {
               // 스피릿스톤 한도초과 팝업 띄우기.
               MsgBoxManager.Instance.MsgBoxSpiritStoneLimitOver.Open();
            }

            // The battle page is at the lowest bound of the arrows, so the left arrow stops and
            // only the right one animates.
            leftMenus.GetComponent<MainMenus>().setUp();
            leftArrow.GetComponent<MainArrowIcon>().stop();
            rightArrow.GetComponent<MainArrowIcon>().play();
            gameContents.GetComponent<MenuContents>().init();
            break;
         case eMAINPAGE.MAIN:
            // Limit boxes are closed when arriving on the main or management page, since they
            // belong to the battle page.
            MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Close(true);
            MsgBoxManager.Instance.MsgBoxSpiritStoneLimitOver.Close(true);

            centerMenus.GetComponent<MainMenus>().setUp();
            leftArrow.GetComponent<MainArrowIcon>().play();
            rightArrow.GetComponent<MainArrowIcon>().play();

            // Notice list, heroine face and gift box refresh only when no tutorial object exists;
            // the background and controls refresh either way.
            if (!TutorialManager.CreateInstance)
            {
               this.NoticeBubble.RefreshNoticeList();
               SetMainHeroinSprite();
               this.GiftBox.Refresh();
            }

            RefreshMainBackground();
            MainPageCtrls.SetActive(true);
            Singleton<BeginnerManager>.Instance.SetActiveBattleInfoArrow(true);

            // Arriving on main empties the back-button list, so back presses start fresh from this
            // page.
            AppBackButtonManager.Instance.ClearList();
            break;
         case eMAINPAGE.MANAGE:
            MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Close(true);
            MsgBoxManager.Instance.MsgBoxSpiritStoneLimitOver.Close(true);

            // The management page is at the upper bound, so the right arrow stops.
            rightMenus.GetComponent<MainMenus>().setUp();
            leftArrow.GetComponent<MainArrowIcon>().play();
            rightArrow.GetComponent<MainArrowIcon>().stop();

            ManagementMain.Instance.OpenSafe();

            break;
      }
      CSoundManager.Instance.PlayBGM((int)CurPage);
   }

   /// <summary>
   /// Records the content, hides the left menu, and shows only that content's list. Example:
   /// COLOSSEUM opens the background but not the banner; LEAGUE opens neither; NORMAL opens both
   /// when they are closed.
   /// </summary>
   public void SetGameList(eCONTENT type, Chapter ChapterData = null, eCHAPTER eChapterType = eCHAPTER.NORMAL, bool bNewChapter = false)
   {
      eGameContent = type;

      if (leftMenus.activeSelf == true)
         leftMenus.GetComponent<MainMenus>().setDown();

      SubContentsMenuBackground backBG = subContentsMenuBg.GetComponent<SubContentsMenuBackground>();
      if (backBG.IsOpen == false && type != eCONTENT.LEAGUE)
         backBG.setOpen();

      EventBanner banner = eventBanner.GetComponent<EventBanner>();
      if (banner.IsOpen == false && type != eCONTENT.COLOSSEUM && type != eCONTENT.LEAGUE)
      {
         banner.setOpen();
      }

      // Transform.Find returns the direct child named after the enum value, so the target list is
      // matched by name.
      GameObject contentGameObject = gameList.transform.Find(eGameContent.ToString()).gameObject;

      // Exactly one child stays active. Its list is initialized before it is filled, and
      // BackBtnClick is cleared so a stale back state from an earlier visit is dropped.
      for (int index = 0; index < (int)eCONTENT.MAX; ++index)
      {
         GameObject go = gameList.transform.Find(((eCONTENT)index).ToString()).gameObject;
         if (go == contentGameObject)
         {
            go.SetActive(true);
            go.GetComponent<GameList>().InitGameList();
            go.GetComponent<GameList>().SetGameList(ChapterData, eChapterType, bNewChapter);
            go.GetComponent<GameList>().BackBtnClick = false;
         }
         else
            go.SetActive(false);
      }
   }

   public void CloseBattleState()
   {
      // Closes the three battle-page overlays without changing CurPage.
      subContentsMenuBg.GetComponent<SubContentsMenuBackground>().setClose();
      eventBanner.GetComponent<EventBanner>().setClose();
      gameList.GetComponent<MenuGameList>().setClose();
   }

   public void onGoToMain()
   {
      // Already on main: nothing to close or move.
      if (CurPage == eMAINPAGE.MAIN)
         return;

      if (eMAINPAGE.BATTLE == CurPage)
      {
         // The current list is read before eGameContent is reset below, because CurGameList finds
         // its child by that value.
         GameList curgamelist = CurGameList;

         if (curgamelist != null && curgamelist.GameListInfoObject != null)
            curgamelist.GameListInfoObject.SetActive(false);

         eGameContent = eCONTENT.NOTHING;
      }

      // closeMenu still sees the old CurPage here; CurPage is switched to main only afterwards.
      closeMenu(CurPage);

      CurPage = eMAINPAGE.MAIN;
      // The background is unlocked before the page change, so an earlier ShowCurPage(false) lock
      // doesn't keep it frozen.
      background.GetComponent<MainBackground>().isLock = false;
      background.GetComponent<MainBackground>().OnAfterChangePage((int)CurPage);
      background.GetComponent<MainBackground>().setPage((int)CurPage, true);

      AppBackButtonManager.Instance.ClearList();
   }

   public void onGotoBack()
   {
      // Back on the battle page goes to the current list's own back handler.
      switch (CurPage)
      {
         case eMAINPAGE.BATTLE:
            gameList.transform.Find(eGameContent.ToString()).GetComponent<GameList>().MainBackBtnClick();
            break;
         case eMAINPAGE.MAIN:
            MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Close(true);
            MsgBoxManager.Instance.MsgBoxSpiritStoneLimitOver.Close(true);

            // On main, one back press closes one open panel (mail first, then friends). With none
            // open, onGoToMain returns at once on this page, so the effect is clearing the
            // back-button list.
            if (this.MailPanel != null && this.MailPanel.gameObject.activeSelf)
            {
               ShowMail(false);
            }
            else if (this.FriendListPanel != null && this.FriendListPanel.gameObject.activeSelf)
            {
               ShowFriendList(false);
            }
            else
            {
               onGoToMain();
               AppBackButtonManager.Instance.ClearList();
            }
            break;
         case eMAINPAGE.MANAGE:
            // On the management page the collection and transfer market panels close first;
            // otherwise back returns to main.
            if (this.CollectionPanel != null && this.CollectionPanel.gameObject.activeSelf)
            {
               ShowCollection(false);
            }
            else if (this.TransferMarketPanel != null && this.TransferMarketPanel.gameObject.activeSelf)
            {
               ShowTransferMarket(false);
            }
            else
            {
               onGoToMain();
            }
            break;
      }
   }

   public void RightArrowClick()
   {
      // Ignored while the background is locked, as it is when a full-screen panel is shown, and at
      // the upper page bound.
      if (background.GetComponent<MainBackground>().isLock == true)
         return;
      if (CurPage >= eMAINPAGE.MANAGE)
         return;

      closeMenu(CurPage);

      // Steps to the next page by the enum's numeric order. Only the background is told about the
      // new page here; movePage is not called directly.
      CurPage = CurPage + 1;
      background.GetComponent<MainBackground>().isLock = false;
      background.GetComponent<MainBackground>().OnAfterChangePage((int)CurPage);
      background.GetComponent<MainBackground>().setPage((int)CurPage, true);

      if (TutorialManager.CreateInstance)
      {
         // During the tutorial, a right-arrow press at STEP_MANAGER8 advances the step.
         if (SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MANAGER8))
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
      }
   }

   void LeftArrowClick()
   {
      if (background.GetComponent<MainBackground>().isLock == true)
         return;
      // Ignored at the lower page bound or while locked; otherwise it mirrors RightArrowClick,
      // moving one page down.
      if (CurPage <= eMAINPAGE.BATTLE)
         return;

      closeMenu(CurPage);

      CurPage = CurPage - 1;
      background.GetComponent<MainBackground>().isLock = false;
      background.GetComponent<MainBackground>().OnAfterChangePage((int)CurPage);
      background.GetComponent<MainBackground>().setPage((int)CurPage, true);

      if (TutorialManager.CreateInstance)
      {
         // Any of three tutorial steps is advanced by a left-arrow press; only the first match in
         // the chain fires.
         if (SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MATCH2))
         {
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
         }
         else if (SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MATCH_3_2))
         {
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
         }
         else if (SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MANAGER21))
         {
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
         }
      }
   }

   void OnClickCardManage ()
   {
      // The shop is closed before the card menu toggles, so the two submenus are never open
      // together from this path.
      ShopSubMenu.Open(false);
      this.CardManageSubMenu.Toggle();

      if (TutorialManager.CreateInstance)
      {
         if (SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_FORMAION4))
         {
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
         }

         // This check reads the state again after the first check may have advanced it, so one
         // click can advance twice if STEP_FORMAION4 is followed by STEP_ENCHANT2.
         if (SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_ENCHANT2))
         {
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
         }
      }
      
   }

   void OnClickCardMangeEnchant ()
   {
      // The message is queued before the sub-scene loads so the card-manage scene can pick it up
      // across the load.
      Singleton<MsgOverScenesManager>.Instance.PutMsg("SelectEnchant", null);
      SubSceneManager.Instance.LoadSubScene(eSUBSCENE.CARDMANAGE, AnchorTrans, null, MainSceneRootTrans.gameObject);
   }

   void OnClickGacha()
   {
      // An open storage-limit box blocks the gacha.
      if (MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open())
         return;

      if (TutorialManager.CreateInstance)
      {
         if (SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_GACHA1))
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
      }

      SetPopupMenuUnShow();
      // Music stops and the gacha page is requested from the server; the screen change itself
      // waits on the reply.
      CSoundManager.Instance.StopBGM();
      CS_Gacha_Page Msg_GachaPage = new CS_Gacha_Page();
      SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(Msg_GachaPage);
   }

   void CheatBtnClick()
   {
   }

   void LeaguePageDirectGoBtnClick()
   {
      // Either limit box blocks the shortcut; the storage box is checked first.
      if (MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open())
         return;

      if (MsgBoxManager.Instance.MsgBoxSpiritStoneLimitOver.Open())
         return;

      instance.ShopSubMenu.Open(false);
      SetPopupMenuUnShow();

      Singleton<MsgOverScenesManager>.Instance.PopAllMsg(this.gameObject);

      // The main page is closed by hand because setMainPage does not close the previous page.
      closeMenu(eMAINPAGE.MAIN);

      setMainPage(eMAINPAGE.BATTLE);

      var curId = Singleton<MatchManager>.Instance.GetLeagueChapterId();
      // A0070 Bug fix : 강호 도전 중 튜토리얼을 쳐서 잘못가는 버그 - start
      if (curId == SingletonBehaviour<DBManager>.Instance.LastChapterId)
      {
         curId = SingletonBehaviour<DBManager>.Instance.LastChapterId - 1;
         Chapter chapterData = SingletonBehaviour<DBManager>.Instance.GetGameChapter(curId, eCONTENT.NORMAL);
         gameContents.GetComponent<MenuContents>().setClose();
         instance.SetGameList(eCONTENT.NORMAL, chapterData, eCHAPTER.FREE);
      }
      else
      {
         Chapter chapterData = SingletonBehaviour<DBManager>.Instance.GetGameChapter(curId, eCONTENT.NORMAL);
         gameContents.GetComponent<MenuContents>().setClose();
         var newLeague = Singleton<MatchManager>.Instance.IsValidPlayMCNewLeague();
         instance.SetGameList(eCONTENT.NORMAL, chapterData, eCHAPTER.NORMAL, newLeague);
      }
      // A0070 Bug fix : 강호 도전 중 튜토리얼을 쳐서 잘못가는 버그 - end

      if (TutorialManager.CreateInstance)
      {
         // In the tutorial, this shortcut at STEP_MATCH_4_1 advances the step.
         if (SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MATCH_4_1))
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
      }
   }

   void OnClickShowNotice()
   {
      // Thin wrappers that forward the notice, event, hub and guest-bind buttons to their
      // managers.
      SingletonBehaviour<DRATADEXMercuryManager>.Instance.ShowNotice(true);
   }

   void OnClickShowEvent()
   {
      SingletonBehaviour<DRATADEXMercuryManager>.Instance.ShowEvent(true);
   }

   void OnClickShowHubDialog()
   {
      SingletonBehaviour<DRATADEXHubManager>.Instance.OpenDialogHome();
   }

   void OnClickGuestBind()
   {
      SingletonBehaviour<NetworkManager>.Instance.HubGuestBind();
   }

   public void OpenManagerUseSkillPopup(int charID, int charLv, int skID, int skLv)
   {
      // The popup may be unset, in which case the call does nothing.
      if (this.ManagerUseSkillPopup != null)
      {
         this.ManagerUseSkillPopup.Open(charID, charLv, skID, skLv);
      }
   }

   void ProfileBtnClick()
   {
      SetPopupMenuUnShow();
      MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Close(true);
      MsgBoxManager.Instance.MsgBoxSpiritStoneLimitOver.Close(true);
      // Requests the profile for the player's own handle.
      CS_Profile Msg = new CS_Profile();
      Msg.target_sid = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle;
      SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(Msg);
   }

   void SponsorBtnClick()
   {
      SetPopupMenuUnShow();

      MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Close(true);
      MsgBoxManager.Instance.MsgBoxSpiritStoneLimitOver.Close(true);
      CS_ChainMissionList Msg = new CS_ChainMissionList();
      SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(Msg);
      // The flag is set after the mission-list request is sent.
      Singleton<SponsorManager>.Instance.m_bReqShowPopup = true;
   }

   public void ShowSponsorMissionPopup(bool flag)
   {
      // The page is hidden when opening and restored when closing. If the UI is unset, opening
      // loads its sub-scene and closing only restores the page.
      ShowCurPage(!flag);
      if (null == SponsorMissionObjectUI)
      {
         // 콜라보레이션 공용 팝업을 지연로딩 처리함.
         if (flag)
            SubSceneManager.Instance.LoadSubScene(eSUBSCENE.SPONSOR, MainSceneRootTrans);
      }
      else
      {
         SponsorMissionObjectUI.Show(flag);
      }
   }

   public void ShowCurPage ( bool flag )
   {
      // Slides the top info and locks the background while hidden, so the arrows ignore input
      // under a panel.
      MainTopUserInfo.GetComponent<TweenPosition>().Play(flag);
      background.GetComponent<MainBackground>().isLock = !flag;
      if (flag)
         movePage(CurPage);
      else
      {
         closeMenu(CurPage);
         leftArrow.GetComponent<MainArrowIcon>().stop();
         rightArrow.GetComponent<MainArrowIcon>().stop();
      }
   }

   void FriendBtnClick()
   {
      MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Close(true);
      MsgBoxManager.Instance.MsgBoxSpiritStoneLimitOver.Close(true);
      SetPopupMenuUnShow();

      // The friend panel is shown only in the callback, after the friend list has been fetched.
      Singleton<FriendListManager>.Instance.ReqFriendList(false, () =>
      {
         ShowFriendList(true);
      });
   }

   protected void ShowFriendList(bool flag)
   {
      ShowCurPage(!flag);
      // Opens or closes the panel in management mode with no sub-state.
      this.FriendListPanel.OpenSafe(flag, global::FriendListPanel.FriendListState.MANAGEMENT, global::FriendListPanel.FriendListSubState.NONE);
   }


   void TransferMarketBtnClick()
   {
      // An open storage-limit box blocks the transfer market.
      if (MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open())
         return;
      ShowTransferMarket(true);
      SetPopupMenuUnShow();
   }

   private void ShowTransferMarket(bool flag)
   {
      // Same lazy pattern as mail and collection: a null panel is loaded only when opening;
      // closing an unloaded panel only restores the page.
      ShowCurPage(!flag);
      if (null == this.TransferMarketPanel)
      {
         if (flag)
            SubSceneManager.Instance.LoadSubScene(eSUBSCENE.TRANSFER_MARKET, MainSceneRootTrans);
      }
      else
      {
         this.TransferMarketPanel.Open(flag);
      }
   }


   void MailBtnClick()
   {
      MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Close(true);
      MsgBoxManager.Instance.MsgBoxSpiritStoneLimitOver.Close(true);
      ShowMail(true);
      SetPopupMenuUnShow();
   }

   private void ShowMail(bool flag)
   {
      // The page is hidden before the panel opens and restored when it closes.
      ShowCurPage(!flag);
      if (null == this.MailPanel)
      {
         if (flag)
            SubSceneManager.Instance.LoadSubScene(eSUBSCENE.MAIL, MainSceneRootTrans);
      }
      else
      {
         this.MailPanel.Open(flag);
      }
   }

   void ShopBtnClick()
   {
      MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Close(true);
      MsgBoxManager.Instance.MsgBoxSpiritStoneLimitOver.Close(true);

      // Passing false below keeps the shop open, so the toggle just made isn't undone; only the
      // card submenu is closed.
      ShopSubMenu.Toggle();

      SetPopupMenuUnShow(false);
   }

   void CollectionBtnClick()
   {
      MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Close(true);
      MsgBoxManager.Instance.MsgBoxSpiritStoneLimitOver.Close(true);
      SetPopupMenuUnShow();
      // Only the collection list is requested here; ShowCollection is public and opens the panel
      // itself.
      CS_CollectionList Msg_CollectionList = new CS_CollectionList();
      SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(Msg_CollectionList);
   }

   public void ShowCollection(bool flag)
   {
      ShowCurPage(!flag);
      if (null == this.CollectionPanel)
      {
         if (flag)
            SubSceneManager.Instance.LoadSubScene(eSUBSCENE.COLLECTION, MainSceneRootTrans);
      }
      else
      {
         this.CollectionPanel.Open(flag);
      }
   }

   private void OnClickHeroine()
   {
      // Looks up the heroine at the current index, shows her face and plays her voice, then
      // advances the index for the next click.
      var heroine = SingletonBehaviour<DBManager>.Instance.GetHeroineByIdx(ref m_HeroineClickIdx);
      
      var heroineAtlas = GetAtlasByDefaultCard();
      MainHeroine.atlas = heroineAtlas;
      MainHeroine.spriteName = Singleton<ResourceManager>.Instance.GetHeroineFaceSprName(heroine.mc_illust_face);
      var currHeroineSound = CSoundManager.Instance.GetMentSoundAudioClip(heroine.snd_voice);
      // Both the stop and the start use the method name as a string, which is what lets
      // StopCoroutine cancel the earlier timer; a quick second click then isn't reset early by the
      // first click's timer.
      StopCoroutine("ReturnHeroineFaceRoutine");
      CSoundManager.Instance.PlayMentSound(currHeroineSound);
      StartCoroutine("ReturnHeroineFaceRoutine", currHeroineSound.length);
      ++m_HeroineClickIdx;
   }
   
   private IEnumerator ReturnHeroineFaceRoutine(float sec)
   {
      // Waits for the voice clip's length, then restores the default face for the player's default
      // card.
      yield return new WaitForSeconds(sec);
      var defaultCardAtlas = GetAtlasByDefaultCard();
      MainHeroine.atlas = defaultCardAtlas;
      MainHeroine.spriteName = Singleton<ResourceManager>.Instance.GetHeroineFaceSprName(null);
   }

   public void SetMainHeroinSprite()
   {
      // A null face name asks the resource manager for the default face sprite.
      var defaultCardAtlas = GetAtlasByDefaultCard();
      MainHeroine.atlas = defaultCardAtlas;
      MainHeroine.spriteName = Singleton<ResourceManager>.Instance.GetHeroineFaceSprName(null);
   }

   void ExecuteExceptionTutorial ()
   {
      // 소환 대기 튜토리얼 진행 상태에 동기 턴 어그로 대기 튜토리얼로 진입
      // 어택, 스킬에 대한 튜토리얼은 출력 안하도록 예외 처리

      if(false == TutorialManager.CreateInstance)
         return;

      if(TutorialManager.EndTutorial)
         return;

      // The current state's value is read before any jump and copied onto the state current after
      // SetTutorialStep, so data such as a stage result survives the jump.
      var TutoData = SingletonBehaviour<TutorialManager>.Instance.GetCurState().m_Value;
      int nStep = (int)SingletonBehaviour<TutorialManager>.Instance.m_CurrentStep;

      // Steps from STEP_CARD_RESULT_4 through STEP_TAG_WAIT3 (inclusive, by enum order) restart at
      // STEP_ATTACK_DEAD_WAIT; steps from STEP_CRI_SUMTION2 through STEP_WAVE4 restart at
      // STEP_SUMM_POS_WAIT.
      if ((int)eTutorialStep.STEP_CARD_RESULT_4 <= nStep && (int)eTutorialStep.STEP_TAG_WAIT3 >= nStep)
      {
         SingletonBehaviour<TutorialManager>.Instance.ClearCurrentObject();
         SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep((int)eTutorialStep.STEP_ATTACK_DEAD_WAIT);
         SingletonBehaviour<TutorialManager>.Instance.GetCurState().m_Value = TutoData;
      }
      else if ((int)eTutorialStep.STEP_CRI_SUMTION2 <= nStep && (int)eTutorialStep.STEP_WAVE4 >= nStep)
      {
         SingletonBehaviour<TutorialManager>.Instance.ClearCurrentObject();
         SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep((int)eTutorialStep.STEP_SUMM_POS_WAIT);
         SingletonBehaviour<TutorialManager>.Instance.GetCurState().m_Value = TutoData;
      }

      // A lost or given-up event match (the result that the battle hands over) goes to the tutorial's own handler,
      // which offers the match again.
      if (object.Equals((int)eSTAGERESULT.LOSE, TutoData) && nStep < (int)eTutorialStep.STEP_TALK_2_1)
         SingletonBehaviour<TutorialManager>.Instance.ExceptionEventMatchTutorial();
      //튜토리얼이 엑셉션으로 진행할경우 다음 진행상태 처리 해줘야 하는 것들 구현
      else if (SingletonBehaviour<TutorialManager>.Instance.GetCurState() != null)
         SingletonBehaviour<TutorialManager>.Instance.GetCurState().ExecuteException();
   }

   //튜토리얼 초반 더이상 진행 불가능시 처리
   void ActTutorialStep(int nStep)
   {
      // Starts the tutorial object fresh and places it at the given step; used as the continue
      // choice of the Awake box.
      SingletonBehaviour<TutorialManager>.Instance.Initialize();
      SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(nStep);
   }

   public void ShowMatchRankingPopup(Chapter ChapterInfo)
   {
      // Activated before SetPopup so the popup is filled while active.
      m_MatchRankingPopup.gameObject.SetActive(true);
      m_MatchRankingPopup.SetPopup(ChapterInfo);
   }

   public void SetScreenCover(bool bEnable)
   {
      ScreenCover.SetActive(bEnable);
   }

   public void SetPopupMenuUnShow(bool isIncludeShop = true)
   {
      // The card submenu is always closed; the shop only when isIncludeShop is true.
      this.CardManageSubMenu.Open(false, false);
      if (isIncludeShop)
         this.ShopSubMenu.Open(false);
   }

   void OptionBtnClick()
   {
      SetPopupMenuUnShow();
      MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Close(true);
      MsgBoxManager.Instance.MsgBoxSpiritStoneLimitOver.Close(true);
      ShowOptionInfoPopup();
   }


   // 옵션 정보 팝업.
   public void ShowOptionInfoPopup()
   {
      // The parent object is activated before the popup itself is shown.
      OptionPopup.m_Parent.SetActive(true);
      OptionPopup.ShowOptionPopup(true);
   }

   UIAtlas GetAtlasByDefaultCard ()
   {
      // Only the WOMAN default card uses the GAL atlas; every other value falls back to YUNA.
      if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard == (int)eDEFAULTCARD.WOMAN)
         return arHeroinAtlas[(int)eHeroinAtlas.GAL];

      return arHeroinAtlas[(int)eHeroinAtlas.YUNA];
   }

   void TutorialAllReset ()
   {
      // The restart choice of the Awake box only sends the reset request; nothing else happens
      // here.
      CS_Tutorial_Reset Msg_TutorialAllReset = new CS_Tutorial_Reset();
      SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(Msg_TutorialAllReset);
   }

   public void SetShowParentBackGround(bool bShow)
   {
      ParentBackGround.gameObject.SetActive(bShow);
   }

   /// <summary>
   /// Null means the background has not been set yet, which forces the first RefreshMainBackground
   /// call to apply a state.
   /// </summary>
   bool? m_IsNight = null;
   void RefreshMainBackground()
   {
      bool currentNight = Singleton<ResourceManager>.Instance.IsNight();
      // Sprites are renamed only when day/night differs from the last applied state, so repeated
      // calls cost nothing.
      if (m_IsNight == null || m_IsNight != currentNight)
      {
         m_IsNight = currentNight;
         foreach (var sprite in MainBackgroundSprs)
         {
            // Every "_pm" is stripped first, and it is appended again at night. Example: "bg_1_pm"
            // by day becomes "bg_1"; at night "bg_1" becomes "bg_1_pm", and an already-night name
            // stays the same.
            string sprName = sprite.spriteName.Replace("_pm", string.Empty);
            if (currentNight == true)
               sprName += "_pm";
            sprite.spriteName = sprName;
         }
      }
   }

   private void OnClickBeginnerPackage()
   {
      // If the named flag exists, a notice is shown and the button is hidden for this session
      // through ShowBeginnerPack, which OnEnable also reads; otherwise the purchase box opens.
      if(Singleton<FlagManager>.Instance.IsExistFlag("_BEGIN_SET"))
      {
         MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_novicebox_package_buy", "ui_novicebox_contents_warning");
         SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.ShowBeginnerPack = false;
         BeginnerPackage.SetActive(false);
         return;       
      }

      MsgBoxManager.Instance.MsgBoxBuyBeginnerPackage.Open();
   }
}
