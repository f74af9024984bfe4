/*
 * Drives the normal-match button in one of two layouts picked by m_IsGameListInfo. The first is a
 * main-menu summary with mission, best-score and chapter labels. The second is a game-list header
 * whose two checkboxes switch MatchManager between normal and challenge mode. Reset picks the
 * layout. In list mode it checks the box for the manager's current mode, which runs that box's
 * handler. The handler sets the mode flag, recolours the header through RefreshGameListInfo and,
 * after the first activation, rebuilds the game list.
 */
using UnityEngine;

public class MatchButtonInfoNORMAL : MatchButtonInfo
{
    public UILocalizeSprite m_Title;
    public UILabel m_SubTitleLabel;
    public UISprite m_BackColorLeft;
    public UISprite m_BackColorRight;
    public UISprite m_MainIcon;
    public UITweener m_MainIconSpinEff;
    public UILabel m_BestScoreValLabel;
    public UILabel m_MissionClearValLabel;

    public UICheckbox m_NormalModeRadioBtn;
    public UICheckbox m_ChallengeModeRadioBtn;
    public GameObject m_ChallengeModeRadioBtnDisable;

    public GameObject m_GameContentCtrlsObj;
    public GameObject m_GameListInfoCtrlsObj;

    // 인스펙터 Select: Button On Click () -> UICheckbox.isChecked로 인해 변경시 무한 루프가 갈 수 있어서 리스너로 처리
    public bool m_IsGameListInfo;
    
    // bool변수로 초기 설정 체크(Scene Load후 On활성 하기 때문에 Awake 시점으로 보인다.). OnActivateTypeBtn처음 로드시 호출이 되면 리스너로 MenuMain.SetGameList()가 되면서 초기화 오류 발생해서 예외처리
    // OnActive 리스너가 두번 (Off, On) 호출되는데 활성화 될때는 둘다 Off가 초기값이라서 아래의 조건처럼 하면 OnActive만 처리됨.
    private bool m_IsInit;
    private static UnityEngine.Color NormalColor = new UnityEngine.Color(0.42745098f, 0.654902f, 0.96862745f);
    private static UnityEngine.Color ChallengeColor = new UnityEngine.Color(1f, 0.4f, 0f);

    private void Awake()
    {
        // Handlers are assigned rather than added, so each checkbox reports only to this
        // component.
        this.m_NormalModeRadioBtn.onStateChange = OnActivateNormalMode;
        this.m_ChallengeModeRadioBtn.onStateChange = OnActivateChallengeMode;
    }

    private void OnActivateNormalMode(bool isActive)
    {
        // The handler ignores calls outside list mode and deactivation calls, so only the box
        // being checked acts. The first qualifying call only marks the component initialised.
        if (m_IsGameListInfo && isActive)
        {
            Singleton<MatchManager>.Instance.IsChallengeMode = false;
            this.RefreshGameListInfo();
            if (m_IsInit)
            {
                MenuMain.instance.SetGameList(eCONTENT.NORMAL);
            }
            else
            {
                m_IsInit = true;
            }
        }
    }

    private void OnActivateChallengeMode(bool isActive)
    {
        if (m_IsGameListInfo && isActive)
        {
            // Mirrors OnActivateNormalMode but sets the challenge flag. The list request still
            // passes eCONTENT.NORMAL.
            Singleton<MatchManager>.Instance.IsChallengeMode = true;
            this.RefreshGameListInfo();
            if (m_IsInit)
            {
                MenuMain.instance.SetGameList(eCONTENT.NORMAL);
            }
            else
            {
                m_IsInit = true;
            }
        }
    }

    private void InvaildChallengeBtnClick()
    {
        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_profile_challenge_title", "ui_match_ui_challenge_shortage");
    }

    // 초기 설정
    public override void Reset()
    {
        int rewardCnt, rewardClearCnt;

        // 일반
        Singleton<MatchManager>.Instance.GetNormalMatchMissionCnt(out rewardCnt, out rewardClearCnt);

        // The first out value is shown over the second, e.g. 2 and 5 give "2/5".
        m_MissionClearValLabel.text = $"{rewardCnt}/{rewardClearCnt}";
        m_BestScoreValLabel.text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.BestScore.ToString();

        this.m_GameContentCtrlsObj.SetActive(!m_IsGameListInfo);
        this.m_GameListInfoCtrlsObj.SetActive(m_IsGameListInfo);

        if (this.m_IsGameListInfo)
        {
            var challengeOpen = Singleton<MatchManager>.Instance.IsOpenChallengeMode;
            // While challenge mode is closed, the challenge checkbox component is disabled and its
            // disabled overlay is shown.
            this.m_ChallengeModeRadioBtn.enabled = challengeOpen;
            this.m_ChallengeModeRadioBtnDisable.SetActive(!challengeOpen);

            // Equal states, such as both unchecked on first show, mean neither box reflects the
            // mode yet. Checking the box matching MatchManager.IsChallengeMode fires its handler,
            // which refreshes the header. When the states already differ no handler fires, so the
            // refresh is called directly.
            if (this.m_NormalModeRadioBtn.isChecked == this.m_ChallengeModeRadioBtn.isChecked)
            {
                if (Singleton<MatchManager>.Instance.IsChallengeMode)
                {
                    this.m_ChallengeModeRadioBtn.isChecked = true;
                }
                else
                { 
                    this.m_NormalModeRadioBtn.isChecked = true;
                }
            }
            else
            {
                this.RefreshGameListInfo();
            }
        }
        else
        {
            // 메인 서브타이틀 초기화
            this.m_SubTitleLabel.text = string.Format(
                Singleton<MatchManager>.Instance.IsOpenChallengeMode ? "[FEF0AC]{0}{1} /[-] [D98747]{2}{3}[-]" : "[FEF0AC]{0}{1}",
                                                        SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_normal"),
                                                        Singleton<MatchManager>.Instance.GetLeagueChapterIndex(false),
                                                        SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_challenge"),
                                                        Singleton<MatchManager>.Instance.GetLeagueChapterIndex(true));
        }
    }

    // 게임 리스트 상단 정보 갱신
    private void RefreshGameListInfo()
    {
        // 초기화 된 체크 타입을 기준으로 설정
        var challenge = Singleton<MatchManager>.Instance.IsChallengeMode;
        // One flag decides the title sprite, subtitle colour, both side backgrounds, main icon and
        // the spin effect, which shows only in challenge mode.
        var typeColor = challenge ? ChallengeColor : NormalColor;
        this.m_Title.spriteName = challenge ? "Main3_title1_hard" : "Main3_title1";
        // The subtitle is the current chapter index over the chapter count minus one, e.g. index 4
        // with 11 chapters reads "4/10".
        this.m_SubTitleLabel.text = string.Format("{0}[C2BEAC]/{1}[-]", Singleton<MatchManager>.Instance.GetLeagueChapterIndex(challenge),
                                                                        SingletonBehaviour<DBManager>.Instance.GetGameChapterCount(eCONTENT.NORMAL, challenge) - 1);
        this.m_SubTitleLabel.color = typeColor;
        this.m_BackColorLeft.color = typeColor;
        this.m_BackColorRight.color = typeColor;
        this.m_MainIcon.spriteName = challenge ? "Main_Match_hardBtn" : "Main_Match_nomalBtn";
        this.m_MainIconSpinEff.gameObject.SetActive(challenge);
        
        this.m_ChallengeModeRadioBtn.GetComponent<UIButtonMessage>().enabled = !challenge;     // UICheckbox가 ButtonChecked를 하게 되면 isChecked를 변경시키면서 의도하지 않은 onStateChange호출을 방지하기 위한 예외처리(체크 된 상태로 이미 선택되어 있다는 가정. 재선택 방지)
    }
}
