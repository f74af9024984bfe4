using UnityEngine;

public class GameListCOLOSSEUM : GameList {

    public GameObject GameListObject = null;
    public GameObject SeasonRewardPopup = null;

    private enum eSTEP {
        COLOSSEUMINFO,
        TEAMFORMATION,
    };

    private eSTEP ColosseumStep = eSTEP.COLOSSEUMINFO;

    protected override eCONTENT ContentType
    {
        get
        {
            return eCONTENT.COLOSSEUM;
        }
    }

    /// <summary>
    /// Registered as a receiver only in MainBackBtnClick, this deregisters first so it handles one
    /// reply per request. It then stores the info, redraws the panel and returns to the info step.
    /// The back-button check keeps this object from being added twice.
    /// </summary>
    public void OnRecv_SC_ColosseumInfo(SC_ColosseumInfo msg, int attachedInfoStartOffset) {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_INFO, this);
        Singleton<ColosseumManager>.Instance.SetColosseumInfo(msg, attachedInfoStartOffset);

        GameListObject.GetComponent<GameListColosseumInfo>().ShowColosseumInfo();

        ColosseumStep = eSTEP.COLOSSEUMINFO;

        if (AppBackButtonManager.Instance.IsHaveObject(this) == false)
        {
            AppBackButtonManager.Instance.AddObject(this);
        }
    }

    /// <summary>
    /// The chapter arguments are ignored. The colosseum always opens on its info panel and
    /// registers for the device back button.
    /// </summary>
    public override void SetGameList(Chapter ChapterData, eCHAPTER eChapterType, bool bNewChapter = false)
    {
        GameListObject.GetComponent<GameListColosseumInfo>().Show();

        if (AppBackButtonManager.Instance.IsHaveObject(this) == false)
        {
            AppBackButtonManager.Instance.AddObject(this);
        }
    }

    /// <summary>
    /// Leaves team formation and goes back to the info screen. The receiver is registered before
    /// the request is sent, so the SC_COLOSSEUM_INFO reply reaches OnRecv_SC_ColosseumInfo.
    /// </summary>
    public override void MainBackBtnClick() {
        MainBattleTeamFormationViewExt.setCloseSafe(MenuMain.instance.teamformationView);
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_INFO, this);
        CS_ColosseumInfo Msg = new CS_ColosseumInfo();
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(Msg);

        MenuMain.instance.SetGameList(eCONTENT.COLOSSEUM, null, eCHAPTER.NOTHING, false);

        ColosseumStep = eSTEP.COLOSSEUMINFO;
    }

    void SeasonRewardBtnClick() {
        SeasonRewardPopup.gameObject.SetActive(true);
    }

    /// <summary>
    /// Closes the colosseum entirely and restores the main menu's background, contents and left
    /// menus. ExcuteContentNothing then drops the back-button registration.
    /// </summary>
    void BackBtnClick() {
        GameListObject.GetComponent<GameListColosseumInfo>().UnShow();

        gameObject.SetActive(false);
        MenuMain.instance.eGameContent = eCONTENT.NOTHING;
        MenuMain.instance.subContentsMenuBg.GetComponent<SubContentsMenuBackground>().setClose();
        MenuMain.instance.gameContents.GetComponent<MenuContents>().init();
        MenuMain.instance.background.GetComponent<MainBackground>().isLock = false;
        MenuMain.instance.leftMenus.GetComponent<MainMenus>().setUp();

        ExcuteContentNothing();

        MenuMain.instance.SetShowParentBackGround(true);
        MenuMain.instance.subContentsMenuBg.SetActive(true);
    }

    /// <summary>
    /// Entry is refused when the player's Spirit is below match_req_bp, and the notice offers the
    /// BP shop through MsgBoxShopBP. Otherwise a virtual friend hero is built from the match table
    /// before battle setup.
    /// </summary>
    void StartBtnClick() {
        Match match = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.Match);
        CMatch cmatch = match as CMatch;
        if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit < cmatch.match_req_bp) {
            if (MenuMain.instance != null) {
                MsgBoxManager.Instance.MsgBoxNotice.Open(MsgBoxShopBP, "ui_arena_start_fail_title", "ui_arena_start_fail", null, null, false);
            }

            return;
        }

        // A ChampMatch of zero uses the regular match's hero and level. Any other value looks up
        // the champion match and takes the hero level from ChampMatchLv instead.
        if (Singleton<ColosseumManager>.Instance.ChampMatch == 0)
        {
            // The default gives skill 1 level 1 and the other three skills 0. A positive
            // match_skill_lv overrides all four, so a level of 3 yields {3,3,3,3}. The byte cast
            // keeps only the low 8 bits, so 300 would become 44.
            byte[] skill_level = new byte[4] { 1, 0, 0, 0 };
            if (cmatch != null && cmatch.match_skill_lv > 0)
            {
                for (var i = 0; i < skill_level.Length; ++i)
                {
                    skill_level[i] = (byte)cmatch.match_skill_lv;
                }
            }
            FriendInfo = new FriendInfo(
                    new InvenCard(0L, cmatch.match_hero, (ushort)cmatch.match_hero_lv, 0, 0, 0, 0, 0, 0, 0, skill_level, null, null),
                    FriendInfo.FriendState.VIRTUAL_HERO);
        }
        else
        {
            // Reassigning match means MatchInfo below holds the champion match rather than the
            // regular one.
            match = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.ChampMatch);
            RMatch rmatch = match as RMatch;
            byte[] skill_level = new byte[4] { 1, 0, 0, 0 };
            if (rmatch != null && rmatch.match_skill_lv > 0)
            {
                for (var i = 0; i < skill_level.Length; ++i)
                {
                    skill_level[i] = (byte)rmatch.match_skill_lv;
                }
            }
            FriendInfo = new FriendInfo(
                    new InvenCard(0L, rmatch.match_hero, (ushort)Singleton<ColosseumManager>.Instance.ChampMatchLv, 0, 0, 0, 0, 0, 0, 0, skill_level, null, null),
                    FriendInfo.FriendState.VIRTUAL_HERO);
        }

		Singleton<MatchManager>.Instance.m_PlayStartContent = eCONTENT.COLOSSEUM;
		ChapterType = eCHAPTER.COLOSSEUM;
        ChapterInfo = null;
        MatchInfo = match;

        GameListObject.GetComponent<GameListColosseumInfo>().UnShow();

        gameObject.SetActive(false);

        ShowBattleMatch(null);
        // From here the back button returns to the info screen through MainBackBtnClick instead of
        // closing the colosseum.
        ColosseumStep = eSTEP.TEAMFORMATION;
    }

    void MsgBoxShopBP() {
        MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.BP);
    }

    protected override void ExcuteContentNothing()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    /// <summary>
    /// Routes the device back button by the current step. An unrecognised step does nothing, but
    /// Waiting is cleared either way so the manager accepts the next press.
    /// </summary>
    public void AppBackButtonClick()
    {
        if (ColosseumStep == eSTEP.COLOSSEUMINFO) 
        {
            BackBtnClick();
        }
        else if (ColosseumStep == eSTEP.TEAMFORMATION)
        {
            MainBackBtnClick();
        }

        AppBackButtonManager.Instance.Waiting = false;
    }
}
