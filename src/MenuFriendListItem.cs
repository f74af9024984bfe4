/*
 * Fills one list row, either a player entry or a transfer-market slot, from a FriendInfo, a
 * BasicProfileAccount or a bare InvenCard, and turns the row's button callbacks into network
 * requests or popups. Each init path sets its own header data, then passes the card to SetCard.
 * SetCard fills the card widgets, restarts the ace-effect label tween and, for managers in the
 * transfer market, restyles the card through SetManagerInfo. The extra info area is chosen by
 * activating the child whose name matches the current friend-list state or slot state.
 * OnPingPonged alternates the ace label between skill name and description, steered by
 * m_PingPongFlag, which SetCard resets.
 */
using System;
using UnityEngine;

public class MenuFriendListItem : MonoBehaviour
{
    /// <summary>
    /// Set by init and cleared to null by InitTransferUserProfile; FriendClick opens the card popup
    /// instead of requesting a profile when it is null.
    /// </summary>
    public FriendInfo FriendInfo { get; private set; }
    public InvenCard  CardInfo   { get; private set; }
    /// <summary>
    /// Set only by InitTransferMarketSlot and sent as the slot index by OnConfirmBuy.
    /// </summary>
    public int        Index      { get; private set; }

    public GameObject m_PlayerInfoObj;
    public GameObject m_CardInfoObj;

    public UISprite   m_CountryIcon;
    public UILabel    m_RankLabel;
    public UILabel    m_PlayerNameLabel;
    public UISprite   m_ElementIcon;
    public UISprite   m_Frame;
    public UISprite   m_LvTitleSpr;
    public UILabel    m_CurLvLabel;
    public GameObject m_RarityStarObj;
    public UILabel    m_CardNameLabel;
    public UILabel    m_AceEffNameLabel;
    public UILabel    m_AceEffDescLabel;
    public UILabel    m_PowLabel;
    public UILabel    m_TecLabel;
    public UILabel    m_PhyLabel;
    public UILabel    m_SpdLabel;
    public UILabel    m_IsFriendLabel;
    public UILabel    m_BuyCostLabel;
    public UILabel    m_OpenCostLabel;
    public UIButton   m_OpenSlotBtn;
    public UITexture  m_CardImgTexture;
    public UISprite   m_SprCardBg;

    public GameObject m_AdditionalInfoObj;
    public UILabel    m_LastPlayTimeLabel;

    public bool ShowProfile = false;

    /// <summary>
    /// The name and description styles are applied in turn by OnPingPonged, so each label phase
    /// gets its own color and scale.
    /// </summary>
    private static Color AceSkNameColor = new Color(254f / 255f, 67f / 255f, 24f / 255f);
    private static Color AceSkDescColor = new Color(254f / 255f, 249f / 255f, 166f / 255f);
    private static Vector3 AceSkNameScale = new Vector3(18, 18);
    private static Vector3 AceSkDescScale = new Vector3(16, 16);

    /// <summary>
    /// False means the next ping-pong callback switches the label to the description; true means it
    /// switches back to the name.
    /// </summary>
    private bool    m_PingPongFlag;
    private string  m_AceEffName;
    private string  m_AceEffDesc;

    /// <summary>
    /// Static, so every row shares one value. It is computed once from the first row's grid, and 0
    /// means it has not been computed yet.
    /// </summary>
    private static float m_WidthPerStar = 0;

    /**
     * フレンド初期化
     */
    public void init(FriendInfo friend)
    {
        // A null friend leaves the row and FriendInfo exactly as they were.
        if (friend == null)
            return;

        FriendInfo = friend;

        // The flag is shown only on the global server and only when a country code is present.
        m_CountryIcon.gameObject.SetActive(Singleton<OptionManager>.Instance.IsGlobalServer && !string.IsNullOrEmpty(friend.Country));
        if (m_CountryIcon.gameObject.activeSelf)
        {
            m_CountryIcon.spriteName = Singleton<ResourceManager>.Instance.GetCountryIconSprName(friend.Country);
            m_CountryIcon.MakePixelPerfect();
        }

        m_RankLabel.text = friend.Lv.ToString();
        m_PlayerNameLabel.text = friend.NickName;

        SetCard(friend.CardInfo);

        // Activates the child of m_AdditionalInfoObj whose name equals the current panel state, so
        // child names must match the enum names. The returned child is used below.
        var activeObj = UIUtil.ActivateChildWithName(m_AdditionalInfoObj.transform, MenuMain.instance.FriendListPanel.CurState.ToString());
        switch (MenuMain.instance.FriendListPanel.CurState)
        {
            case FriendListPanel.FriendListState.SELECTION:
                activeObj.GetComponentInChildren<PartnerInfoBehaviour>().SetInfo(friend.State == FriendInfo.FriendState.ALREADY_FRIEND);
                break;

            case FriendListPanel.FriendListState.MANAGEMENT:
                UIUtil.ActivateChildWithName(activeObj, friend.State.ToString());
                if (friend.State == FriendInfo.FriendState.ALREADY_FRIEND)
                {
                    // Minutes above 59 roll into hours and days, and only the largest nonzero unit
                    // is shown. For example, 1500 minutes gives Days 1 and shows the day text with
                    // 1, 90 minutes shows 1 hour, and 45 shows 45 minutes.
                    TimeSpan time = new TimeSpan(0, friend.LastPlayTimeMin, 0);
                    string text = string.Empty;
                    if (time.Days > 0)
                    {
                        text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_time_day"), time.Days);
                    }
                    else if (time.Hours > 0)
                    {
                        text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_time_hour"), time.Hours);
                    }
                    else
                    {
                        // A negative LastPlayTimeMin leaves Days and Hours at 0 or below, so it
                        // lands here and Max shows 0 minutes.
                        text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_time_min"), Mathf.Max(time.Minutes, 0));
                    }
                    m_LastPlayTimeLabel.text = text;
                }
                break;
        }

        // While TutorialManager.CreateInstance is true, the row's long-press handler is switched
        // off.
        if (TutorialManager.CreateInstance && GetComponent<UIButtonMessageForLongPress>() != null)
        {
            GetComponent<UIButtonMessageForLongPress>().enabled = false;
        }
    }

    /**
     * 探索トランスファー
     */
    public void InitTransferMarketSlot(int idx, eTransferMarketSlotState state, InvenCard card = null, int cost = 0, bool isEnableOpenSlotBtn = false)
    {
        // Transfer slots have no player header.
        m_PlayerInfoObj.SetActive(false);

        Index = idx;

        // A null card shows the empty frame. Passing true lets manager cards get the manager
        // styling.
        SetCard(card, true);

        // Only AVAILABLE and LOCK fill a cost label; other states just switch the visible child.
        UIUtil.ActivateChildWithName(m_AdditionalInfoObj.transform, state.ToString());
        switch (state)
        {
            case eTransferMarketSlotState.AVAILABLE:
                m_BuyCostLabel.text = cost.ToString();
                break;

            case eTransferMarketSlotState.LOCK:
                m_OpenCostLabel.text = cost.ToString();
                UIButtonExt.SetEnableWithOtherWidgets(m_OpenSlotBtn, isEnableOpenSlotBtn);
                break;
        }
    }

    /**
     * 他ユーザープロフィール情報
     */
    public void InitTransferUserProfile(BasicProfileAccount ProfileAccount)
    {
        // A card_id of 0 returns early, leaving the row and any earlier FriendInfo unchanged.
        if (ProfileAccount.card_id == 0)
        {
            return;
        }

        // Clearing FriendInfo makes a click on this row open the card popup rather than send a
        // profile request.
        FriendInfo = null;

        string cc = Util.GetStringTrimNull(ProfileAccount.country);
        m_CountryIcon.gameObject.SetActive(Singleton<OptionManager>.Instance.IsGlobalServer && !string.IsNullOrEmpty(cc));
        if (m_CountryIcon.gameObject.activeSelf)
        {
            m_CountryIcon.spriteName = Singleton<ResourceManager>.Instance.GetCountryIconSprName(cc);
            m_CountryIcon.MakePixelPerfect();
        }

        m_RankLabel.text = ProfileAccount.rank.ToString();
        m_PlayerNameLabel.text = Util.GetStringTrimNull(ProfileAccount.nickname);

        // Builds a card from the profile's id, level and plus stats, with zero for the remaining
        // fields.
        InvenCard card = new InvenCard(0, ProfileAccount.card_id, (ushort)ProfileAccount.card_lv, 0, 0,
                                       (ushort)ProfileAccount.plus_pow, (ushort)ProfileAccount.plus_tec, (ushort)ProfileAccount.plus_phy, (ushort)ProfileAccount.plus_spd);
        SetCard(card);
    }

    /**
     * カード固定表示用
     */
    public void InitDummyCardInfo(InvenCard card)
    {
        // Only the card part is refreshed; header labels and FriendInfo stay as they were.
        SetCard(card);
    }

    /**
     * カードセット
     */
    private void SetCard(InvenCard card, bool bTransMarket = false)
    {
        // Stored before the null check, so a null card also clears the previous CardInfo.
        CardInfo = card;

        if (card == null)
        {
            m_Frame.spriteName = "cardM_frame_nothing";
            m_CardInfoObj.SetActive(false);
            return;
        }

        m_CardInfoObj.SetActive(true);

        m_ElementIcon.spriteName = Singleton<ResourceManager>.Instance.GetFriendElementIconSprName(card.CharInfo.Ch_Element);
        m_Frame.spriteName = Singleton<ResourceManager>.Instance.GetFriendElementFrameSprName(card.CharInfo.Ch_Element);
        m_LvTitleSpr.color = Singleton<ResourceManager>.Instance.GetElementColor(card.CharInfo.Ch_Element);
        m_CurLvLabel.font = Singleton<ResourceManager>.Instance.GetElementNumFont(card.CharInfo.Ch_Element);

        m_CurLvLabel.text = card.Lv.ToString();
        SetRarityStar(card.CharInfo.Ch_Value);
        m_CardNameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(card.CharInfo.Ch_Name_ID_Symbol);

        Character charInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(card.ID);
        string importPath = Singleton<ResourceManager>.Instance.GetCardImageCSName(charInfo);

        // The texture is hidden before the asset load is requested on its GameObject, so the
        // previous image is not shown in the meantime.
        m_CardImgTexture.enabled = false;
        AssetBundleManager.Instance.ExecutePlayTextureAssetLoad(m_CardImgTexture.gameObject, importPath, typeof(UITexture), false);
        Singleton<ResourceManager>.Instance.AdjustPositionFriendListCardImg(m_CardImgTexture.transform, card.CharInfo);

        // Non-manager background; SetManagerInfo repeats this call with true for transfer-market
        // managers.
        m_SprCardBg.spriteName = Singleton<ResourceManager>.Instance.GetCardFrameBackSpriteName(card.CharInfo.Ch_Element, card.CharInfo.Ch_Value, false);

        //// エースエフェクト
        Skill skill = card.AceSkill;
        // Without an ace skill, both strings are empty, so the alternating label shows nothing.
        m_AceEffName = (skill != null) ? SingletonBehaviour<DBManager>.Instance.GetText(skill.Sk_na_id_Symbol) : string.Empty;
        m_AceEffDesc = (skill != null) ? skill.GetDescStr(card.Lv, 1) : string.Empty;

        m_AceEffNameLabel.text = m_AceEffName;
        m_AceEffNameLabel.color = AceSkNameColor;

        // Runs after the regular element styling so the manager look overwrites it; manager cards
        // outside the transfer market keep the element look.
        if (eChPositionExt.IsManager(card.CharInfo.Ch_Position) && bTransMarket)
        {
            SetManagerInfo(CardInfo);
        }

        // ポーン開始時のイベント登録
        TweenAlpha tweenAlpha = m_AceEffNameLabel.GetComponent<TweenAlpha>();
        // Assignment replaces any handler from an earlier SetCard on this row. Resetting the flag
        // makes the first callback switch to the description, since the name is already on the
        // label.
        tweenAlpha.onPingPonged = OnPingPonged;
        m_PingPongFlag = false;

        // ポーンするように見せるため、とりあえずにポーン開始し即座に停止しリセットする
        tweenAlpha.Play(true);
        // Resetting right after Play rewinds the tween so each SetCard restarts the cycle from the
        // name.
        tweenAlpha.Reset();
    }

    private void SetManagerInfo(InvenCard InvenCardInfo)
    {
        m_ElementIcon.spriteName = Singleton<ResourceManager>.Instance.GetManagerElementIconSprName(InvenCardInfo.CharInfo.Ch_Position);
        m_Frame.spriteName = Singleton<ResourceManager>.Instance.GetManagerElementFrameSprName();
        m_LvTitleSpr.color = Singleton<ResourceManager>.Instance.GetElementColor(eChElement.nothing);
        m_CurLvLabel.font = Singleton<ResourceManager>.Instance.GetElementNumFont(eChElement.nothing);
        m_SprCardBg.spriteName = Singleton<ResourceManager>.Instance.GetCardFrameBackSpriteName(InvenCardInfo.CharInfo.Ch_Element, InvenCardInfo.CharInfo.Ch_Value, true);

        //// エースエフェクト
        if (InvenCardInfo.ActiveSkill != null)
        {
            // The label becomes the position's localized name, from key "ui_ch_pos_" plus the
            // lowercased position, behind the markup prefix. Without an active skill, the ace
            // strings from SetCard stay.
            m_AceEffName = "[8ED002]" + SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_pos_" + (InvenCardInfo.CharInfo.Ch_Position).ToString().ToLower());
            m_AceEffDesc = InvenCardInfo.ActiveSkill.GetDescStr(1);

            m_AceEffNameLabel.text = m_AceEffName;
        }
    }

    private void SetRarityStar(int rarity)
    {
        if (m_WidthPerStar == 0)
        {
            // Negative half cell width; for example, a cellWidth of 20 gives -10.
            m_WidthPerStar = m_RarityStarObj.GetComponent<UIGrid>().cellWidth / -2f;
        }

        var starParantTf = m_RarityStarObj.transform;
        for (int i = 0; i < starParantTf.childCount; i++)
        {
            var starTf = starParantTf.GetChild(i);
            // Star children are expected to be named "0", "1", …; a child shows when its number is
            // below rarity, so rarity 3 shows "0", "1" and "2". int.Parse throws on any child
            // whose name is not an integer.
            var isActive = int.Parse(starTf.name) < rarity;
            starTf.gameObject.SetActive(isActive);
        }

        if (rarity > 0)
        {
            var pos = starParantTf.localPosition;
            // Shifts the stars left half a cell per extra star to keep them centered. With a
            // cellWidth of 20 and rarity 3, x is -10 × 2 = -20. Rarity 0 keeps the old position.
            pos.x = m_WidthPerStar * (rarity - 1);
            starParantTf.localPosition = pos;
        }
    }

    /**
     * フレンドクリック
     */
    void FriendClick()
    {
        // Friend rows outside SELECTION request the profile, rows without a friend open the card
        // popup, and in SELECTION the click goes to CurGameList.
        if (FriendInfo != null && MenuMain.instance.FriendListPanel.CurState != FriendListPanel.FriendListState.SELECTION)
        {
            // プロフィール要求
            var sndFriendMsg = new CS_Profile();
            sndFriendMsg.target_sid = FriendInfo.SID;

            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sndFriendMsg);
        }
        else if (FriendInfo == null)
        {
            FriendLongPress();
        }
        else
        {
            MenuMain.instance.CurGameList.FriendClick(this);
        }
    }

    /**
     * フレンド長押し
     */
    void FriendLongPress()
    {
        MsgBoxManager.Instance.CardInfoPopup.Open(CardInfo);
    }


    // 承諾
    private void OnClickAcceptBtn()
    {
        SendReqResponseMsg(true);
    }

    // 拒否
    private void OnClickRejectBtn()
    {
        SendReqResponseMsg(false);
    }

    /// <summary>フレンド申請承諾、拒否処理</summary>
    private void SendReqResponseMsg(bool bAccept)
    {
        int friendCnt = Singleton<FriendListManager>.Instance.GetFriendCnt();
        int maxFriend = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxFriend;

        // Only accepting is blocked at capacity; a reject is sent even when the list is full.
        if (bAccept && friendCnt >= maxFriend)
        {
            // フレンド数が規定値に達している
            if (MenuMain.instance != null)
            {
                // When MenuMain.instance is null, nothing is shown and nothing is sent.
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_friend_friend", "ui_friend_full_error");
            }
        }
        else
        {
            var sndFriendRequestMsg = new CS_FriendResponse();
            sndFriendRequestMsg.target_account_sid = FriendInfo.SID;
            // Accept is sent as 1 and reject as 2.
            sndFriendRequestMsg.agree_ck = bAccept ? (byte)1 : (byte)2;

            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sndFriendRequestMsg);
        }
    }

    // 削除要求
    private void OnClickDeleteBtn()
    {
        MsgBoxManager.Instance.MsgBoxYN.Open(OnConfirmDelete, "ui_friend_cancel", "ui_friend_cancel_really");
    }

    // 削除確定
    private void OnConfirmDelete()
    {
        var sndFriendDeleteMsg = new CS_FriendDelete();
        sndFriendDeleteMsg.delete_friend_sid = FriendInfo.SID;

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sndFriendDeleteMsg);
    }

    // トランスファーマーケットから獲得
    private void OnClickBuyBtn()
    {
        // Open returns true when the storage limit is exceeded and its popup handles that case, so
        // the purchase stops here.
        if (MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open())
        {
            // 保管ボックス容量制限チェック
            return;
        }

        MsgBoxManager.Instance.MsgBoxYN.Open(OnConfirmBuy, "ui_transfer_player_recruit_title", "ui_transfer_player_recruit");
    }

    // トランスファーマーケットから獲得
    private void OnConfirmBuy()
    {
        var sndBuyMsg = new CS_TransferBuy();
        sndBuyMsg.index = Index;

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sndBuyMsg);
    }

    // トランスファー枠開放
    private void OnClickOpenSlotBtn()
    {
        MsgBoxManager.Instance.MsgBoxYN.Open(OnConfirmOpenSlot, "ui_transfer_add_slot_title", "ui_transfer_add_slot");
    }

    // トランスファー枠開放
    private void OnConfirmOpenSlot()
    {
        var sndSlotPlusMsg = new CS_TransferSlotPlus();

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sndSlotPlusMsg);
    }


    /**
     * メール作成ボタン
     */
    void OnClickWriteMailSelectBtn(){
        MsgBoxManager.Instance.MsgBoxWriteMail.Open(FriendInfo);
    }

    /**
     * フレンド申請ボタンタッチ
     */
    private void OnClickReqFriendBtn()
    {
        var sndFriendRequestMsg = new CS_FriendRequest();
        sndFriendRequestMsg.target_account_sid = FriendInfo.SID;

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sndFriendRequestMsg);
    }

    /**
    * ポーン開始タイミングのコールバック関数
    */
    private void OnPingPonged(UITweener tween)
    {
        // Name phase stays lit for 1 second and description phase for 2; each callback swaps text,
        // color, scale and duration, then flips the flag.
        if (m_PingPongFlag)
        {
            m_AceEffNameLabel.text = m_AceEffName;
            m_AceEffNameLabel.color = AceSkNameColor;
            m_AceEffNameLabel.transform.localScale = AceSkNameScale;
            tween.duration = 1.0f;  // 1秒点灯
        }
        else
        {
            m_AceEffNameLabel.text = m_AceEffDesc;
            m_AceEffNameLabel.color = AceSkDescColor;
            m_AceEffNameLabel.transform.localScale = AceSkDescScale;
            tween.duration = 2.0f;  // 2秒点灯
        }

        // 次回のポーン情報を（アニメーション、点灯すべきか）を記憶
        m_PingPongFlag = !m_PingPongFlag;
    }
}
