/*
 * Fills and animates a colosseum screen: the title-bar currencies, the current battle card, the
 * player's season summary and a paged ranking list with high, friend and global tabs.
 * ShowColosseumInfo resets the paging state, picks the Korean or global tab button set, starts the
 * slide tweens and then fills each section from the ColosseumManager, DBManager and
 * PlayerAssetManager singletons. Ranking rows are drawn from ColosseumManager.arRankList for the
 * high and global tabs, and from arFriendRankList for the friend tab. Server tabs change page
 * through a request; the request's receiver is registered before sending, and
 * OnRecv_SC_ColosseumChangeRankPage deregisters it, copies the rows into arRankList and redraws.
 * The friend tab pages locally without any request.
 */
using UnityEngine;

/// <summary>
/// 랭킹 탭: eHigh는 상위 랭킹, eFriend는 친구 랭킹(로컬), eGlobal은 글로벌 랭킹.
/// </summary>
public enum ePageTabType
{
    eHigh = 0,
    eFriend,
    eGlobal,
}

/// <summary>
/// 팀 편성 번호 (TeamFormationManager.GetFormation은 1~5).
/// </summary>
public enum eTeam
{
    Team1 = 1,
}

/// <summary>
/// SC_ColosseumInfo.reward_type: 1이면 시즌 보상 확인 가능.
/// </summary>
public enum eColosseumClearType
{
    eRewardPossible = 1,
}

/// <summary>
/// The component itself holds only the paging state and the cached tab backgrounds. Every redraw
/// reads all other values fresh from the manager singletons.
/// </summary>
public class GameListColosseumInfo : MonoBehaviour
{
    const int c_nMaxCountOnePage = 5;
    const int c_nMaxPage = 20;
    const int c_nExceptionShowRank = 100;
    const int c_nHighFontSize = 30;
    const int c_nNorFontSize = 24;

    public Transform ParentBattleInfo;
    public Transform ParentRanking;
    public Transform ParentKrBtnsRank;
    public Transform ParentGlobalBtnsRank;
    public Transform ParentSeasonInfo;
    public Transform ParentTitleBar;
    public GameObject SprChampionBG;
    public TweenAlphaGroup BtnPrevSeasonRewardTw;

    /// <summary>
    /// Zero-based page index. The page label shows CurPage + 1.
    /// </summary>
    int CurPage = 0;
    /// <summary>
    /// The selected tab, stored as an ePageTabType cast to int. SetRankBtn, GetTotalRankCount and
    /// UpdateRankPage branch on it.
    /// </summary>
    int TabPage = 0;
    /// <summary>
    /// Entry count for the high and global tabs. It is seeded from ColosseumManager.MaxList and
    /// overwritten by each rank-page response.
    /// </summary>
    int CurMaxList = 0;
    /// <summary>
    /// The Background objects act as "selected" highlights. They are cached from whichever button
    /// set ShowColosseumInfo activates.
    /// </summary>
    GameObject BtnHighRankBackground;
    GameObject BtnFriendRankBackground;
    GameObject BtnGlobalRankBackground;

    public void Show()
    {
        ParentTitleBar.gameObject.SetActive(true);
        // Play(true) followed by Reset() restarts the tween from its first frame, so the bar
        // slides in again on every Show.
        ParentTitleBar.GetComponent<TweenPosition>().Play(true);
        ParentTitleBar.GetComponent<TweenPosition>().Reset();
        // Hidden here and shown again only by SetChampionBG, once the GroupFlag slide tween
        // finishes.
        SprChampionBG.gameObject.SetActive(false);

        SetTitleBarInfo();
    }
    void SetTitleBarInfo()
    {
        Transform trBp = ParentTitleBar.Find("BP");
        UILabel LabelBpValue = trBp.Find("Label").GetComponent<UILabel>();
        // Spirit is shown next to "/MaxSpirit" in a second label. Cash and GP get thousands
        // separators; Spirit does not.
        LabelBpValue.text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit.ToString();
        UILabel LabelBpMaxValue = trBp.Find("LabelTotal").GetComponent<UILabel>();
        LabelBpMaxValue.text = "/" + SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit;

        Transform trCry = ParentTitleBar.Find("CRY");
        UILabel LabelCryValue = trCry.Find("Label").GetComponent<UILabel>();
        LabelCryValue.text = UIUtil.ConvertToNumStrWithComma(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Cash);

        Transform trGp = ParentTitleBar.Find("GP");
        UILabel LabelGpValue = trGp.Find("Label").GetComponent<UILabel>();
        LabelGpValue.text = UIUtil.ConvertToNumStrWithComma(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.GP);
    }

    public void ShowColosseumInfo()
    {
        // The entry default is the Global tab on the global server and the High tab otherwise. The
        // list is drawn from whatever arRankList already holds; no request is sent here.
        CurPage = 0;
        TabPage = Singleton<OptionManager>.Instance.IsGlobalServer ? (int)ePageTabType.eGlobal : (int)ePageTabType.eHigh;
        CurMaxList = Singleton<ColosseumManager>.Instance.MaxList;
        
        if (Singleton<OptionManager>.Instance.IsGlobalServer)
        {
            ParentGlobalBtnsRank.gameObject.SetActive(true);
            ParentKrBtnsRank.gameObject.SetActive(false);
            // These lookups must run before SetRankingInfo, because SetRankBtn toggles the cached
            // objects.
            BtnHighRankBackground = ParentGlobalBtnsRank.Find("BtnHighRank").Find("Background").gameObject;
            BtnFriendRankBackground = ParentGlobalBtnsRank.Find("BtnFriendRank").Find("Background").gameObject;
            BtnGlobalRankBackground = ParentGlobalBtnsRank.Find("BtnGlobalRank").Find("Background").gameObject;
        }
        else
        {
            ParentGlobalBtnsRank.gameObject.SetActive(false);
            ParentKrBtnsRank.gameObject.SetActive(true);
            BtnHighRankBackground = ParentKrBtnsRank.Find("BtnHighRank").Find("Background").gameObject;
            BtnFriendRankBackground = ParentKrBtnsRank.Find("BtnFriendRank").Find("Background").gameObject;
            // Left null on purpose. SetRankBtn null-checks this field, because the Korean button
            // set has no global tab.
            BtnGlobalRankBackground = null;
        }

        ParentBattleInfo.gameObject.SetActive(true);
        ParentRanking.gameObject.SetActive(true);
        ParentSeasonInfo.gameObject.SetActive(true);

        // The tweens are restarted before the data is filled in, so the panels slide in while
        // their labels are being set.
        SetShowSlideAnim();
        SetBattleInfo();
        SetRankingInfo();
        SetSeasonInfo();
        SetTitleBarInfo();

        // Cleared every time this screen opens.
        Singleton<MatchManager>.Instance.m_PlayStartChapterId = 0;
    }

    public void UnShow()
    {
        // Only the three content panels are hidden. The title bar and the cached backgrounds are
        // left as they are.
        CurPage = 0;
        TabPage = (int)ePageTabType.eHigh;

        ParentBattleInfo.gameObject.SetActive(false);
        ParentRanking.gameObject.SetActive(false);
        ParentSeasonInfo.gameObject.SetActive(false);
    }

    void SetShowSlideAnim()
    {
        // Only direct children with a TweenPosition are animated. Children without one are
        // skipped.
        for (int i = 0; i < ParentBattleInfo.childCount; ++i)
        {
            Transform Child = ParentBattleInfo.GetChild(i);

            if (Child == null)
            {
                continue;
            }

            TweenPosition tw = Child.GetComponent<TweenPosition>();

            if (tw == null)
            {
                continue;
            }

            tw.Play(true);
            tw.Reset();

            if (Child.name == "GroupFlag")
            {
                // Chains the champion background onto the end of the flag slide, so it fades in
                // only after the flag has arrived.
                tw.onFinished = SetChampionBG;
            }            
        }

        ParentRanking.GetComponent<TweenPosition>().Play(true);
        ParentRanking.GetComponent<TweenPosition>().Reset();

        ParentSeasonInfo.GetComponent<TweenPosition>().Play(true);
        ParentSeasonInfo.GetComponent<TweenPosition>().Reset();
    }

    void SetBattleInfo()
    {
        Transform trGroupFlag = ParentBattleInfo.Find("GroupFlag");
        // Hides the flag groups named after eCOLOSSEUM values 0 and 1. Only the group named after
        // the current ChampType is then shown.
        for (int i = 0; i < 2; ++i)
        {
            trGroupFlag.Find(((eCOLOSSEUM)i).ToString()).gameObject.SetActive(false);
        }
        Transform trGroupType = trGroupFlag.Find(Singleton<ColosseumManager>.Instance.ChampType.ToString()); 
        trGroupType.gameObject.SetActive(true);

        Match GameMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.Match);
        // CurMatch supplies the round number and the BP cost in both branches.
        CMatch CurMatch = GameMatch as CMatch;

        if (Singleton<ColosseumManager>.Instance.ChampType == eCOLOSSEUM.CHAMPION)
        {
            // In champion mode, the displayed team value and ace come from ChampMatch instead. Its
            // capacity is computed with every player forced to ChampMatchLv.
            RMatch ChampMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.ChampMatch) as RMatch;

            UILabel LabelRound = trGroupFlag.Find("LabelRound").GetComponent<UILabel>();
            LabelRound.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_order_game"), CurMatch.match_number);

            UILabel LabelTeamValue = trGroupFlag.Find("LabelTeamValue").GetComponent<UILabel>();
            int nVal = GetCMatchTeamCapacity(ChampMatch, Singleton<ColosseumManager>.Instance.ChampMatchLv);
            LabelTeamValue.text = nVal.ToString();

            Character AceCharInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(ChampMatch.match_player_ace);
            UISprite SprEnemyThumb = trGroupFlag.Find("SprEnemy").GetComponent<UISprite>();
            Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprEnemyThumb, AceCharInfo, true);
        }
        else if (Singleton<ColosseumManager>.Instance.ChampType == eCOLOSSEUM.NORMAL)
        {
            UILabel LabelRound = trGroupFlag.Find("LabelRound").GetComponent<UILabel>();
            LabelRound.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_order_game"), CurMatch.match_number);

            UILabel LabelTeamValue = trGroupFlag.Find("LabelTeamValue").GetComponent<UILabel>();
            // In normal mode, no level override is passed, so each player's own level from the
            // match row is used.
            int nVal = GetCMatchTeamCapacity(CurMatch);
            LabelTeamValue.text = nVal.ToString();

            Character AceCharInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(CurMatch.match_player_ace);
            UISprite SprEnemyThumb = trGroupFlag.Find("SprEnemy").GetComponent<UISprite>();
            Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprEnemyThumb, AceCharInfo, true);
        }

        Transform trGroupBtn = ParentBattleInfo.Find("GroupBtn");

        UILabel BpValue = trGroupBtn.Find("BtnBattleStart").Find("LabelBP").GetComponent<UILabel>();
        BpValue.text = CurMatch.match_req_bp.ToString();

        // The season is finished when the current match number equals MaxCMatchCount. In that
        // case, GroupEnd replaces the flag and decoration groups.
        bool bEnd = IsEnd(CurMatch.match_number);
        ParentBattleInfo.Find("GroupEnd").gameObject.SetActive(bEnd);
        ParentBattleInfo.Find("GroupDeco").gameObject.SetActive(!bEnd);
        ParentBattleInfo.Find("GroupFlag").gameObject.SetActive(!bEnd);

        // The button panel's alpha and collider are reset first. Without this, a refresh after a
        // reset would keep the dimmed, unclickable state from an earlier end.
        trGroupBtn.GetComponent<UIPanel>().alpha = 1.0f;
        trGroupBtn.Find("BtnBattleStart").GetComponent<BoxCollider>().enabled = true;

        if ( bEnd )
        {
            // When ended, the start button is dimmed to 0.6 alpha and its collider is disabled, so
            // it cannot be tapped.
            trGroupBtn.GetComponent<UIPanel>().alpha = 0.6f;
            trGroupBtn.Find("BtnBattleStart").GetComponent<BoxCollider>().enabled = false;
            ParentBattleInfo.Find("GroupEnd").GetComponent<TweenAlpha>().Play(true);
            ParentBattleInfo.Find("GroupEnd").GetComponent<TweenAlpha>().Reset();
        }
    }

    bool IsEnd(int MatchNumber)
    {
        // The comparison is exact. Only a match number equal to MaxCMatchCount counts as ended.
        return MatchNumber == SingletonBehaviour<DBManager>.Instance.MaxCMatchCount;
    }

    void SetRankingInfo()
    {
        // Highlights the current tab, then draws CurPage from the data already cached in
        // ColosseumManager.
        SetRankBtn(TabPage);
        UpdateRankPage(CurPage);
    }

    void SetSeasonInfo()
    {
        UILabel LabelSeasonValue = ParentSeasonInfo.Find("LabelSeason").GetComponent<UILabel>();
        LabelSeasonValue.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_season_number"), Singleton<ColosseumManager>.Instance.Season);

        UILabel LabelNameValue = ParentSeasonInfo.Find("LabelName").GetComponent<UILabel>();
        LabelNameValue.text = Util.GetStringTrimNull(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.NickName);

        UILabel LabelRankValue = ParentSeasonInfo.Find("LabelRank").GetComponent<UILabel>();
        UILabel LabelRankValue1 = ParentSeasonInfo.Find("LabelRank1").GetComponent<UILabel>();

        // IsRateHighRank chooses between two layouts. One is a single, larger rank label. The
        // other is a smaller rank label followed by a percentage label.
        bool bHighRank = Singleton<ColosseumManager>.Instance.IsRateHighRank(Singleton<ColosseumManager>.Instance.Rank);

        if (bHighRank)
        {
            // Scale 30 here and 24 below match the values of c_nHighFontSize and c_nNorFontSize.
            LabelRankValue.transform.localScale = new Vector3(30, 30, 1);
            LabelRankValue.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_ranking"), Singleton<ColosseumManager>.Instance.Rank);
            LabelRankValue1.gameObject.SetActive(false);
        }
        else
        {
            LabelRankValue.transform.localScale = new Vector3(24, 24, 1);
            LabelRankValue.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_ranking"), Singleton<ColosseumManager>.Instance.Rank);

            LabelRankValue1.gameObject.SetActive(true);
            // Worked example: Rank 151 and MaxList 1050 give (151-51)/(1050-50)*100 = 10.000,
            // which is shown as "(10.000%)" with three decimals.
            float fRate = ((float)(Singleton<ColosseumManager>.Instance.Rank - 50 - 1) / (float)(Singleton<ColosseumManager>.Instance.MaxList - 50)) * 100.0f;
            // Places LabelRank1 just after the rank text. The label's relative width times its
            // scale, plus its x position, gives the text's right edge. For example, a relative
            // width of 3 at scale 24 from x 10 puts it at x 82.
            float RelSizeX = LabelRankValue.relativeSize.x * LabelRankValue.transform.localScale.x + LabelRankValue.transform.localPosition.x;
            LabelRankValue1.transform.localPosition = new Vector3(RelSizeX, LabelRankValue.transform.localPosition.y, LabelRankValue.transform.localPosition.z);
            LabelRankValue1.text = string.Format("({0:0.000}%)", fRate);
        }

        UILabel LabelBattleValue;
        UILabel LabelBestValue;
        UILabel LabelScoreValue;

        Match GameMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.Match);
        CMatch CurMatch = GameMatch as CMatch;
        // PlayerPrefs.GetInt returns 0 when the key is absent. That case falls back to Team1, so
        // GetFormation gets a non-zero index.
        int nTeamIdx = PlayerPrefs.GetInt("PlayTeamIdx");
        if (nTeamIdx == 0)
        {
            nTeamIdx = (int)eTeam.Team1;
        }
        TeamFormation CurFormation = Singleton<TeamFormationManager>.Instance.GetFormation(nTeamIdx);
        UISprite SprEnemyThumb = ParentSeasonInfo.Find("SprCard").GetComponent<UISprite>();
        // The card shows the ace of the player's own selected formation, not an opponent.
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprEnemyThumb, CurFormation.Ace.CharInfo, true);

        Transform trGroupBattle = ParentSeasonInfo.Find("GroupBattle");
        LabelBattleValue = trGroupBattle.Find("LabelCountValue").GetComponent<UILabel>();
        // Battles played is match_number minus one, floored at 0. For example, match_number 1
        // shows 0 and match_number 8 shows 7.
        LabelBattleValue.text = Mathf.Max(0, CurMatch.match_number - 1).ToString();
        LabelBestValue = trGroupBattle.Find("LabelBestValue").GetComponent<UILabel>();
        LabelBestValue.text = Mathf.Max(0, Singleton<ColosseumManager>.Instance.HighMatch).ToString();

        Transform trGroupScore = ParentSeasonInfo.Find("GroupScore");
        LabelScoreValue = trGroupScore.Find("LabelScoreValue").GetComponent<UILabel>();
        LabelScoreValue.text = Mathf.Max(0, Singleton<ColosseumManager>.Instance.Score).ToString();
        // LabelBestValue is reused for the score group's best label after filling the battle
        // group's one.
        LabelBestValue = trGroupScore.Find("LabelBestValue").GetComponent<UILabel>();
        LabelBestValue.text = Mathf.Max(0, Singleton<ColosseumManager>.Instance.HighScore).ToString();

        SetRewardStateType();
        SetRemainDate();
    }

    void SetRewardStateType()
    {
        // RewardType 1 restarts the reward button's alpha tween. Any other value stops the tween
        // and leaves the button fixed at half alpha.
        if (Singleton<ColosseumManager>.Instance.RewardType == (int)eColosseumClearType.eRewardPossible)
        {
            BtnPrevSeasonRewardTw.Play(true);
            BtnPrevSeasonRewardTw.Reset();
        }
        else
        {
            BtnPrevSeasonRewardTw.enabled = false;
            BtnPrevSeasonRewardTw.alpha = 0.5f;
        }
    }

    void SetRemainDate()
    {
        // Worked example: 1440 minutes left of 10080 gives 0.1428…, so the slider fills to about
        // 0.857 as the season runs down.
        float fRate = (float)Singleton<ColosseumManager>.Instance.RemainMinutes / (float)Singleton<ColosseumManager>.Instance.TotalRemainMinutes;

        Transform trRemainTime = ParentSeasonInfo.Find("SliderTime");
        UISlider SliderTime = trRemainTime.GetComponent<UISlider>();
        SliderTime.sliderValue = 1.0f - fRate;

        UILabel LabelRemainTime = trRemainTime.Find("LabelTime").GetComponent<UILabel>();
        // The label text is built by UIUtil from the remaining minutes and the given text key.
        LabelRemainTime.text = UIUtil.ConvertToRemainTime("ui_arena_season_end_time", Singleton<ColosseumManager>.Instance.RemainMinutes);
    }

    void SetRankBtn(int nTabPage)
    {
        // Exactly one background is active for a known tab value. Any other value leaves all
        // backgrounds untouched.
        if (nTabPage == (int)ePageTabType.eHigh)
        {
            BtnHighRankBackground.SetActive(true);
            BtnFriendRankBackground.SetActive(false);
            if (BtnGlobalRankBackground != null)
            {
                BtnGlobalRankBackground.SetActive(false);
            }
        }
        else if (nTabPage == (int)ePageTabType.eFriend)
        {
            BtnHighRankBackground.SetActive(false);
            BtnFriendRankBackground.SetActive(true);
            if (BtnGlobalRankBackground != null)
            {
                BtnGlobalRankBackground.SetActive(false);
            }
        }
        else if (nTabPage == (int)ePageTabType.eGlobal)
        {
            BtnHighRankBackground.SetActive(false);
            BtnFriendRankBackground.SetActive(false);
            if (BtnGlobalRankBackground != null)
            {
                BtnGlobalRankBackground.SetActive(true);
            }
        }
    }

    /// <summary>
    /// index picks which "Rank{index}" child of the High group is shown. nRank is the number
    /// printed.
    /// </summary>
    void SetRankItem(Transform ParentRankItem, BasicColosseumRank ColoRank, int nRank, int index)
    {
        // Both layouts are hidden first, because the same row object is reused across pages and
        // tabs.
        ParentRankItem.Find("High").gameObject.SetActive(false);
        ParentRankItem.Find("Normal").gameObject.SetActive(false);

        bool bHighRank = Singleton<ColosseumManager>.Instance.IsHighRank(nRank);

        if (bHighRank)
        {
            Transform TrHigh = ParentRankItem.Find("High");
            TrHigh.gameObject.SetActive(true);
            // Every High child is hidden before one Rank{index} child is shown, so a style left
            // from an earlier draw does not linger.
            foreach ( Transform child in TrHigh)
            {
                child.gameObject.SetActive(false);
            }

            Transform TrRank = TrHigh.Find(string.Format("Rank{0}", index));
            TrRank.gameObject.SetActive(true);
            UILabel LabelRankValue = TrRank.Find("LabelRank").GetComponent<UILabel>();
            LabelRankValue.text = nRank.ToString();
        }
        else
        {
            Transform TrNormal = ParentRankItem.Find("Normal");
            TrNormal.gameObject.SetActive(true);
            UILabel LabelRankValue = TrNormal.Find("LabelRank").GetComponent<UILabel>();
            LabelRankValue.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_ranking"), nRank);
        }

        Character CharInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(ColoRank.card_id);
        UISprite SprCard = ParentRankItem.Find("SprCard").GetComponent<UISprite>();
        // When the card id has no Character, the sprite is not touched and keeps whatever
        // thumbnail the row showed before.
        if (CharInfo != null)
        {
            Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprCard, CharInfo, true);
        }

        UILabel LabelBattle = ParentRankItem.Find("LabelBattle").GetComponent<UILabel>();
        LabelBattle.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_ranking_game"), ColoRank.match);

        UISprite CountryIcon = ParentRankItem.Find("CountryIconParent").Find("CountryIcon").GetComponent<UISprite>();
        string sCountryCode = Util.GetStringTrimNull(ColoRank.country);
        // The flag appears only on the global server, and only when the trimmed country code is
        // non-empty.
        CountryIcon.gameObject.SetActive(Singleton<OptionManager>.Instance.IsGlobalServer && false == string.IsNullOrEmpty(sCountryCode));
        if (CountryIcon.gameObject.activeSelf)
        {
            CountryIcon.spriteName = Singleton<ResourceManager>.Instance.GetCountryIconSprName(sCountryCode);
            CountryIcon.MakePixelPerfect();
        }

        UILabel LabelName = ParentRankItem.Find("LabelName").GetComponent<UILabel>();
        LabelName.text = Util.GetStringTrimNull(ColoRank.strNickName);

        UILabel LabelPoint = ParentRankItem.Find("LabelPoint").GetComponent<UILabel>();
        LabelPoint.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_ranking_score"), ColoRank.score);
    }

    /// <summary>
    /// Draws the player's own row from local data (HighMatch, HighScore, own formation ace,
    /// NetworkManager.Country), not from a server rank entry.
    /// </summary>
    void SetRankItemMe(Transform ParentRankItem, int index, int Rank)
    {
        ParentRankItem.Find("High").gameObject.SetActive(false);
        ParentRankItem.Find("Normal").gameObject.SetActive(false);

        bool bHighRank = Singleton<ColosseumManager>.Instance.IsHighRank(Rank);

        if (bHighRank)
        {
            Transform TrHigh = ParentRankItem.Find("High");
            TrHigh.gameObject.SetActive(true);
            foreach (Transform child in TrHigh)
            {
                child.gameObject.SetActive(false);
            }

            // The High variant is chosen by rank, not by slot. For example, rank 1 shows Rank0 and
            // rank 3 shows Rank2.
            Transform TrRank = TrHigh.Find(string.Format("Rank{0}", Rank - 1));
            TrRank.gameObject.SetActive(true);
            UILabel LabelRankValue = TrRank.Find("LabelRank").GetComponent<UILabel>();
            LabelRankValue.text = Rank.ToString();
        }
        else
        {
            Transform TrNormal = ParentRankItem.Find("Normal");
            TrNormal.gameObject.SetActive(true);
            UILabel LabelRankValue = TrNormal.Find("LabelRank").GetComponent<UILabel>();
            LabelRankValue.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_ranking"), Rank);
        }

        Match GameMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.HighMatch);
        CMatch CurMatch = GameMatch as CMatch;
        int nTeamIdx = PlayerPrefs.GetInt("PlayTeamIdx");
        if (nTeamIdx == 0)
        {
            nTeamIdx = (int)eTeam.Team1;
        }
        TeamFormation CurFormation = Singleton<TeamFormationManager>.Instance.GetFormation(nTeamIdx);
        UISprite SprEnemyThumb = ParentRankItem.Find("SprCard").GetComponent<UISprite>();
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprEnemyThumb, CurFormation.Ace.CharInfo, true);

        UILabel LabelBattle = ParentRankItem.Find("LabelBattle").GetComponent<UILabel>();
        // The battle count is HighMatch floored at 0, matching the best-battle figure shown in the
        // season panel.
        LabelBattle.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_ranking_game"), Mathf.Max(0, Singleton<ColosseumManager>.Instance.HighMatch));

        UISprite CountryIcon = ParentRankItem.Find("CountryIconParent").Find("CountryIcon").GetComponent<UISprite>();
        // Unlike SetRankItem, the country code is used here without GetStringTrimNull.
        string sCountryCode = SingletonBehaviour<NetworkManager>.Instance.Country;
        CountryIcon.gameObject.SetActive(Singleton<OptionManager>.Instance.IsGlobalServer && false == string.IsNullOrEmpty(sCountryCode));
        if (CountryIcon.gameObject.activeSelf)
        {
            CountryIcon.spriteName = Singleton<ResourceManager>.Instance.GetCountryIconSprName(sCountryCode);
            CountryIcon.MakePixelPerfect();
        }

        UILabel LabelName = ParentRankItem.Find("LabelName").GetComponent<UILabel>();
        LabelName.text = Util.GetStringTrimNull(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.NickName);

        UILabel LabelPoint = ParentRankItem.Find("LabelPoint").GetComponent<UILabel>();
        LabelPoint.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_ranking_score"), Mathf.Max(0, Singleton<ColosseumManager>.Instance.HighScore));
    }

    int GetTotalRankCount()
    {
        int nTotalRankCount = 0;

        if (TabPage == (int)ePageTabType.eHigh || TabPage == (int)ePageTabType.eGlobal)
        {
            // Both server tabs count at most c_nExceptionShowRank (100) rows. For example, 1050
            // entries give 100 and 37 entries give 37.
            nTotalRankCount = Mathf.Min(CurMaxList, c_nExceptionShowRank);
        }
        else
        {
            // The friend tab uses FriendCount with the same cap of 100.
            nTotalRankCount = Mathf.Min(Singleton<ColosseumManager>.Instance.FriendCount, c_nExceptionShowRank);
        }

        return nTotalRankCount;
    }

    int GetTotalPage()
    {
        int TotalPage = 0;

        // The last page index is (count-1)/5 with integer division. For example, 100 rows give 19
        // (pages 0 to 19), 6 rows give 1, and 1 row gives 0. A count of 0 gives -1/5, which
        // truncates to 0.
        if (GetTotalRankCount() - 1 == 0)
        {
            TotalPage = 0;
        }
        else
        {
            TotalPage = Mathf.Max(0, (GetTotalRankCount() - 1) / c_nMaxCountOnePage);
        }
        

        return TotalPage;
    }

    void HighRankBtnClick()
    {            
        // Clicking the active tab does nothing, so no duplicate request is sent.
        if (TabPage == (int)ePageTabType.eHigh)
        {
            return;
        }

        CurPage = 0;
        TabPage = (int)ePageTabType.eHigh;

        // The receiver is registered before sending, so the response reaches
        // OnRecv_SC_ColosseumChangeRankPage. The list is redrawn only when that response arrives.
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_CHANGE_RANK_PAGE, this);
        CS_ColosseumChangeRankPage req = new CS_ColosseumChangeRankPage();
        req.page = (ushort)CurPage;
        // This tab requests type 1 on the global server and type 0 otherwise.
        req.type = (byte)(Singleton<OptionManager>.Instance.IsGlobalServer ? 1 : 0);
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req);

        // The highlight switches immediately, even though the rows switch only after the response.
        SetRankBtn(TabPage);
    }

    void FriendRankBtnClick()
    {
        if (TabPage == (int)ePageTabType.eFriend)
        {
            return;
        }

        CurPage = 0;
        TabPage = (int)ePageTabType.eFriend;        

        // Friend data is already held in ColosseumManager, so the page is redrawn at once without
        // a request.
        UpdateRankPage(CurPage);
        SetRankBtn(TabPage);
    }

    void GlobalRankBtnClick()
    {
        if (TabPage == (int)ePageTabType.eGlobal)
        {
            return;
        }

        CurPage = 0;
        TabPage = (int)ePageTabType.eGlobal;

        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_CHANGE_RANK_PAGE, this);
        CS_ColosseumChangeRankPage req = new CS_ColosseumChangeRankPage();
        req.page = (ushort)CurPage;
        // This tab always requests type 0, the ePageTabType.eHigh value.
        req.type = (byte)ePageTabType.eHigh;
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req);

        SetRankBtn(TabPage);
    }
    
    void LeftPageBtnClick()
    {
        CurPage--;
        // At page 0 the decrement is undone and nothing is sent or redrawn.
        if (CurPage < 0)
        {
            CurPage = 0;
            return;
        }

        if (TabPage == (int)ePageTabType.eHigh || TabPage == (int)ePageTabType.eGlobal)
        {
            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_CHANGE_RANK_PAGE, this);
            CS_ColosseumChangeRankPage req = new CS_ColosseumChangeRankPage();
            req.page = (ushort)CurPage;
            // Same type rule as the tab buttons: the High tab sends 1 on the global server and 0
            // otherwise, and the Global tab sends 0.
            req.type = (byte)((TabPage == (int)ePageTabType.eHigh) ? (Singleton<OptionManager>.Instance.IsGlobalServer ? 1 : 0) : 0);
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req);
        }
        else
        {
            UpdateRankPage(CurPage); 
        }
    }

    void RightPageBtnClick()
    {
        CurPage++;
        // Past the last page from GetTotalPage, CurPage is clamped back and the click is ignored.
        if (CurPage > GetTotalPage())
        {
            CurPage = GetTotalPage();
            return;
        }

        if (TabPage == (int)ePageTabType.eHigh || TabPage == (int)ePageTabType.eGlobal)
        {
            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_CHANGE_RANK_PAGE, this);
            CS_ColosseumChangeRankPage req = new CS_ColosseumChangeRankPage();
            req.page = (ushort)CurPage;
            req.type = (byte)((TabPage == (int)ePageTabType.eHigh) ? (Singleton<OptionManager>.Instance.IsGlobalServer ? 1 : 0) : 0);
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req);
        }
        else
        {
            UpdateRankPage(CurPage); 
        }
    }

    void UpdatePageLabel()
    {
        UILabel LabelCurPage = ParentRanking.Find("LabelPageCur").GetComponent<UILabel>();
        LabelCurPage.text = (CurPage + 1).ToString();

        // Same page count rule as GetTotalPage. For example, 100 rows make the label read 20.
        int TotalPage = 0;

        if (GetTotalRankCount() - 1 == 0)
        {
            TotalPage = 0;
        }
        else
        {
            TotalPage = Mathf.Max(0, (GetTotalRankCount() - 1) / c_nMaxCountOnePage);
        }

        UILabel LabelTotalPage = ParentRanking.Find("LabelPageTotal").GetComponent<UILabel>();
        LabelTotalPage.text = (TotalPage + 1).ToString();
    }

    void UpdateRankPage(int nPage)
    {
        if (TabPage == (int)ePageTabType.eHigh || TabPage == (int)ePageTabType.eGlobal)
        {
            // Both server tabs share one drawing routine. Only the friend tab has its own.
            UpdateHighRankPage(nPage);
        }
        else if (TabPage == (int)ePageTabType.eFriend)
        {
            UpdateFriendRankPage(nPage);
        }

        UpdatePageLabel();
    }

    void UpdateHighRankPage(int nPage)
    {
        bool bMeApply = false;
        // On the global server's High tab, the player's own row is never forced onto the last
        // page.
        bool bAceFontFix = (Singleton<OptionManager>.Instance.IsGlobalServer && (TabPage == (int)ePageTabType.eHigh));
        Transform trRankingItems = ParentRanking.Find("RankingItems");

        // Slot i reads arRankList[i] directly, so the list must hold at least as many entries as
        // there are Item children. The server response refills it with the current page.
        for (int i = 0; i < trRankingItems.childCount; ++i)
        {
            Transform trRankingItem = trRankingItems.Find(string.Format("Item{0}", i)).Find("ColosseumRankItem");
            trRankingItem.gameObject.SetActive(true);

            BasicColosseumRank ColoRank = Singleton<ColosseumManager>.Instance.arRankList[i];

            // On the last page, a player ranked above 100 has no entry in the list. Their own row
            // takes the first empty slot (sid 0), or the last slot (index 4) if none is empty.
            if (false == bAceFontFix && CurPage == GetTotalPage() && false == bMeApply && Singleton<ColosseumManager>.Instance.Rank > c_nExceptionShowRank)
            {
                if ( i == c_nMaxCountOnePage - 1 || ColoRank.sid == 0)
                {
                    SetRankItemMe(trRankingItem, i, Singleton<ColosseumManager>.Instance.Rank);
                    bMeApply = true;
                    continue;
                }
            }

            // Once the player's row is placed, every later slot on the page is hidden, as is any
            // slot whose entry has sid 0.
            if (bMeApply || ColoRank.sid == 0 )
            {
                trRankingItem.gameObject.SetActive(false);
            }
            else
            {
                // The player's own server entry uses the local-data row, drawn at the rank the
                // server reports.
                if (ColoRank.sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
                {
                    SetRankItemMe(trRankingItem, i, ColoRank.rank);
                }
                else
                {
                    SetRankItem(trRankingItem, ColoRank, ColoRank.rank, i);
                }
            }
        }
    }

    void UpdateFriendRankPage(int nPage)
    {
        bool bMeApply = false;
        Transform trRankingItems = ParentRanking.Find("RankingItems");
        // nCalPage is the list index of the page's first entry. nOffset counts the entries
        // consumed on this page.
        int nCalPage = nPage * c_nMaxCountOnePage;
        int nArraySize = Singleton<ColosseumManager>.Instance.arFriendRankList.Count;
        // GetMyFriendRank is treated as a zero-based position; it is shown as nRank + 1.
        int nRank = Singleton<ColosseumManager>.Instance.GetMyFriendRank();
        int nOffset = 0;


        // After page 0, the start moves back by one to make up for the slot the player's own row
        // took. For example, page 1 starts at index 4 instead of 5. This applies only when the
        // player's own entry lies at or after that earlier start, so it has not been skipped yet.
        if (nPage != 0 && nRank >= nCalPage - 1)
        {
            nCalPage = nCalPage - 1;
        }

        for (int i = 0; i < trRankingItems.childCount; ++i)
        {
            Transform trRankingItem = trRankingItems.Find(string.Format("Item{0}", i)).Find("ColosseumRankItem");
            trRankingItem.gameObject.SetActive(true);
            
            // On page 0, slot 0 is always the player's own row. Friend entries start in slot 1
            // from list index 0.
            if (nCalPage == 0 && i == 0 && !bMeApply)
            {
                SetRankItemMe(trRankingItem, i, nRank + 1);
                bMeApply = true;
            }
            else
            {
                BasicColosseumRank ColoRank;
                ColoRank = new BasicColosseumRank();

                // When the index runs past the list, a newly constructed entry is examined
                // instead. It is hidden when its sid is 0.
                if (nOffset + nCalPage < nArraySize)
                {
                    ColoRank = Singleton<ColosseumManager>.Instance.arFriendRankList[nOffset + nCalPage];
                }

                if (ColoRank.sid != 0)
                {
                    if (ColoRank.sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
                    {
                        // The player's own entry in the friend list is skipped. Decrementing i
                        // makes the loop fill the same slot again with the next entry.
                        i--;
                        nOffset++;
                    }
                    else
                    {
                        // The printed rank is the entry's list position plus one, and the same
                        // position selects the High style child. For example, list index 2 prints
                        // rank 3 and uses Rank2.
                        SetRankItem(trRankingItem, ColoRank, nOffset + nCalPage + 1, nOffset + nCalPage);
                        nOffset++;   
                    }
                }
                else
                {
                    trRankingItem.gameObject.SetActive(false);
                }
            }
        }
    }

    void PrevSeasonRewardBtnClick()
    {
        // The request carries no fields. The reward outcome arrives in OnRecv_SC_ColosseumReward.
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_REWARD, this);
        CS_ColosseumReward msg = new CS_ColosseumReward();
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
    }

    void OnRecv_SC_ColosseumReward(SC_ColosseumReward msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_REWARD, this);

        // RewardType is stored before any early return. The button state itself is refreshed only
        // on the success path below.
        Singleton<ColosseumManager>.Instance.RewardType = msg.reward_type;

        // Type 0 with value 0 shows the failure notice. Type -1 shows the standby notice. Notices
        // open only while MenuMain.instance exists.
        if (msg.type == 0 && msg.value == 0)
        {
            if (MenuMain.instance != null)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, string.Empty, "ui_arena_reward_fail");
            }
            return;
        }

        // 보상 없음
        if (msg.type == -1)
        {
            if (MenuMain.instance != null)
            {                
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, string.Empty, "ui_arena_reward_standby");
            }
            return;
        }

        // Server reward types are one-based. For example, type 1 maps to eMissionRewardType value
        // 0 and type 3 to value 2.
        eMissionRewardType eType = (eMissionRewardType)(msg.type - 1);

        if (MenuMain.instance != null)
        {
            MsgBoxManager.Instance.MsgBoxReward.OpenMissionReward(eType, msg.value);
        }
        SetRewardStateType();
    }

    void ResetBtnClick()
    {
        if (MenuMain.instance != null)
        {
            // The prompt text differs by whether a free reset remains. Either confirmation goes to
            // OkColosseumInfoReset.
            if (Singleton<ColosseumManager>.Instance.FreeReset > 0)
            {
                MsgBoxManager.Instance.MsgBoxYN.Open(OkColosseumInfoReset, string.Empty, "ui_arena_reset_popup_free");
            }
            else
            {
                MsgBoxManager.Instance.MsgBoxYN.Open(OkColosseumInfoReset, string.Empty, "ui_arena_reset_popup_pay");
            }            
        }
    }

    void OkColosseumInfoReset()
    {
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_RESET, this);
        CS_ColosseumReset msg = new CS_ColosseumReset();
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
    }

    int GetCMatchTeamCapacity(Match MatchData, int nLevel = 0)
    {
        // The 13 player slots (four f, four m, four d and one g) are padded with three zeros to 16
        // entries. Zero ids are skipped in the loop below.
        int[] arCharSeri = new int[16] { MatchData.match_player_f1, MatchData.match_player_f2, MatchData.match_player_f3, MatchData.match_player_f4,
                                        MatchData.match_player_m1, MatchData.match_player_m2, MatchData.match_player_m3, MatchData.match_player_m4,
                                        MatchData.match_player_d1, MatchData.match_player_d2, MatchData.match_player_d3, MatchData.match_player_d4,
                                        MatchData.match_player_g,0,0,0 };

        int[] arCharLevel = new int[16] { MatchData.match_player_f1_lv, MatchData.match_player_f2_lv, MatchData.match_player_f3_lv, MatchData.match_player_f4_lv,
                                        MatchData.match_player_m1_lv, MatchData.match_player_m2_lv, MatchData.match_player_m3_lv, MatchData.match_player_m4_lv,
                                        MatchData.match_player_d1_lv, MatchData.match_player_d2_lv, MatchData.match_player_d3_lv, MatchData.match_player_d4_lv,
                                        MatchData.match_player_g_lv,0,0,0  };

        // One InvenCard is refilled for each player, and the capacities are summed through
        // UIUtil.GetCardCapacity.
        InvenCard Card = new InvenCard();
        int nTotalCap = 0;

        for (int i = 0; i < arCharSeri.Length; ++i)
        {
            if (arCharSeri[i] == 0)
            {
                continue;
            }

            // nLevel 0 means each player's own level from the match row is used. Any other value
            // replaces every player's level, as in champion mode.
            if (0 == nLevel)
            {
                Card.SetData(arCharSeri[i], (ushort)arCharLevel[i]);
            }
            else
            {
                Card.SetData(arCharSeri[i], (ushort)nLevel);
            }
          
            nTotalCap += UIUtil.GetCardCapacity(Card);
        }

        Card = null;

        return nTotalCap;
    }

    void OnRecv_SC_ColosseumChangeRankPage(SC_ColosseumChangeRankPage msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_CHANGE_RANK_PAGE, this);

        // Rows are overwritten in place field by field, and the country and nickname arrays are
        // copied into the existing buffers. arRankList must therefore already hold at least
        // msg.Rank.Length entries.
        for (int i = 0; i < msg.Rank.Length; ++i)
        {
            Singleton<ColosseumManager>.Instance.arRankList[i].card_id = msg.Rank[i].card_id;
            Singleton<ColosseumManager>.Instance.arRankList[i].match = msg.Rank[i].match;
            Singleton<ColosseumManager>.Instance.arRankList[i].rank = msg.Rank[i].rank;
            Singleton<ColosseumManager>.Instance.arRankList[i].score = msg.Rank[i].score;
            Singleton<ColosseumManager>.Instance.arRankList[i].sid = msg.Rank[i].sid;
            CNetConverter.ArrayMemCopy(msg.Rank[i].country, Singleton<ColosseumManager>.Instance.arRankList[i].country);
            CNetConverter.ArrayMemCopy(msg.Rank[i].strNickName, Singleton<ColosseumManager>.Instance.arRankList[i].strNickName);
        }

        // The manager's MaxList changes only for a type-0 response. CurMaxList always follows the
        // response, so the page count matches the rows just received.
        if (msg.type == 0)
        {
            Singleton<ColosseumManager>.Instance.MaxList = msg.max_list;
        }
        
        CurMaxList = msg.max_list;
        // The page is taken from the response, not from the value the button set before sending.
        CurPage = msg.page;
        UpdateRankPage(CurPage);
    }

    void OnRecv_SC_ColosseumReset(SC_ColosseumReset msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_RESET, this);

        // Result 0 opens the success notice, with RefreshInfo as its callback. Result 1 opens the
        // failure notice.
        if (MenuMain.instance != null && msg.result == 0)
        {            
            MsgBoxManager.Instance.MsgBoxNotice.Open(RefreshInfo, string.Empty, "ui_arena_reset_complete");
        }
        else if (MenuMain.instance != null && msg.result == 1)
        {            
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, string.Empty, "ui_arena_reset_fail");
        }

        // The whole screen is rebuilt whatever the result, restarting the slide tweens and
        // resetting the tab and page.
        ShowColosseumInfo();
    }

    /// <summary>
    /// Redraws all sections without restarting the slide tweens or changing the tab, page or cached
    /// buttons.
    /// </summary>
    void RefreshInfo()
    {
        SetBattleInfo();
        SetRankingInfo();
        SetSeasonInfo();
        SetTitleBarInfo();
    }

    /// <summary>
    /// Runs as the GroupFlag tween's onFinished callback. The background fades in only in champion
    /// mode.
    /// </summary>
    void SetChampionBG(UITweener tween)
    {
        if (Singleton<ColosseumManager>.Instance.ChampType == eCOLOSSEUM.CHAMPION)
        {
            SprChampionBG.gameObject.SetActive(true);
            TweenAlpha tw = SprChampionBG.GetComponent<TweenAlpha>();
            tw.Play(true);
            tw.Reset();
        }
        else
        {
            SprChampionBG.gameObject.SetActive(false);
        }
    }

    void RestoreLPBtnClick()
    {
        // Opens the shop purchase box for the BP category.
        MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.BP);
    }
}
