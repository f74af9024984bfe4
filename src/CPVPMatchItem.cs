/*
 * Fills one match box of the PVP league bracket from a pair of slots. SetPVPMatchItem compares the
 * round size nMatchItemStep with the league's NowStage. Rounds not yet reached show the "Disable"
 * child with the round's name, and all others show "Enable" with both players' names, thumbnails
 * and country icons. Once the round is over, the winner gets the win mark and the loser is dimmed
 * and marked dead, using the same winner rule as CPVPLine: the smaller final_league wins, but the
 * local player's side always wins. A frame highlights matches the player is in.
 */
using UnityEngine;

public class CPVPMatchItem : MonoBehaviour{
    private Transform m_transform;
    private GalaxySlot m_LeftSlotInfo;
    private GalaxySlot m_RightSlotInfo;
    public int nMatchItemStep = 16;
    
    void Awake()
    {
        m_transform = transform;
    }

    public void SetPVPMatchItem(GalaxySlot LeftSlotInfo, GalaxySlot RightSlotInfo)
    {
        m_LeftSlotInfo = LeftSlotInfo;
        m_RightSlotInfo = RightSlotInfo;
        
        // Example with NowStage 8: step 16 is enabled and finished, step 8 is enabled but still
        // open, and step 4 is disabled.
        bool bEnable = IsEnable();
        m_transform.Find("Enable").gameObject.SetActive(bEnable);
        m_transform.Find("Disable").gameObject.SetActive(!bEnable);
        if (bEnable)
        {
            SetEnableInfo();
        }
        else
        {
            SetDisable();            
        }
    }

    private bool IsEnable()
    {
        return (nMatchItemStep >= Singleton<PVPLeagueManager>.Instance.NowStage);
    }
    private bool IsPrevLeague()
    {
        return (nMatchItemStep > Singleton<PVPLeagueManager>.Instance.NowStage);
    }
    private bool IsInUser()
    {
        if (m_LeftSlotInfo.sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle
            || m_RightSlotInfo.sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
        {
            return true;
        }
        return false;
    }

    private void SetEnableInfo()
    {
        Transform tfEnable = m_transform.Find("Enable");
        Transform tfLeftInfo = tfEnable.Find("LeftInfo");
        Transform tfRightInfo = tfEnable.Find("RightInfo");
        bool bPrevLeague = IsPrevLeague();

        bool LeftWin = m_LeftSlotInfo.final_league < m_RightSlotInfo.final_league;
        //승리자 처리
        SetWinResultUser(ref LeftWin, m_LeftSlotInfo, m_RightSlotInfo);
        SetEnableChild(tfLeftInfo, m_LeftSlotInfo, bPrevLeague, LeftWin);
        // The right side gets the negated flag, so exactly one side is marked as the winner.
        SetEnableChild(tfRightInfo, m_RightSlotInfo, bPrevLeague, !LeftWin);

        UISprite SprUserFrame = tfEnable.Find("SprUserFrame").GetComponent<UISprite>();
        SprUserFrame.gameObject.SetActive(IsInUser());
    }

    /// <summary>
    /// Same rule as CPVPLine: the right-side check runs last, so it takes precedence.
    /// </summary>
    private void SetWinResultUser(ref bool bLeftWin, GalaxySlot LeftGalaxySlotInfo, GalaxySlot RightGalaxySlotInfo)
    {
        if (LeftGalaxySlotInfo.sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
        {
            bLeftWin = true;
        }
        if (RightGalaxySlotInfo.sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
        {
            bLeftWin = false;
        }
    }

    private void SetDisable()
    {
        Transform tfDisable = m_transform.Find("Disable");
        UILabel lbStep = tfDisable.Find("Label").GetComponent<UILabel>();
        // The generic round text is formatted with the round size, such as 8; sizes 4 and 2 then
        // replace it with their own texts.
        lbStep.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_result_quarterfinal"), nMatchItemStep);
        if (nMatchItemStep == 4)
        {
            lbStep.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_result_semifinal");
        }
        else if (nMatchItemStep == 2)
        {
            lbStep.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_result_final");
        }
    }
    
    private void SetEnableChild(Transform Parent, GalaxySlot GalaxySlotInfo, bool bPrevLeague, bool bWin)
    {
        UILabel LabelName = Parent.Find("LabelName").GetComponent<UILabel>();
        LabelName.text = Util.GetStringTrimNull(GalaxySlotInfo.nickname);
        // Alphas and marks are reset here so that a dim or mark from an earlier call on the same
        // object does not remain.
        LabelName.alpha = 1f;

        UISprite ColSprite = Parent.Find("SprThumb").GetComponent<UISprite>();
        ColSprite.alpha = 1f;

        Character data = SingletonBehaviour<DBManager>.Instance.GetCharacter(GalaxySlotInfo.card_id);
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(ColSprite, data, true);
        
        UISprite SprWin = Parent.Find("SprWin").GetComponent<UISprite>();
        SprWin.alpha = 1f;
        SprWin.gameObject.SetActive(false);
        UISprite SprDie = Parent.Find("SprDie").GetComponent<UISprite>();
        SprDie.gameObject.SetActive(false);
        // For a round that is still open, both marks stay hidden and nothing is dimmed.
        if (bPrevLeague)
        {
            //이전 리그였으면 승패 표기를 해준다
            SprWin.gameObject.SetActive(bWin);
            SprDie.gameObject.SetActive(!bWin);
            if (!bWin)
            {
                // SprWin is already inactive for the loser, so only the name and thumbnail visibly
                // fade to 0.6.
                LabelName.alpha = 0.6f;
                ColSprite.alpha = 0.6f;
                SprWin.alpha = 0.6f;
                SprDie.gameObject.SetActive(true);
            }
        }

        UISprite m_countryIconSpr = Parent.Find("CountryIconParent").Find("CountryIcon").GetComponent<UISprite>();
        string strCountryCode = Util.GetStringTrimNull(GalaxySlotInfo.country);
        // The flag appears only on the global server, only for a non-empty country code, and not
        // on a side showing the win mark, so the winner of a finished round never shows a flag.
        m_countryIconSpr.gameObject.SetActive(Singleton<OptionManager>.Instance.IsGlobalServer && !SprWin.gameObject.activeSelf && !string.IsNullOrEmpty(strCountryCode));
        if (m_countryIconSpr.gameObject.activeSelf)
        {
            m_countryIconSpr.spriteName = Singleton<ResourceManager>.Instance.GetCountryIconSprName(strCountryCode);
            m_countryIconSpr.MakePixelPerfect();
        }
    }
}
