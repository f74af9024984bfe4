/*
 * Drives one card on the match screen. Initialize must run first, because it looks up and caches
 * every child widget. SetCardInfo then binds a Card and its owning User, and the card's HP, ATB,
 * status flags and skill buffs are mirrored onto those widgets from then on. The command handlers
 * (attack, steal, pass, long pass, shoot, block, wait, kick-off, skill) serve both button presses
 * and the auto-play AI: each adjusts ATB, fires matching passive skills, walks the target cards in
 * CardPanelManager.m_TargetObjectList and hands control to the panel and scene managers. Damage is
 * summed into each card's Damage field and only applied to HP by DecreaseHPByDamage, while tween
 * onFinished callbacks chain ball movement, bounces and returns. Much of the turn state lives in
 * shared singletons such as BattlePlayManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 試合にて表示するカード
/// Player側カード右寄せ、俯瞰したカードを配置することに注意
/// </summary>
public class BattleCard : MonoBehaviour
{
    /// <summary>
    /// Pairs one of the character's elements with an enabled flag. SetCardInfo builds one entry per
    /// entry of Ch_Elements, all with the flag off, and the first entry picks the frame, back and
    /// GK element art.
    /// </summary>
    public class CElementIcon
    {
        public eChElement element;
        public bool bEnable;

        public CElementIcon()
        {
        }

        /// <summary>
        /// The flag defaults to false, which matches how SetCardInfo fills the list.
        /// </summary>
        public CElementIcon(eChElement _element, bool _bEnable = false)
            : this()
        {
            this.element = _element;
            this.bEnable = _bEnable;
        }
    }

    /// <summary>
    /// The keeper's HP bar flashes red while HP/MaxHP is above 0 and at most 0.3. For example, 250
    /// of 1000 gives 0.25, which flashes. SetAttackDamage and SetStealDamage also take this same
    /// 0.3 as the share of damage removed when the target is a keeper.
    /// </summary>
    private const float c_fHPRedFlashRate = 0.3f;                           // HP赤点滅するレート
    /// <summary>
    /// Vertical spacing between stacked HP skill-effect entries. It is also the size passed to
    /// GetFirstPositionByCenterAlign when those entries are centred.
    /// </summary>
    private const float c_fCardSkillEffectSize = 80f;                                 // エフェクト表示のサイズ

    /// <summary>
    /// Distance a line-push card rises when it first gets its turn in SetActionOrder. It moves up
    /// on the user's side and down on the rival's side.
    /// </summary>
    private const float c_fSelectCardMoveY = 25f;                           // カード選択時に移動する距離
    private const float c_fMoveTime = 0.15f;                                    // カードが移動する時間

    private const float c_fMainElementRate = 1f;                                // シュート時アトリビュート勝率
    private const float c_fSubElementRate = 0.5f;                               // 攻撃、スチール時アトリビュート勝率
    private const float c_fIncMultiple = 0.2f;                                  // 連携人数増加時の増加倍率

    /// <summary>
    /// Duration of the return-to-origin tweens and of the receive-skill scale pulse.
    /// </summary>
    private const float c_fAttackMoveTime = 0.2f;                               // 攻撃時のカードの動く時間
    private const float c_fCardDepthZ = 5f;                                     // Depthレベルを5下げる

    private const float c_fTargetRevisionY = 15;                                 // ターゲットがカードを移動する時に補正する値

    /// <summary>
    /// BackToOrigin and BackToOriginLinePush move a line-push card this far off screen. The offset
    /// is -800 for the user's cards and +800 for the rival's, added to the current position.
    /// </summary>
    private const float c_fLinePushOutDistance = 800f;                          // ラインプッシュで出るカードの移動距離
    /// <summary>
    /// Delay before RewindEnableTargetEffect replays the target marker, which keeps the pulse
    /// looping while the card can be clicked.
    /// </summary>
    private const float c_fTargetEffectDelay = 0.5f;                            // ターゲットエフェクトの表示時間

    /// <summary>
    /// Duration of the red HP bar's smooth fall in UpdateHP. The matching increase time below is
    /// used by UpdateIncHP.
    /// </summary>
    private const float c_fSliderDecTime = 0.5f;                                // HPバー減少時間
    private const float c_fSliderIncTime = 0.2f;                                // HPバー増加時間

    /// <summary>
    /// MoveOutTarget sets the y position outright to -500 for the user's cards or +500 for the
    /// rival's. It does not add this to the current y.
    /// </summary>
    private const float c_fMoveOutPosY = -500f;                                 // バックバーから画面外からの大きさ
    private const float c_fMoveOutTime = 0.15f;                                 // バックバーから画面外にカードが出る時間

    private const float c_fShake = 0.05f;                                       // 揺れの減少

    /// <summary>
    /// Sideways nudge used by BallPassMove and SetReceiveBall, applied away from the other card.
    /// </summary>
    private const float c_fReceiveBounce = 20f;                                 // ボールを受け取ったとき手前に浮く値

    /// <summary>
    /// SetShootMove scales the card to 1.4, turns it 15 degrees and shifts it by ar_fShootPos over
    /// 0.5 s. SetBackBeforeShoot undoes this in 0.07 s.
    /// </summary>
    private const float c_fShootScale = 1.4f;                                   // シュート時の拡大値
    private const float c_fShootRot = 15f;                                      // シュート時の回転角度
    private const float c_fShootTime = 0.5f;                                    // シュート時の移動時間
    private const float c_fBackBeforeShootTime = 0.07f;                         // シュート時の戻る時間

    /// <summary>
    /// SetLongPassMove uses the long-pass duration, SetBackBeforeLongPass uses the return duration,
    /// and SetLongPassReceiveBall uses the bounce offset.
    /// </summary>
    private const float c_fLongPassTime = 0.5f;                                 // ロングパス時のカードの動く時間
    private const float c_fBackBeforeLongPassTime = 0.05f;                      // ロングパス時のカードの戻る時間
    private const float c_fLongPassBounceY = -10f;                              // ロングパス受けた時のボールの上下のバウンド量

    /// <summary>
    /// Number of buff icon slots, which map to the children SprIcon0 to SprIcon3.
    /// UpdateSkillEffectIcon fills them in order and hides the rest.
    /// </summary>
    private const int c_MaxEnableSkillEffIcon = 4;                              // Skill効果アイコンの有効数

    /// <summary>
    /// Caps recovery from RecoverHPByDamage at half of MaxHP. With MaxHP 1000, a rate of 0.8 and
    /// 900 inflicted, 720 is cut to 500.
    /// </summary>
    private const float c_fMaxRecoveryHPBySkill = 0.5f;                         // スキルでの回復で回復できるHPの最大値（割合）

    /// <summary>
    /// Cached in Initialize, so every method below that touches it needs Initialize to have run.
    /// </summary>
    private Transform m_transform;

    // カードの親リソース
    private Transform m_Elements;
    private UISprite m_SprFrame;
    private UISprite m_SprBack;
    private UISpriteAnimation m_EnableEffect;
    private UISprite m_SprGray;
    private UISprite m_EnableSelect;
    private UISprite m_FightFlash;
    private UITexture m_TexCard;
    private UIButtonMessage m_BtnMsg;

    /// <summary>
    /// The HP bar has two layers. m_SliderHP jumps to the new value at once, and m_SliderHPRed
    /// eases down from the old value, so a falling red strip shows the HP just lost.
    /// </summary>
    private UISlider m_SliderHP;
    private UISprite m_SliderHPSprite;
    private UISlider m_SliderHPRed;
    private UISprite m_SliderHPRedSprite;
    /// <summary>
    /// The ATB gauge. UpdateATB sets it, and SetCardInfo also hands UpdateATB as a callback to
    /// CIncATBCompo.
    /// </summary>
    private UISlider m_SliderATB;
    private UILabel m_LabelHP;
    private UISpriteAnimation m_SprAnimMaxATB;

    // スキルエフェクト表示
    private GameObject m_SkillReceiveEffect;

    // GKGroup
    private Transform m_GroupGK;

    // ターゲット表示
    private CSprAnimInstantEffect m_SprAnimInstant;

    // パス効果表示
    private CEffectByPass m_EffectByPass;

    // 防御 減少エフェクト
    private CEffectByBlock m_EffectByBlock;

    // ダメージ表示
    private Transform m_ParentDamage;
    /// <summary>
    /// The normal damage pop-up group. UpdateHP fills it and restarts its tweens, and EndDamage
    /// hides the group again.
    /// </summary>
    private UILabel m_LabelDamage;
    private UISprite m_SprDamage;
    private UISpriteAnimation m_SprAnimDamage;

    // クリティカル時のダメージ表示
    private Transform m_ParentDamageCritical;
    /// <summary>
    /// The critical damage pop-up group, chosen over the normal one when AttackedCritical is set.
    /// </summary>
    private UILabel m_LabelDamageCritical;
    private UISpriteAnimation m_SprAnimCriticalTxt;
    private UISpriteAnimation m_SprAnimDamageCritical;

    // ボール保持中エフェクト
    private Transform m_ParentBallOwn;

    // 連携表示
    private Transform m_ParentCollabo;

    // 防御不能表示
    private Transform m_ParentInvalidDEF;

    // スキル効果パネル
    private Transform m_ParentSkillEffectIcon;

    // GKステータス見出し表示
    private Transform m_ParentStatusGK;

    /// <summary>
    /// Lane slot of the card. IsValidTarget compares it with the acting card's slot by enum value,
    /// and it is set through the SetDetailPos overloads.
    /// </summary>
    public eDETAILPOS m_eDetailPos;                 // カードのバトル内の位置

    /// <summary>
    /// SetTargetEffect starts its shake with c_fShake.
    /// </summary>
    private CCameraShake m_CShake;                  // カードを揺らす
    /// <summary>
    /// Backing field that the m_CardInfo property reads and writes. A null value means no card has
    /// been bound yet.
    /// </summary>
    public Card m_testCardInfo;
    public Card m_CardInfo
    {
        get { return this.m_testCardInfo; }
        set { this.m_testCardInfo = value; }
    }

    public List<CElementIcon> ElementList
    {
        get { return this.m_ElementList; }
        set { this.m_ElementList = value; }
    }

    public List<eChElement> SelectList
    {
        get { return this.m_SelectList; }
        set { this.m_SelectList = value; }
    }

    /// <summary>
    /// Rebuilt from the character's elements on every SetCardInfo call.
    /// </summary>
    private List<CElementIcon> m_ElementList = new List<CElementIcon>();               // エレメントリスト
    /// <summary>
    /// Emptied on every SetCardInfo call.
    /// </summary>
    private List<eChElement> m_SelectList = new List<eChElement>();                    // 属性選択リスト

    public User m_Owner;                      // 所属クラブ
    /// <summary>
    /// Set while the card came in by line push. It changes how BackToOrigin and SetActionOrder move
    /// the card and whether EndShowSkillEffect passes the ball on. InitLinePushCard clears it.
    /// </summary>
    public bool LinePush;                    // ラインを教え押されたか
    /// <summary>
    /// Set by SetActionOrder after the line-push card has risen, so it does not rise again.
    /// InitLinePushCard clears it along with LinePush.
    /// </summary>
    private bool m_bCardUp;                   // 試合に出てきているカードか

    /// <summary>
    /// Damage waiting to be applied to this card. The Set*Damage and SetDamageBy* methods add to
    /// it, and DecreaseHPByDamage subtracts it from HP and sets it back to 0.
    /// </summary>
    public int Damage
    {
        get { return this.m_Damage; }
        set { m_Damage = value; }
    }
    private int m_Damage = 0;                  // ダメージ

    /// <summary>
    /// Set on a target by the attacker's SetCritical. UpdateHP then shows the critical pop-up, and
    /// EndActionDecrease clears the flag.
    /// </summary>
    public bool AttackedCritical;            // 攻撃に対してCriticalだったか
    /// <summary>
    /// Stored by SetOriginPos. BackToOrigin tweens back to this position and scale, and
    /// BackToOriginActionDepthZ uses the x and y of the position.
    /// </summary>
    private Vector3 m_OriginPos;              // 最初のポジション
    private Vector3 m_OriginScale;            // 最初のサイズ

    /// <summary>
    /// X scale of the red HP bar's foreground, read once in Initialize. GetSlicedProgressBarValue
    /// receives it for both the HP sliders and the ATB slider.
    /// </summary>
    private float m_fFullGageSize;            // ゲージがフルの時のサイズ

    /// <summary>
    /// Shoot offset as {x, y}. SetShootMove adds it to the position and SetBackBeforeShoot
    /// subtracts it.
    /// </summary>
    private float[] ar_fShootPos = new float[] { -40f, 20f };
    /// <summary>
    /// Index 0 is used when m_Owner is a Player and index 1 otherwise. Index 0 gives scale 1.4, 15
    /// degrees and offset (-40, 20); index 1 gives 0.6, -10 degrees and (20, 10).
    /// </summary>
    private float[] ar_LongPassScale = new float[] { 1.4f, 0.6f };
    private float[] ar_LongPassRot = new float[] { 15f, -10f };
    private float[,] ar_LongPassPos = new float[,] { { -40f, 20f }, { 20f, 10f } };

    public Vector3 PrepareFightPos;         // 相手へのあたりを表現するためのポジション
    /// <summary>
    /// Copied from Card.IsGK in SetCardInfo and read through IsGK(). It gates the keeper damage
    /// changes, the red flash and the GK status overlay.
    /// </summary>
    private bool m_bIsGK;                     // GKカードかどうか

    /// <summary>
    /// Set by InitLinePushCard when a line-push card finishes an action other than a pass and
    /// neither counter flag is set.
    /// </summary>
    public bool PassAfterLineAction;        // ラインプッシュで出た選手が移動後パスをしたかどうか

    public Action EndSetTargetEffectBar;

    public BattleAI m_BattleAI;

    /// <summary>
    /// 初期化
    /// </summary>
    public virtual void Awake()
    {
        // Nothing.
    }

    /// <summary>
    /// 初期化
    /// （別のスクリプトのAwake()から呼び出されます）
    /// </summary>
    public void Initialize()
    {
        // Every lookup below uses Transform.Find with fixed child names. A renamed child makes
        // Find return null and the GetComponent after it throw, so these names must match the card
        // prefab's hierarchy.
        m_transform = transform;

        Transform BattleCardTrans = m_transform.Find("BattleCard");
        m_Elements = BattleCardTrans.Find("Elements");
        m_SprFrame = BattleCardTrans.Find("Frame").GetComponent<UISprite>();
        m_SprBack = BattleCardTrans.Find("ImgBack").GetComponent<UISprite>();
        m_SprGray = BattleCardTrans.Find("SprGray").GetComponent<UISprite>();
        m_EnableSelect = BattleCardTrans.Find("EnableSelect").GetComponent<UISprite>();
        m_FightFlash = BattleCardTrans.Find("FightFlash").GetComponent<UISprite>();
        m_TexCard = BattleCardTrans.Find("ImgTexture").GetComponent<UITexture>();
        m_EnableEffect = BattleCardTrans.Find("ImgEnableSkill").GetComponent<UISpriteAnimation>();
        m_BtnMsg = m_transform.GetComponent<UIButtonMessage>();

        m_SliderHP = BattleCardTrans.Find("ProgressHP").GetComponent<UISlider>();
        m_SliderHPSprite = m_SliderHP.transform.Find("Foreground").GetComponent<UISprite>();
        m_SliderHPRed = BattleCardTrans.Find("ProgressHPRed").GetComponent<UISlider>();
        m_SliderHPRedSprite = m_SliderHPRed.transform.Find("Foreground").GetComponent<UISprite>();
        m_SliderATB = BattleCardTrans.Find("ProgressATB").GetComponent<UISlider>();

        m_SkillReceiveEffect = BattleCardTrans.Find("SkillReceiveEffect").gameObject;

        m_ParentDamage = BattleCardTrans.Find("Damage");
        m_LabelDamage = m_ParentDamage.Find("LabelDamage").GetComponent<UILabel>();
        m_SprDamage = m_ParentDamage.Find("SprDamage").GetComponent<UISprite>();
        m_SprAnimDamage = m_ParentDamage.Find("ScaleSprAnim").Find("SprAnim").GetComponent<UISpriteAnimation>();

        m_ParentDamageCritical = BattleCardTrans.Find("DamageCritical");
        m_LabelDamageCritical = m_ParentDamageCritical.Find("LabelDamage").GetComponent<UILabel>();
        m_SprAnimCriticalTxt = m_ParentDamageCritical.Find("SprAnimCriticalTxt").GetComponent<UISpriteAnimation>();
        m_SprAnimDamageCritical = m_ParentDamageCritical.Find("ScaleSprAnim").Find("SprAnim").GetComponent<UISpriteAnimation>();

        this.m_LabelHP = BattleCardTrans.Find("LabelHP").GetComponent<UILabel>();
        this.m_SprAnimMaxATB = BattleCardTrans.Find("ProgressATB").Find("SprAnimMaxATB").GetComponent<UISpriteAnimation>();

        this.m_GroupGK = BattleCardTrans.Find("GK");

        // Read before any slider has been changed, so it records the full-bar width that the
        // sliced bar values are computed against.
        m_fFullGageSize = m_SliderHPRed.transform.Find("Foreground").localScale.x;

        m_SprAnimInstant = BattleCardTrans.Find("EnableTarget").GetComponent<CSprAnimInstantEffect>();

        m_EffectByPass = BattleCardTrans.Find("EffectByPass").GetComponent<CEffectByPass>();
        m_EffectByBlock = BattleCardTrans.Find("EffectByBlock").GetComponent<CEffectByBlock>();

        m_ParentBallOwn = BattleCardTrans.Find("BallOwn");
        m_ParentCollabo = BattleCardTrans.Find("Collabo");
        m_ParentInvalidDEF = BattleCardTrans.Find("InvalidDEF");
        m_ParentSkillEffectIcon = BattleCardTrans.Find("SkillEffectIcon");
        m_ParentStatusGK = BattleCardTrans.Find("StatusGK");

        // SetTargetEffect uses this shake component.
        m_CShake = BattleCardTrans.GetComponent<CCameraShake>();

        // Both HP layers start full, so the first UpdateHP animates down from a full bar.
        m_SliderHP.sliderValue = 1f;
        m_SliderHPRed.sliderValue = 1f;
    }

    /// <summary>
    /// カード情報の初期化
    /// </summary>
    /// <param name="CardInfo">カード情報</param>
    /// <param name="UserInfo">クラブ情報</param>
    public void SetCardInfo(Card CardInfo, User UserInfo, bool IsGK = false)
    {
        // The lists are cleared before the null check, so a card cleared with null keeps no
        // elements from its previous binding.
        ElementList.Clear();
        SelectList.Clear();

        // A null card only hides the whole object. None of the overlay or status resets below run
        // in that case.
        if (CardInfo == null)
        {
            gameObject.SetActive(false);
            return;
        }

        // Every effect overlay is hidden first, so a reused card shows nothing left over from an
        // earlier binding.
        gameObject.SetActive(true);

        // Enable系統を全て非表示
        m_EnableEffect.gameObject.SetActive(false);
        m_SprAnimInstant.gameObject.SetActive(false);
        m_EnableSelect.gameObject.SetActive(false);
        m_FightFlash.gameObject.SetActive(false);
        m_SprGray.gameObject.SetActive(false);

        // The target marker calls TargetEffect back through this action. TargetEffect then
        // schedules RewindEnableTargetEffect, which keeps the pulse looping.
        m_SprAnimInstant.SetAction(TargetEffect);

        m_EffectByPass.gameObject.SetActive(false);
        m_EffectByBlock.gameObject.SetActive(false);

        m_ParentDamage.gameObject.SetActive(false);
        m_ParentDamageCritical.gameObject.SetActive(false);
        m_ParentCollabo.gameObject.SetActive(false);
        m_ParentInvalidDEF.gameObject.SetActive(false);
        m_ParentSkillEffectIcon.gameObject.SetActive(true);

        m_ParentStatusGK.gameObject.SetActive(false);

        // These two calls run before m_CardInfo is replaced, so SetDisableTarget clears
        // VALIDTARGET on the card that was bound before.
        SetDisableTargetEffect();
        SetDisableTarget();

        // The previously bound Card is re-initialised before it is swapped out.
        if (m_CardInfo != null)
        {
            m_CardInfo.InitCardInfo();
        }

        // From here on m_CardInfo is the new card, and all later steps read from it.
        m_CardInfo = CardInfo;
        m_Owner = UserInfo;

        // Clicks stay off until SetEnableTargetEffect or SetEnableSkill turns them back on.
        m_BtnMsg.enabled = false;				// 当たり判定を切っておく

        m_bIsGK = m_CardInfo.IsGK;

        // ElementList.Keyを見て、押されたエレメントは赤色、押されていないエレメントはグレー色
        for (int Index = 0; Index < CardInfo.data.CharInfo.Ch_Elements.Count; Index++)
        {
            // One disabled entry is added per element, in the character's element order.
            CElementIcon Element = new CElementIcon();
            Element.element = CardInfo.data.CharInfo.Ch_Elements[Index];
            Element.bEnable = false;
            ElementList.Add(Element);
        }

        // The GK group is shown only for keepers, and only keepers get their element icon in
        // SetGKElement.
        m_GroupGK.gameObject.SetActive(m_bIsGK);
        if (m_bIsGK)
        {
            SetGKElement();
        }

        // Index 0 assumes the character has at least one element. The first element picks both the
        // frame sprite and the back sprite.
        string FrameSprName = CardPanelManager.Instance.GetCardFrameSprName(ElementList[0].element);
        m_SprFrame.spriteName = FrameSprName;
        string BackSprName = CardPanelManager.Instance.GetCardBackSprName(ElementList[0].element);

        // The suffix "2" is used when Ch_Value is 5 or more and "1" otherwise. A value of 5 gives
        // BackSprName + "2" and 4 gives BackSprName + "1".
        if (CardInfo.data.CharInfo.Ch_Value >= 5)
        {
            m_SprBack.spriteName = BackSprName + "2";
        }
        else
        {
            m_SprBack.spriteName = BackSprName + "1";
        }

        // カードの見た目のテクスチャーをダウンロードする
        string CardImageID = Singleton<ResourceManager>.Instance.GetCardImageCSName(CardInfo.data.CharInfo);
        // The card art is loaded through the asset bundle manager onto the UITexture. After that
        // the status is reset to NONE, which drops DIE, ACTIONEND and other flags, before
        // InitUpdateHP and UpdateStatus rebuild them from HP.
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_TexCard.gameObject, CardImageID, typeof(UITexture), false);

        // 状態をNONEに
        m_CardInfo.m_Status = CARDSTATUS.NONE;

        // HP数値を反映
        InitUpdateHP();

        // ATB数値から、ATBゲージを反映させる処理をする
        UpdateATB();

        // The icon of child Element0 shows the first element.
        GameObject ElementObject = m_Elements.Find("Element0").Find("Icon").gameObject;
        ElementObject.GetComponent<UISprite>().spriteName = CardPanelManager.Instance.GetBattleElementIcon(CardInfo.data.CharInfo.Ch_Elements[0]);

        // ステータスを更新する
        UpdateStatus();

        // CIncATBCompo is optional. When it is present, it receives UpdateATB and UpdateHPByTick
        // as per-tick callbacks for this card.
        CIncATBCompo IncATBCompo = m_transform.GetComponent<CIncATBCompo>();
        if (IncATBCompo != null)
        {
            IncATBCompo.SetATB(m_CardInfo, UpdateATB, UpdateHPByTick);
        }

        // SKEffectにあるアイコンを表示する
        UpdateSkillEffectIcon();

        // Runs after UpdateSkillEffectIcon so the icons are drawn from the effects before their
        // show flags are cleared.
        m_CardInfo.ClearEffectShow();
    }

    /// <summary>
    /// Gets the lane slot from CardPanelManager, based on the card's index among nCount cards.
    /// </summary>
    public void SetDetailPos(int nIndex, int nCount)
    {
        m_eDetailPos = CardPanelManager.Instance.GetDetailPos(nIndex, nCount);
    }

    public void SetDetailPos(eDETAILPOS DetailPos)
    {
        m_eDetailPos = DetailPos;
    }

    /// <summary>
    /// GKカードのElement設定
    /// </summary>
    private void SetGKElement()
    {
        // Uses the first element, so SetCardInfo must fill ElementList before calling this.
        string ElementName = Singleton<ResourceManager>.Instance.GetGKElementIconName(ElementList[0].element);

        UISprite ElementSprite = m_GroupGK.Find("SprElement").GetComponent<UISprite>();
        ElementSprite.spriteName = ElementName;
    }

    /// <summary>
    /// 行動順カードにカードが変わった時の処理
    /// </summary>
    public void SetActionOrder()
    {
        // An empty slot has no card to act, so nothing changes.
        if( m_CardInfo == null )
        {
            return;
        }

        // Clears the skill-used flag that ActiveSkillOkBtnClick sets, so each new turn starts
        // without it.
        BattlePlayManager.Instance.UseSkill = false;
        // ACTIONORDER is OR-ed into the flags, leaving the others as they are.
        m_CardInfo.m_Status |= CARDSTATUS.ACTIONORDER;

        // A line-push card rises 25 units (or drops 25 on the rival side) the first time it gets a
        // turn. m_bCardUp stops it moving again until InitLinePushCard resets it.
        if (LinePush == true && m_bCardUp == false)
        {
            // カードを画面を出し、移動する
            float CardUp = m_Owner == Singleton<BattleInfo>.Instance.UserPlayer ? c_fSelectCardMoveY : -c_fSelectCardMoveY;
            Vector3 ToPos = m_transform.localPosition + (Vector3.up * CardUp);
            TweenPosition AniPosition = TweenPosition.Begin(gameObject, c_fMoveTime, ToPos);
            AniPosition.delay = 0.0f;
        }

        // ハイライトを出す
        m_EnableSelect.gameObject.SetActive(true);
        // Play then Reset restarts the highlight fade from the beginning. EndActionOrderAlpha
        // hides it when it finishes.
        m_EnableSelect.GetComponent<TweenAlpha>().Play(true);
        m_EnableSelect.GetComponent<TweenAlpha>().Reset();
        m_EnableSelect.GetComponent<TweenAlpha>().duration = 0.2f;
        m_EnableSelect.GetComponent<TweenAlpha>().onFinished = EndActionOrderAlpha;

        // 選手が選ばれたときの吹き出し表示
        if (m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
        {
            // For the user's cards, the voice and speech bubble play when targets are listed or
            // when the ball holder belongs to this card's owner.
            if (CardPanelManager.Instance.m_TargetObjectList.Count > 0)
            {
                Action<string> PlayAction = new Action<string>(CardUpSpeechBubble);
                CSoundManager.Instance.PlayBattleCardUp(m_CardInfo.data.CharInfo.Ch_ID, 1, 3, PlayAction);
            }
            else if (BattlePlayManager.Instance.BallOwnCard.m_Owner == m_Owner)
            {
                Action<string> PlayAction = new Action<string>(CardUpSpeechBubble);
                CSoundManager.Instance.PlayBattleCardUp(m_CardInfo.data.CharInfo.Ch_ID, 1, 3, PlayAction);
            }
        }

        m_bCardUp = true;

        // The skill glow and the SK_Con_EnableActiveSkill passive need both enough spirits and a
        // ready skill ATB. SetEnableSkill checks these again, plus the owner and the activation
        // condition.
        if (IsValidSkillSpirits() == true && m_CardInfo.IsValidSkillATB() == true)
        {
            SetEnableSkill();

            if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_EnableActiveSkill))
            {
                BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_EnableActiveSkill);
            }
        }

        // Looks up the opposing keeper in formation slot 0. When this side is at the FW position
        // and that keeper is dead or blacked out, a shoot-chance entry is written to the battle
        // log.
        Card TargetLeaderCard = BattlePlayManager.Instance.GetEnemyUser(m_Owner).GetFormationCard(eBATTLEPLAY_POSITION.POS_GK, 0);
        if( m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW )
        {
            if( TargetLeaderCard.IsDie() || TargetLeaderCard.IsBlackOut() )
            {
                BattleLogManager.Instance.CreateLog(m_Owner, eBATTLELOG.LOG_ShootChance, 0, 0, 0);
            }
        }

        // チュートリアル開始
        #region TUTORIAL
        if (m_Owner == Singleton<BattleInfo>.Instance.UserPlayer && TutorialManager.CreateInstance == true && TutorialManager.Instance.IsState(eTutorialStep.STEP_EVENTMATCH4) )
        {
            // Each tutorial step listed here shows its current state when the user's card gets the
            // turn. Two of them also require the FW position.
            SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState(true);
        }

        if (m_Owner == Singleton<BattleInfo>.Instance.UserPlayer && TutorialManager.CreateInstance == true && TutorialManager.Instance.IsState(eTutorialStep.STEP_EVENTMATCH5) && m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW)
        {
            SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState(true);
        }

        if (m_Owner == Singleton<BattleInfo>.Instance.UserPlayer && TutorialManager.CreateInstance == true)
        {
            if (TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH11))
            {
                SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState(true);
            }
            else if (TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH11_10))
            {
                SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState(true);
            }
            else if (TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH11_15))
            {
                SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState(true);
            }
            else if (TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH_3_12))
            {
                SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState(true);
            }
            else if (TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH_3_13))
            {
                SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState(true);
            }
            else if (TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH_4_14))
            {
                SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState(true);
            }
        }

        #endregion TUTORIAL

        // Auto AI is enabled, then AutoAIPlaying is set to false right after.
        BattleAutoAIManager.Instance.SetEnableAutoAI();

        // いったん止めてみる
        BattleAutoAIManager.Instance.AutoAIPlaying = false;
    }

    /// <summary>
    /// Callback for the voice clip. The bubble is placed 130 units above the card and carries the
    /// clip name.
    /// </summary>
    public void CardUpSpeechBubble(string SoundName)
    {
        BattleSceneManager.Instance.CreateSpeechBubble(m_transform, 0f, 130f, true, SoundName);        
    }

    /// <summary>
    /// アルファで消えるときに使う
    /// </summary>
    private void EndActionOrderAlpha(UITweener tween)
    {
        // The callback is removed before reversing, and the object is hidden straight away.
        // SetActionOrder and SetShowReceiveSkillEffect each set a new callback when they reuse
        // this tween.
        tween.GetComponent<TweenAlpha>().onFinished = null;
        tween.GetComponent<TweenAlpha>().Play(false);
        tween.GetComponent<TweenAlpha>().Reset();
        tween.gameObject.SetActive(false);
    }

    /// <summary>
    /// 攻撃ボタンを押したときにターゲット選手まで移動する
    /// </summary>
    public void AttackBtnClick()
    {
        // Button path: the action order is rebuilt, then ATB is spent. The auto-play version skips
        // both.
        Debug.Log("AttackBtnClick");
        BaseCommandClick();

        SWFPanelManager.Instance.m_bGreat = false;

        m_CardInfo.ActionStatus = ACTIONSTATUS.ATTACK;
        // Acting removes any pending extra-action effect.
        m_CardInfo.RemoveSKEffect(eSKEFFECT.SK_Eff_OneMoreAction);

        m_CardInfo.InitATB();
        UpdateATB();

        // With no target cards listed, no damage is dealt. This side wins the line, the card is
        // registered as the line-push card, and the scene switches to the line-move state.
        if (CardPanelManager.Instance.m_TargetObjectList.Count == 0)
        {
            BattlePlayManager.Instance.SetLineWinner(m_Owner, BattlePlayManager.Instance.GetEnemyUser(m_Owner));
            CardPanelManager.Instance.SetLinePushCard(this);

            BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_LINEMOVE);
            return;
        }

        ExecuteAttack();
    }

    /// <summary>
    /// AI path for an attack. Unlike AttackBtnClick, it does not rebuild the order or reset ATB.
    /// Instead it hides the command panel and records attacker and target leader before sharing
    /// ExecuteAttack.
    /// </summary>
    public void AutoPlayAttackBtnClick()
    {
        Debug.Log("AutoPlayAttackBtnClick");

        SWFPanelManager.Instance.m_bGreat = false;

        m_CardInfo.ActionStatus = ACTIONSTATUS.ATTACK;
        m_CardInfo.RemoveSKEffect(eSKEFFECT.SK_Eff_OneMoreAction);

        CommandPanelManager.Instance.HideCommand();
        BattleCard TargetLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
        BattlePanelManager.Instance.SetAttackAndTargetLeader(this, TargetLeaderCard);

        if (CardPanelManager.Instance.m_TargetObjectList.Count == 0)
        {
            BattlePlayManager.Instance.SetLineWinner(m_Owner, BattlePlayManager.Instance.GetEnemyUser(m_Owner));
            CardPanelManager.Instance.SetLinePushCard(this);

            BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_LINEMOVE);

            return;
        }

        ExecuteAttack();
    }

    /// <summary>
    /// Resolves an attack against every listed target. The attacker's damage goes into each
    /// target's Damage, and each target's STEAL-based counter damage goes into this card's Damage.
    /// HP is not touched here; it changes later through DecreaseHPByDamage.
    /// </summary>
    private void ExecuteAttack()
    {
        if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Attack))
        {
            BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Attack);
        }

        BattleCard TargetLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
        // Attacker goes first in the SetCounter arguments here. ExecuteSteal passes them the other
        // way round.
        BattlePlayManager.Instance.SetCounter(this, TargetLeaderCard, false);
        bool bLosing = false;

        // On a counter attack, only the passive skills and the counter display run. No damage,
        // points or ATB bonus are computed.
        if (BattlePlayManager.Instance.CounterAttack == true)
        {
            CreateAboutAttackPassiveSkill();    // 攻撃対象になったカードに対してのパッシブスキル情報を管理

            BattlePanelManager.Instance.ShowSpecialCounterAttack(true);
        }
        else
        {
            CreateAboutAttackPassiveSkill();    // 攻撃対象になったカードに対してのパッシブスキル情報を管理（攻撃がカウンターされていない前提）

            bool bConAttack = false;            // 属性ボーナスのログが一回だけ出るようにするためのbool
            bool TgConAttack = false;           // 属性ボーナスのログが一回だけ出るようにするためのbool
            int nDamage = 0;                    // SWFに移動する前における、相手側の受けた総ダメージ
                                                // 相手がパスのスチール対応で1回しかないので、AttackPointSet時に使用する
            int CrashPlayerDamage = 0;              // SWF後における、自分の受けた総ダメージ
            // Filled only when this card wins. ShowSpecialAttackDefense receives it.
            BattleCard TgBattleCard = null;     // 選手に勝った時に、どの選手に勝ったかを保持してるカード
            // Reset before the loop, so InflictDamage ends up as this attack's total only.
            m_CardInfo.InflictDamage = 0;
            for (int Index = 0; Index < CardPanelManager.Instance.m_TargetObjectList.Count; Index++)
            {
                BattleCard TargetCard = CardPanelManager.Instance.m_TargetObjectList[Index].GetComponent<BattleCard>();
                // SetCritical has to run right before SetAttackDamage. It resets and re-rolls
                // CriticalAtk, which SetAttackDamage reads as part of the multiplier.
                SetCritical(TargetCard);
                // Called on the target, so the target's Damage receives this card's hit. The full
                // target count is passed so ATK is split between targets.
                TargetCard.SetAttackDamage(this, TargetCard, CardPanelManager.Instance.m_TargetObjectList.Count);

                // The element-bonus log is written at most once per side, however many targets win
                // or lose on element.
                eRESULT_ELEMENT ResultElement = BattlePlayManager.Instance.GetResultElement(m_CardInfo.data.CharInfo.Ch_Element, TargetCard.m_CardInfo.data.CharInfo.Ch_Element);
                if (ResultElement == eRESULT_ELEMENT.WIN && bConAttack == false)
                {
                    bConAttack = true;
                    BattleLogManager.Instance.CreateLog(m_Owner, eBATTLELOG.LOG_ElementBonus, 0, 0, 0);
                }

                ResultElement = BattlePlayManager.Instance.GetResultElement(TargetCard.m_CardInfo.data.CharInfo.Ch_Element, m_CardInfo.data.CharInfo.Ch_Element);
                if (ResultElement == eRESULT_ELEMENT.WIN && TgConAttack == false)
                {
                    TgConAttack = true;
                    BattleLogManager.Instance.CreateLog(TargetCard.m_Owner, eBATTLELOG.LOG_ElementBonus, 0, 0, 0);
                }

                // The target now rolls its own critical against this card. That sets the target's
                // CriticalAtk, which the counter damage below uses, and this card's
                // AttackedCritical.
                TargetCard.SetCritical(this);
                // PrevDamage lets the loop measure only this target's share of this card's growing
                // Damage.
                int PrevDamage = Damage;
                // Adds this target's STEAL-based counter hit to this card's Damage.
                SetDamageBySteal(this, TargetCard);
                nDamage += TargetCard.Damage;
                CrashPlayerDamage += Damage;
                TargetCard.m_CardInfo.InflictDamage = 0;

                // Example with two targets: this card deals 120 and 80, so InflictDamage becomes
                // 200. If the targets hit back for 30 and 50, their InflictDamage values are 30
                // and 50 and this card's Damage is 80.
                m_CardInfo.InflictDamage += TargetCard.Damage;
                TargetCard.m_CardInfo.InflictDamage += Damage - PrevDamage;
            }
            // 最後に減算する場合にまずいので、攻撃人数に応じた値を計算してメンバ値で保持しておく

            int IncATBByTgCount = (int)(CardPanelManager.Instance.m_TargetObjectList.Count * m_CardInfo.Over2IncRateATB);
            // The ATB bonus is (int)(target count × Over2IncRateATB). For example, 3 targets at a
            // rate of 50 add 150.
            m_CardInfo.ATB += IncATBByTgCount;

            // 対象になった人数分だけ攻撃を値が処理してるとき同時に減算されてるので、ここで最後に計算して反映させる
            // 尚、自分が死んでいる場合はこの処理は行われない、また相手が死んだ場合は等価交換攻撃になる、最低残り0.5を残す
            bool bSetSteal = false;     // 攻撃選手をどのStealで倒すかを決める処理用のフラグ
            // Second pass: decides the outcome from the pending damage, before any HP is changed.
            // Only the first mutual knockout is resolved. A later target that would die alone can
            // still replace TgBattleCard, because that branch does not set bSetSteal.
            for (int Index = 0; Index < CardPanelManager.Instance.m_TargetObjectList.Count; Index++)
            {
                BattleCard TargetCard = CardPanelManager.Instance.m_TargetObjectList[Index].GetComponent<BattleCard>();

                // 自分が死んでいるかどうか
                if (m_CardInfo.HP - Damage <= 0.0f && TargetCard.m_CardInfo.HP - TargetCard.Damage <= 0.0f)
                {
                    // 自分が死んでいて、相手がどの選手を倒したときのStealが高いか
                    if (TargetCard.Damage >= Damage && bSetSteal == false)
                    {
                        // Mutual knockout where the target takes at least as much as this card:
                        // this card wins but is kept alive. With HP 100, Damage becomes
                        // (int)(99.5) = 99, leaving 1 HP.
                        bSetSteal = true;
                        bLosing = true;
                        TgBattleCard = TargetCard;

                        Damage = (int)(m_CardInfo.HP - 0.5f);
                    }
                    else if (bSetSteal == false)
                    {
                        // 別の選手で等価交換攻撃になった時、選手がかぶらないように降ってくる選手がStealを選ぶ
                        bSetSteal = true;
                        // Mutual knockout where this card takes more: the counter-by-steal result
                        // is used, and the target is kept alive with the same HP − 0.5 truncation.
                        BattlePlayManager.Instance.CounterByAttackSteal = true;
                        TargetCard.Damage = (int)(TargetCard.m_CardInfo.HP - 0.5f);
                    }
                }
                else if (bSetSteal == false && TargetCard.m_CardInfo.HP - TargetCard.Damage <= 0.0f)
                {
                    // Only the target would drop to 0, so the attack succeeds against it.
                    bLosing = true;
                    TgBattleCard = TargetCard;
                }
                else if (bSetSteal == false && m_CardInfo.HP - Damage <= 0.0f)
                {
                    // Only this card would drop to 0, so it is countered.
                    BattlePlayManager.Instance.CounterByAttackSteal = true;
                }
            }

            // The "great" flag is set only when a mutual knockout was resolved above.
            SWFPanelManager.Instance.m_bGreat = bSetSteal ? true : false;
            // Counter-by-steal is checked first, then a success, then the normal result.
            if (BattlePlayManager.Instance.CounterByAttackSteal)
            {
                BattlePanelManager.Instance.ShowSpeicalCounterByAttackSteal();
            }
            else if (bLosing)
            {
                BattlePlayManager.Instance.AttackSuccess = true;
                BattlePanelManager.Instance.ShowSpecialAttackDefense(TgBattleCard);
                BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_SuccessAttack);
            }
            else
            {
                BattlePanelManager.Instance.ShowNormalAttack();
                BackBarPanelManager.Instance.DisableAllCommandBG();
            }

            // Points come from the total damage dealt to the targets.
            m_CardInfo.Point = BattlePlayManager.Instance.GetAttackPoint(nDamage);
        }

        // The pass bonus is cleared once this action has used it.
        m_CardInfo.IncATKByPass = 0;
        m_CardInfo.IncATKBySkillPass = false;
        CardPanelManager.Instance.InitAttackCardCriticalATK();

        // Passing bLosing keeps line-push state after a successful attack made away from the FW
        // position. In that case InitLinePushCard returns before clearing anything.
        InitLinePushCard(bLosing, m_Owner.m_CurrentPosition);
        m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
    }


    /// <summary>
    /// パスボタンを押したときにターゲットを選ぶ
    /// </summary>
    public void PassBtnClick()
    {
        // Passing spends ATB, adds 20 spirits to the owner and sends the ball to the teammate with
        // the highest ATB.
        Debug.Log("PassBtnClick");
        BaseCommandClick();

        // AI用
        m_CardInfo.ActionStatus = ACTIONSTATUS.PASS;
        m_CardInfo.RemoveSKEffect(eSKEFFECT.SK_Eff_OneMoreAction);

        // ATBをリセットした後、ゲージ反映
        m_CardInfo.InitATB();
        UpdateATB();

        // スピリッツが増大
        m_Owner.BattleSpirits += 20;

        // Returns a teammate other than this card, or null if there is none.
        BattleCard ReceiveCard = CardPanelManager.Instance.GetHighestATBCard(m_Owner, this);

        if (ReceiveCard != null)
        {
            BattlePlayManager.Instance.PassReceiveCard = ReceiveCard;
            // When the ball arrives, EndBallMoveCardToCardByPass bounces the receiver. When the
            // move is done, EndBallPass applies the pass bonuses and restarts ATB.
            CardPanelManager.Instance.SetBallMove(this, ReceiveCard, new UITweener.OnFinished(EndBallMoveCardToCardByPass), EndBallPass);
        }

        if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass))
        {
            BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass);
        }

        // The card is marked as done before the screen is reset.
        SetActionOrderEnd();

        // 画面から見えなくする
        m_EnableEffect.gameObject.SetActive(false);

        // ラインプッシュされた選手がパスした（移動した）かどうか
        InitLinePushCard(false, m_Owner.m_CurrentPosition, true);

        BackBarPanelManager.Instance.DisableAllCommandBG();
        CardPanelManager.Instance.TargetListBackToOrigin();
        CardPanelManager.Instance.MoveOutCardsBackToOrigin();

        // Must run before IncATKByPass is cleared below, because GetIncATKByPass reads this card's
        // pass state.
        m_CardInfo.Point = BattlePlayManager.Instance.GetPassPoint(BattlePlayManager.Instance.GetIncATKByPass(m_CardInfo));

        // When the ball is moving, EndBallPass restarts ATB itself, so the zoom-out gets no
        // callback. When there is no receiver, ATB restarts on zoom-out.
        if (ReceiveCard != null)
        {
            BattleSceneManager.Instance.NormalZoomOut(null);
        }
        else
        {
            BattleSceneManager.Instance.NormalZoomOut(BattleSceneManager.Instance.ReStartATB);
        }

        m_CardInfo.IncATKByPass = 0;
        m_CardInfo.IncATKBySkillPass = false;
        m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
    }

    /// <summary>
    /// AI pass. A null receiver is replaced by GetValidSkillTargetCard. Unlike PassBtnClick, it
    /// does not reset ATB, end the action order, zoom or clear line-push state.
    /// </summary>
    public void AutoPlayPassBtnClick(BattleCard ReceiveCard)
    {
        Debug.Log("AutoPlayPassBtnClick");

        if (ReceiveCard == null)
        {
            ReceiveCard = CardPanelManager.Instance.GetValidSkillTargetCard(m_Owner, this);
        }

        // AI用
        m_CardInfo.ActionStatus = ACTIONSTATUS.PASS;
        m_CardInfo.RemoveSKEffect(eSKEFFECT.SK_Eff_OneMoreAction);

        m_Owner.BattleSpirits += 20;

        if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass))
        {
            BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass);
        }

        // The receiver is used without a null check. It is also flagged with IncATKBySkillPass so
        // it gets the skill-pass attack bonus.
        BattlePlayManager.Instance.PassReceiveCard = ReceiveCard;

        // パスの場合の受け取り手が相手協力者のパスで、能力アップを受けるかのフラグを立てる
        BattlePlayManager.Instance.PassReceiveCard.m_CardInfo.IncATKBySkillPass = true;

        CardPanelManager.Instance.SetBallMove(this, ReceiveCard, new UITweener.OnFinished(EndBallMoveCardToCardByPass), EndBallPass);

        // As in PassBtnClick, the point is computed before this card's pass bonus is cleared.
        m_CardInfo.Point = BattlePlayManager.Instance.GetPassPoint(BattlePlayManager.Instance.GetIncATKByPass(m_CardInfo));

        m_CardInfo.IncATKByPass = 0;
        m_CardInfo.IncATKBySkillPass = false;
        m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
    }

    /// <summary>
    /// スチールボタンを押したときにターゲット選手まで移動する
    /// </summary>
    public void StealBtnClick()
    {
        // Button path for a steal. It rebuilds the order and spends ATB before recording the
        // attacker and target leader.
        Debug.Log("StealBtnClick");
        BaseCommandClick();

        SWFPanelManager.Instance.m_bGreat = false;

        m_CardInfo.ActionStatus = ACTIONSTATUS.STEAL;
        m_CardInfo.RemoveSKEffect(eSKEFFECT.SK_Eff_OneMoreAction);

        m_CardInfo.InitATB();
        UpdateATB();

        BattleCard TargetLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
        BattlePanelManager.Instance.SetAttackAndTargetLeader(this, TargetLeaderCard);

        ExecuteSteal();
    }

    /// <summary>
    /// AI path for a steal. It hides the command panel but does not rebuild the order or reset ATB.
    /// </summary>
    public void AutoPlayStealBtnClick()
    {
        Debug.Log("AutoPlayStealBtnClick");
        SWFPanelManager.Instance.m_bGreat = false;

        CommandPanelManager.Instance.HideCommand();

        m_CardInfo.ActionStatus = ACTIONSTATUS.STEAL;
        m_CardInfo.RemoveSKEffect(eSKEFFECT.SK_Eff_OneMoreAction);

        BattleCard TargetLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
        BattlePanelManager.Instance.SetAttackAndTargetLeader(this, TargetLeaderCard);

        ExecuteSteal();
    }

    /// <summary>
    /// Mirror of ExecuteAttack. Targets take damage from this card's STEAL, and this card takes
    /// damage back from each target's ATK. On a win the ball goes to BattlePlayManager.AttackCard.
    /// </summary>
    private void ExecuteSteal()
    {
        if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Steal))
        {
            BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Steal);
        }

        BattleCard TargetLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
        // The target leader goes first here, the reverse of the argument order in ExecuteAttack.
        BattlePlayManager.Instance.SetCounter(TargetLeaderCard, this, false);		// カウンターアタック判定

        if (BattlePlayManager.Instance.CounterAttack == true)
        {
            CreateAboutAttackPassiveSkill();    // 攻撃対象になったカードに対してのパッシブスキル情報を管理

            BattlePanelManager.Instance.ShowSpecialCounterAttack(false);
            // Records that the steal was countered, for the line push that follows.
            BattlePlayManager.Instance.CounterByStealForLineMove = true;    // カウンターされたので、カウンターされた時のプッシュに使用
        }
        else
        {
            CreateAboutAttackPassiveSkill();    // 攻撃対象になったカードに対してのパッシブスキル情報を管理

            bool bConAttack = false;            // 属性ボーナスのログが一回だけ出るようにするためのbool
            bool bTgConAttack = false;          // 属性ボーナスのログが一回だけ出るようにするためのbool
            int nDamage = 0;                    // 総ダメージ
            int CrashPlayerDamage = 0;          // SWF後における、自分の受けた総ダメージ
            bool bLosing = false;
            BattleCard TgBattleCard = null;     // 選手に勝った時に、どの選手に勝ったかを保持してるカード
            m_CardInfo.InflictDamage = 0;
            // The per-target steps run in the same order as in ExecuteAttack, for the same
            // reasons: roll the critical, add damage to the target, log element bonuses, roll the
            // target's critical, add the counter damage.
            for (int Index = 0; Index < CardPanelManager.Instance.m_TargetObjectList.Count; Index++)
            {
                BattleCard TargetCard = CardPanelManager.Instance.m_TargetObjectList[Index].GetComponent<BattleCard>();
                SetCritical(TargetCard);
                // Called on the target, so the target's Damage receives this card's STEAL hit,
                // split by the target count.
                TargetCard.SetStealDamage(this, TargetCard, CardPanelManager.Instance.m_TargetObjectList.Count);

                eRESULT_ELEMENT ResultElement = BattlePlayManager.Instance.GetResultElement(m_CardInfo.data.CharInfo.Ch_Element, TargetCard.m_CardInfo.data.CharInfo.Ch_Element);
                if (ResultElement == eRESULT_ELEMENT.WIN && bConAttack == false)
                {
                    bConAttack = true;
                    BattleLogManager.Instance.CreateLog(m_Owner, eBATTLELOG.LOG_ElementBonus, 0, 0, 0);
                }

                ResultElement = BattlePlayManager.Instance.GetResultElement(TargetCard.m_CardInfo.data.CharInfo.Ch_Element, m_CardInfo.data.CharInfo.Ch_Element);
                if (ResultElement == eRESULT_ELEMENT.WIN && bTgConAttack == false)
                {
                    bTgConAttack = true;
                    BattleLogManager.Instance.CreateLog(TargetCard.m_Owner, eBATTLELOG.LOG_ElementBonus, 0, 0, 0);
                }

                TargetCard.SetCritical(this);
                int PrevDamage = Damage;
                // Adds this target's ATK-based counter hit to this card's Damage.
                SetDamageByAttack(this, TargetCard);
                nDamage += TargetCard.Damage;
                CrashPlayerDamage += Damage;

                // 連携で全員にダメージ等が出る時にはここで補正を入れていく
                TargetCard.m_CardInfo.InflictDamage = 0;
                m_CardInfo.InflictDamage += TargetCard.Damage;
                TargetCard.m_CardInfo.InflictDamage += Damage - PrevDamage;
            }

            // 対象になった人数分だけ攻撃を値が処理してるとき同時に減算されてるので、ここで最後に計算して反映させる
            // 尚、自分が死んでいる場合はこの処理は行われない、また相手が死んだ場合は等価交換攻撃になる、最低残り0.5を残す
            bool bSetSteal = false;
            // Same outcome rules as ExecuteAttack, with the same HP − 0.5 clamp on a mutual
            // knockout.
            for (int Index = 0; Index < CardPanelManager.Instance.m_TargetObjectList.Count; Index++)
            {
                BattleCard TargetCard = CardPanelManager.Instance.m_TargetObjectList[Index].GetComponent<BattleCard>();

                // 自分が死んでいるかどうか
                if (m_CardInfo.HP - Damage <= 0.0f && TargetCard.m_CardInfo.HP - TargetCard.Damage <= 0.0f)
                {
                    // 自分が死んでいて、相手がどの選手を倒したときのStealが高いか
                    if (TargetCard.Damage >= Damage && bSetSteal == false)
                    {
                        bSetSteal = true;
                        bLosing = true;
                        TgBattleCard = TargetCard;

                        Damage = (int)(m_CardInfo.HP - 0.5f);
                    }
                    else if(bSetSteal == false)
                    {
                        // 別の選手で等価交換攻撃になった時、選手がかぶらないように降ってくる選手がStealを選ぶ
                        bSetSteal = true;
                        BattlePlayManager.Instance.CounterByAttackSteal = true;
                        TargetCard.Damage = (int)(TargetCard.m_CardInfo.HP - 0.5f);
                    }
                }
                else if (bSetSteal == false && TargetCard.m_CardInfo.HP - TargetCard.Damage <= 0.0f)
                {
                    bLosing = true;
                    TgBattleCard = TargetCard;
                }
                else if (bSetSteal == false && m_CardInfo.HP - Damage <= 0.0f)
                {
                    BattlePlayManager.Instance.CounterByAttackSteal = true;
                }
            }

            SWFPanelManager.Instance.m_bGreat = bSetSteal ? true : false;
            if (BattlePlayManager.Instance.CounterByAttackSteal)
            {
                BattlePanelManager.Instance.ShowSpeicalCounterByAttackSteal();
            }
            else if (bLosing == true)
            {
                // A successful steal sets DefenseSuccess rather than AttackSuccess. It then moves
                // the ball to BattlePlayManager.AttackCard and stops that card's ball-holding
                // animation.
                BattlePlayManager.Instance.DefenseSuccess = true;
                BattlePanelManager.Instance.ShowSpecialAttackDefense(TgBattleCard);
                BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_SuccessAttack);

                // Stealの時は負けたときに、攻撃側にボールが移る
                BattlePlayManager.Instance.SetBallOwner(BattlePlayManager.Instance.AttackCard);
                BattlePlayManager.Instance.AttackCard.EnableBallOwnAnim(false);
            }
            else
            {
                BattlePanelManager.Instance.ShowNormalAttack();
                BackBarPanelManager.Instance.DisableAllCommandBG();
            }

            // Steal points come from the total damage dealt to the targets.
            m_CardInfo.Point = BattlePlayManager.Instance.GetStealPoint(nDamage);
        }

        m_CardInfo.IncATKByPass = 0;
        m_CardInfo.IncATKBySkillPass = false;
        // Unlike ExecuteAttack, line-push state is always cleared here.
        InitLinePushCard(false, m_Owner.m_CurrentPosition);
        m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
    }

    //　攻撃選手と攻撃対象選手に対してのパッシブスキルの有効するかどうか条件を確認して処理を作成

    private void CreateAboutAttackPassiveSkill()
    {
        // Fires the attack-time passives on both sides before damage is computed. The attacker's
        // AtAttackToMe passive gets a list holding only itself, and its AtAttackToYou passive gets
        // all targets, both with true. Each target's AtAttackedToMe passive gets that target, and
        // its AtAttackedToYou passive gets the attacker, both with false.
        if(BattleSkillManager.Instance.IsValidAtAttackPassiveSkill(m_CardInfo))
        {
            // One list is shared by both attacker passives and cleared before each is filled.
            List<Card> CardList = new List<Card>();
            if(BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAttackToMe))
            {
                CardList.Clear();
                CardList.Add(m_CardInfo);
                BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, CardList, eSKCONDITION.SK_Con_AtAttackToMe, true);
            }

            if(BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAttackToYou))
            {
                CardList.Clear();
                for (int Index = 0; Index < CardPanelManager.Instance.m_TargetObjectList.Count; Index++)
                {
                    CardList.Add(CardPanelManager.Instance.m_TargetObjectList[Index].GetComponent<BattleCard>().m_CardInfo);
                }
                BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, CardList, eSKCONDITION.SK_Con_AtAttackToYou, true);
            }
        }

        // 攻撃対象になった選手に対しての処理
        for (int Index = 0; Index < CardPanelManager.Instance.m_TargetObjectList.Count; Index++)
        {
            // Each target is checked on its own, so only targets whose attacked-passive is valid
            // create entries.
            Card TargetCard = CardPanelManager.Instance.m_TargetObjectList[Index].GetComponent<BattleCard>().m_CardInfo;
            if (BattleSkillManager.Instance.IsValidAtAttackedPassiveSkill(TargetCard))
            {
                List<Card> CardList = new List<Card>();
                if(BattleSkillManager.Instance.IsHavePassiveSkill(TargetCard, eSKCONDITION.SK_Con_AtAttackedToMe))
                {
                    CardList.Clear();
                    CardList.Add(TargetCard);
                    BattleSkillManager.Instance.CreateTimingPassiveSkill(TargetCard, CardList, eSKCONDITION.SK_Con_AtAttackedToMe, false);
                }

                if(BattleSkillManager.Instance.IsHavePassiveSkill(TargetCard, eSKCONDITION.SK_Con_AtAttackedToYou))
                {
                    CardList.Clear();
                    CardList.Add(m_CardInfo);
                    BattleSkillManager.Instance.CreateTimingPassiveSkill(TargetCard, CardList, eSKCONDITION.SK_Con_AtAttackedToYou, false);
                }
            }
        }
    }

    /// <summary>
    /// ブロックボタンを押したときにATBが減る
    /// </summary>
    public void BlockBtnClick()
    {
        // Blocking lowers the ball holder's ATB, resets this card's ATB and puts the screen back.
        // The turn then goes back to the ATB flow on zoom-out.
        Debug.Log("BlockBtnClick");
        BaseCommandClick();

        m_CardInfo.ActionStatus = ACTIONSTATUS.BLOCK;
        m_CardInfo.RemoveSKEffect(eSKEFFECT.SK_Eff_OneMoreAction);

        // The ball holder's ATB is cut before this card's own ATB is reset.
        CardPanelManager.Instance.SetDecBallOwnCardATBByBlock(this);

        m_CardInfo.InitATB();
        UpdateATB();

        SetActionOrderEnd();
        // A line-push card leaves the screen here, while any other card goes back to its stored
        // origin.
        BackToOrigin();

        BackBarPanelManager.Instance.DisableAllCommandBG();
        CardPanelManager.Instance.TargetListBackToOrigin();
        CardPanelManager.Instance.MoveOutCardsBackToOrigin();

        BattleSceneManager.Instance.NormalZoomOut(BattleSceneManager.Instance.ReStartATB);

        InitLinePushCard(false, m_Owner.m_CurrentPosition);
        m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
        // Finally, the status is reset to NONE, clearing every flag.
        m_CardInfo.m_Status = CARDSTATUS.NONE;
    }

    /// <summary>
    /// スキルボタンを押したとき、スキル効果を発動する
    /// </summary>
    public void SkillBtnClick()
    {
        // The skill comes from the character's main skill ID.
        Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(m_CardInfo.data.CharInfo.Skill_Main_ID);

        // 自分の選手の場合のみスキル情報を出す
        if (m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
        {
            // With auto-play on, the user's skill fires without the confirmation popup. Otherwise
            // the popup shows the skill, its level and the card level, and ActiveSkillOkBtnClick
            // runs only when confirmed.
            if (BattleAutoAIManager.Instance.m_EnableAuto == true)
            {
                ActiveSkillOkBtnClick();
            }
            else
            {
                PopupPanelManager.Instance.ShowSkillInfoUsePopup();
                PopupPanelManager.Instance.TransformSkillInfoUse.GetComponent<SkillInfoPopupBehaviour>().Open(
                    SkillData, (byte)m_CardInfo.data.MainSkLv, m_CardInfo.data.Lv, null, ActiveSkillOkBtnClick, true);
            }
        }
        else
        {
            // Rival cards always fire their skill directly.
            ActiveSkillOkBtnClick();
        }
    }

    /// <summary>
    /// シュートを押した時
    /// </summary>
    public void ShootBtnClick()
    {
        // Button path for a shot. It rebuilds the order and spends ATB, fires the shoot passive,
        // checks for a counter and then resolves the shot.
        Debug.Log("ShootBtnClick");
        BaseCommandClick();

        m_CardInfo.ActionStatus = ACTIONSTATUS.SHOOT;
        m_CardInfo.RemoveSKEffect(eSKEFFECT.SK_Eff_OneMoreAction);

        m_CardInfo.InitATB();
        UpdateATB();

        if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Shoot))
        {
            BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Shoot);
        }

        // The defending side is found from the ball holder's owner, not from this card's owner.
        User EnemyUser = BattlePlayManager.Instance.GetEnemyUser(BattlePlayManager.Instance.BallOwnCard.m_Owner);

        BattleCard TargetLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
        // SetCounter receives the target leader before the keeper fallback below, so it can
        // receive null.
        BattlePlayManager.Instance.SetCounter(this, TargetLeaderCard, true);		// カウンターアタック判定

        // 相手がDETAILポジションの何も居なかったら、GKを検索する
        if (TargetLeaderCard == null)
        {
            // With no target in the lane, the opposing keeper becomes the leader that
            // ExecuteShootSuccess needs.
            TargetLeaderCard = CardPanelManager.Instance.GetGKBattleCard(EnemyUser);
        }

        if (BattlePlayManager.Instance.CounterAttack == true)
        {
            BattlePanelManager.Instance.ShowSpecialCounterAttack(true);
        }
        else
        {
            ExecuteShootSuccess(TargetLeaderCard);
        }

        m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
    }

    /// <summary>
    /// AI version of ShootBtnClick. It hides the command panel instead of rebuilding the action
    /// order, and otherwise follows the same steps.
    /// </summary>
    public void AutoPlayShootBtnClick()
    {
        Debug.Log("AutoPlayShootBtnClick");

        CommandPanelManager.Instance.HideCommand();
        m_CardInfo.ActionStatus = ACTIONSTATUS.SHOOT;
        m_CardInfo.RemoveSKEffect(eSKEFFECT.SK_Eff_OneMoreAction);

        m_CardInfo.InitATB();
        UpdateATB();

        if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Shoot))
        {
            BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Shoot);
        }

        User EnemyUser = BattlePlayManager.Instance.GetEnemyUser(BattlePlayManager.Instance.BallOwnCard.m_Owner);

        BattleCard TargetLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
        BattlePlayManager.Instance.SetCounter(this, TargetLeaderCard, true);		// カウンターアタック判定

        // 相手がDETAILポジションの何も居なかったら、GKを検索する
        if (TargetLeaderCard == null)
        {
            TargetLeaderCard = CardPanelManager.Instance.GetGKBattleCard(EnemyUser);
        }

        if (BattlePlayManager.Instance.CounterAttack == true)
        {
            BattlePanelManager.Instance.ShowSpecialCounterAttack(true);
        }
        else
        {
            ExecuteShootSuccess(TargetLeaderCard);
        }

        m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
    }

    /// <summary>
    /// Shot started by a skill. It does not touch ATB, the extra-action effect or the command
    /// panel, and otherwise follows the same counter check and resolution.
    /// </summary>
    public void PlayShootBtnClickBySkill()
    {
        Debug.Log("PlayShootBtnClickBySkill");

        m_CardInfo.ActionStatus = ACTIONSTATUS.SHOOT;

        if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Shoot))
        {
            BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Shoot);
        }

        User EnemyUser = BattlePlayManager.Instance.GetEnemyUser(BattlePlayManager.Instance.BallOwnCard.m_Owner);

        BattleCard TargetLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
        BattlePlayManager.Instance.SetCounter(this, TargetLeaderCard, true);		// カウンターアタック判定

        // 相手がDETAILポジションの何も居なかったら、GKを検索する
        if (TargetLeaderCard == null)
        {
            TargetLeaderCard = CardPanelManager.Instance.GetGKBattleCard(EnemyUser);
        }

        if (BattlePlayManager.Instance.CounterAttack == true)
        {
            BattlePanelManager.Instance.ShowSpecialCounterAttack(true);
        }
        else
        {
            ExecuteShootSuccess(TargetLeaderCard);
        }

        m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
    }

    /// <summary>
    /// Resolves a shot that was not countered. Only the shooter deals damage, with no counter
    /// damage back. A goal is scored when a targeted keeper would drop to 0, when the opposing
    /// keeper is already down, or when there are no targets.
    /// </summary>
    private void ExecuteShootSuccess(BattleCard TargetLeaderCard)
    {
        // ShootSuccess is set before any damage is worked out. AttackSuccess below holds whether
        // the shot became a goal.
        BattlePlayManager.Instance.ShootSuccess = true;

        m_CardInfo.ActionStatus = ACTIONSTATUS.SHOOT;
        m_CardInfo.RemoveSKEffect(eSKEFFECT.SK_Eff_OneMoreAction);

        // Same attack-time passive handling as CreateAboutAttackPassiveSkill, done inline here.
        if (BattleSkillManager.Instance.IsValidAtAttackPassiveSkill(m_CardInfo))
        {
            List<Card> CardList = new List<Card>();
            if(BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAttackToMe))
            {
                CardList.Clear();
                CardList.Add(m_CardInfo);
                BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, CardList, eSKCONDITION.SK_Con_AtAttackToMe, true);
            }

            if(BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAttackToYou))
            {
                CardList.Clear();
                for (int Index = 0; Index < CardPanelManager.Instance.m_TargetObjectList.Count; Index++)
                {
                    CardList.Add(CardPanelManager.Instance.m_TargetObjectList[Index].GetComponent<BattleCard>().m_CardInfo);
                }
                BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, CardList, eSKCONDITION.SK_Con_AtAttackToYou, true);
            }
        }

        for (int Index = 0; Index < CardPanelManager.Instance.m_TargetObjectList.Count; Index++)
        {
            Card TargetCard = CardPanelManager.Instance.m_TargetObjectList[Index].GetComponent<BattleCard>().m_CardInfo;
            if (BattleSkillManager.Instance.IsValidAtAttackedPassiveSkill(TargetCard))
            {
                List<Card> CardList = new List<Card>();
                if(BattleSkillManager.Instance.IsHavePassiveSkill(TargetCard, eSKCONDITION.SK_Con_AtAttackedToMe))
                {
                    CardList.Clear();
                    CardList.Add(TargetCard);
                    BattleSkillManager.Instance.CreateTimingPassiveSkill(TargetCard, CardList, eSKCONDITION.SK_Con_AtAttackedToMe, false);
                }

                if(BattleSkillManager.Instance.IsHavePassiveSkill(TargetCard, eSKCONDITION.SK_Con_AtAttackedToYou))
                {
                    CardList.Clear();
                    CardList.Add(m_CardInfo);
                    BattleSkillManager.Instance.CreateTimingPassiveSkill(TargetCard, CardList, eSKCONDITION.SK_Con_AtAttackedToYou, false);
                }
            }
        }

        bool bConAttack = false;            // 属性ボーナスのログが一回だけ出るようにするためのbool
        int TotalDamage = 0;      // SWF移動前の攻撃側の合計ダメージ
        bool bSetGK = false;                // シュートに対してGKが勝負を決めたかどうか

        m_CardInfo.InflictDamage = 0;
        for (int Index = 0; Index < CardPanelManager.Instance.m_TargetObjectList.Count; Index++)
        {
            BattleCard TargetCard = CardPanelManager.Instance.m_TargetObjectList[Index].GetComponent<BattleCard>();
            // The critical is rolled right before SetShootDamage, which reads the fresh
            // CriticalAtk.
            SetCritical(TargetCard);
            // Called on the target. A keeper target takes 50% more, as worked through in
            // SetShootDamage.
            TargetCard.SetShootDamage(this, TargetCard, CardPanelManager.Instance.m_TargetObjectList.Count);

            eRESULT_ELEMENT ResultElement = BattlePlayManager.Instance.GetResultElement(m_CardInfo.data.CharInfo.Ch_Element, TargetCard.m_CardInfo.data.CharInfo.Ch_Element);
            if (ResultElement == eRESULT_ELEMENT.WIN && bConAttack == false)
            {
                bConAttack = true;
                BattleLogManager.Instance.CreateLog(m_Owner, eBATTLELOG.LOG_ElementBonus, 0, 0, 0);
            }

            // Only the shooter's element-bonus log is written, because the targets do not hit back
            // on a shot.
            TotalDamage += TargetCard.Damage;
            m_CardInfo.InflictDamage += TargetCard.Damage;

            // Example: a keeper with 200 HP and 250 pending damage would drop to 0, so this counts
            // as a goal.
            if (TargetCard.IsGK() && TargetCard.m_CardInfo.HP - TargetCard.Damage <= 0.0f)
            {
                bSetGK = true;
            }
        }

        // TargetLeaderCard must not be null at this point, because its owner is used to find the
        // keeper in formation slot 0.
        Card TargetLeader = TargetLeaderCard.m_Owner.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK, 0);
        if (TargetLeader.IsDie() || TargetLeader.IsBlackOut() ||CardPanelManager.Instance.m_TargetObjectList.Count == 0 )
        {
            bSetGK = true;
        }

        BattlePlayManager.Instance.AttackSuccess = bSetGK;

        // 得点計算
        BackBarPanelManager.Instance.DisableAllCommandBG();
        // The shoot point is set first. The goal point replaces it when the shot scores.
        m_CardInfo.Point = BattlePlayManager.Instance.GetShootPoint(TotalDamage);
        if (bSetGK)
        {
            m_CardInfo.Point = BattlePlayManager.Instance.GetGoalPoint(TotalDamage);
        }

        CardPanelManager.Instance.InitAttackCardCriticalATK();
        // The shoot pose tween ends in CardPanelManager.EndShootMove, which carries the flow on
        // from here.
        SetShootMove(CardPanelManager.Instance.EndShootMove);

        m_CardInfo.IncATKByPass = 0;
        m_CardInfo.IncATKBySkillPass = false;
        m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
    }

    /// <summary>
    /// 待機ボタンを押したとき、ATBが半分下がる
    /// </summary>
    public void WaitBtnClick(bool bZoom = true, bool bDisableBG = true)
    {
        // Waiting halves ATB through CardPanelManager and puts the screen back.
        Debug.Log("WaitBtnClick");
        BaseCommandClick();

        m_CardInfo.ActionStatus = ACTIONSTATUS.WAIT;
        m_CardInfo.RemoveSKEffect(eSKEFFECT.SK_Eff_OneMoreAction);

        CardPanelManager.Instance.SetHalfATBByWait(this);

        SetActionOrderEnd();
        BackToOrigin();
        // The flags let a caller keep the command background. With bZoom false, nothing here calls
        // ReStartATB.
        if (bDisableBG)
        {
            BackBarPanelManager.Instance.DisableAllCommandBG();
        }
        CardPanelManager.Instance.TargetListBackToOrigin();
        CardPanelManager.Instance.MoveOutCardsBackToOrigin();
        if (bZoom)
        {
            BattleSceneManager.Instance.NormalZoomOut(BattleSceneManager.Instance.ReStartATB);
        }

        InitLinePushCard(false, m_Owner.m_CurrentPosition);
        m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
    }

    /// <summary>
    /// Long pass: spends ATB and fires the normal pass passive. The card then goes into the
    /// long-pass pose, which ends in CardPanelManager.EndLongPassMove. No point is set here.
    /// </summary>
    public void LongPassBtnClick()
    {
        Debug.Log("LongPassBtnClick");
        BaseCommandClick();

        m_CardInfo.ActionStatus = ACTIONSTATUS.LONGPASS;
        m_CardInfo.RemoveSKEffect(eSKEFFECT.SK_Eff_OneMoreAction);

        m_CardInfo.InitATB();
        UpdateATB();

        CardPanelManager.Instance.InitAttackCardCriticalATK();

        if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass))
        {
            BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass);
        }

        BackBarPanelManager.Instance.DisableAllCommandBG();
        SetLongPassMove(CardPanelManager.Instance.EndLongPassMove);

        m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
    }

    /// <summary>
    /// AI version of LongPassBtnClick. It hides the command panel and does not rebuild the order or
    /// reset ATB.
    /// </summary>
    public void AutoPlayLongPassBtnClick()
    {
        Debug.Log("AutoPlayLongPassBtnClick");

        CommandPanelManager.Instance.HideCommand();

        m_CardInfo.ActionStatus = ACTIONSTATUS.LONGPASS;
        m_CardInfo.RemoveSKEffect(eSKEFFECT.SK_Eff_OneMoreAction);

        BackBarPanelManager.Instance.DisableAllCommandBG();

        CardPanelManager.Instance.InitAttackCardCriticalATK();

        if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass))
        {
            BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass);
        }

        SetLongPassMove(CardPanelManager.Instance.EndLongPassMove);

        m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
    }

    /// <summary>
    /// A long pass is allowed only when this card's side holds the ball, the card is a keeper and
    /// the side is not at the FW position.
    /// </summary>
    public bool VaildLongPass()
    {
        if (m_Owner != BattlePlayManager.Instance.BallOwnCard.m_Owner)
        {
            return false;
        }

        if (IsGK() == false)
        {
            return false;
        }

        if (m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Kick-off pass. It stops the intro clip if the intro state is present and boosts the ATB of
    /// the ball holder's CENTER card by the pass amount from this card. It then shows the command
    /// background, whose end callback starts the EndKickOff chain.
    /// </summary>
    public void KickOffPassBtnClick()
    {
        Debug.Log("KickOffPassBtnClick");
        BaseCommandClick();

        m_CardInfo.ActionStatus = ACTIONSTATUS.PASS;
        if (BattleSceneManager.Instance.GetComponent<BattleState_Intro>() != null)
        {
            BattleSceneManager.Instance.GetComponent<BattleState_Intro>().PlayStopKickOffMovieClip();
        }
        // The bonus goes to the CENTER card on the ball holder's side, which can be a different
        // card from this one.
        BattleCard ActionCard = CardPanelManager.Instance.GetBattleCard(BattlePlayManager.Instance.BallOwnCard.m_Owner, eDETAILPOS.CENTER);
        ActionCard.m_CardInfo.IncATBByPass(BattlePlayManager.Instance.GetIncAGByPass(m_CardInfo));
        ActionCard.UpdateATB();

        BackBarPanelManager.Instance.EnableCommandBG(BattlePlayManager.Instance.BallOwnCard.m_Owner, false, BattlePlayManager.Instance.BallOwnCard.m_CardInfo.data.CharInfo.Ch_ID, EndKickOff);

        CardPanelManager.Instance.HideKickOffCard(BattlePlayManager.Instance.BallOwnCard);

        BattlePlayManager.Instance.SetBallOwnerByKickOffPass();
        m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
    }

    /// <summary>
    /// Hides the command art, then zooms out. When the zoom-out ends, EndKickOffZoomOut moves the
    /// scene to the start state.
    /// </summary>
    private void EndKickOff(UITweener tween)
    {
        BackBarPanelManager.Instance.HideCommandCardTexture();

        BattleSceneManager.Instance.NormalZoomOut(EndKickOffZoomOut);
    }

    private void EndKickOffZoomOut(UITweener tween)
    {
        BattlePanelManager.Instance.EnableZoomEffect(false);
        BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_START);
    }

    /// <summary>
    /// A line-push card leaves 800 units off screen from where it is now (down for the user, up for
    /// the rival) in 0.15 s. Any other card tweens back to the stored origin position and scale in
    /// 0.2 s.
    /// </summary>
    public void BackToOrigin()
    {
        if (LinePush == true)
        {
            float CardUp = m_Owner == Singleton<BattleInfo>.Instance.UserPlayer ? -c_fLinePushOutDistance : c_fLinePushOutDistance;
            Vector3 ToPos = m_transform.localPosition + (Vector3.up * CardUp);
            TweenPosition.Begin(gameObject, c_fMoveTime, ToPos).method = UITweener.Method.EaseInOut;
        }
        else
        {
            TweenPosition.Begin(gameObject, c_fAttackMoveTime, m_OriginPos).method = UITweener.Method.EaseInOut;
            TweenScale.Begin(gameObject, c_fAttackMoveTime, m_OriginScale).method = UITweener.Method.EaseInOut;
        }

        // ハイライトを消す
        m_EnableEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Always uses the line-push exit, whatever LinePush is set to.
    /// </summary>
    public void BackToOriginLinePush()
    {
        float CardUp = m_Owner == Singleton<BattleInfo>.Instance.UserPlayer ? -c_fLinePushOutDistance : c_fLinePushOutDistance;
        Vector3 ToPos = m_transform.localPosition + (Vector3.up * CardUp);
        TweenPosition.Begin(gameObject, c_fMoveTime, ToPos).method = UITweener.Method.EaseInOut;
    }

    /// <summary>
    /// Keeps x and z and sets y outright to -500 for the user or +500 for the rival, so calling it
    /// again does not move the card further.
    /// </summary>
    public void MoveOutTarget()
    {
        float CardDown = m_Owner == Singleton<BattleInfo>.Instance.UserPlayer ? c_fMoveOutPosY : -c_fMoveOutPosY;
        Vector3 OriginPos = (Vector3.right * m_transform.localPosition.x) + (Vector3.up * CardDown) + (Vector3.forward * m_transform.localPosition.z);
        TweenPosition.Begin(gameObject, c_fMoveOutTime, OriginPos);
    }

    /// <summary>
    /// Marks the turn as over and turns off clicks, which removes any target or skill click set
    /// earlier.
    /// </summary>
    public void SetActionOrderEnd()
    {
        m_CardInfo.m_Status |= CARDSTATUS.ACTIONEND;

        m_BtnMsg.enabled = false;
    }

    public void SetTargetEnd()
    {
        m_CardInfo.m_Status |= CARDSTATUS.TARGETEND;
    }
    #region 攻撃処理ステップ
    /// <summary>
    /// ターゲットになった時の処理
    /// </summary>
    public void SetTargetEffect()
    {
        // The shake is skipped during a counter attack.
        if (BattlePlayManager.Instance.CounterAttack == false)
        {
            m_CShake.enabled = true;
            m_CShake.StartShake(c_fShake);
        }
    }
    #endregion 攻撃処理ステップ

    /// <summary>
    /// プレスしたときに表示する処理
    /// </summary>
    private void OnPress(bool isPressed)
    {
        // Press handler that shows the card info popup. It does nothing in the tutorial, while ATB
        // is running, during skill target selection, while the goal animation plays or after the
        // stage has ended.
        if (TutorialManager.CreateInstance == true)
        {
            return;
        }

        if( CardPanelManager.Instance.StopATB == false )
        {
            return;
        }

        if (CardPanelManager.Instance.SelectSkillTarget == true)
        {
            return;
        }

        if ( BattleSceneManager.Instance.ShowGoalSWF )
        {
            return;
        }

        if (BattleSceneManager.Instance.m_CurrentBattleState == eSTATE_BATTLESCENE.STATE_STAGEEND)
        {
            return;
        }

        // A press opens the info popup for this card, if a card is bound.
        if (isPressed)
        {
            if (m_CardInfo == null)
            {
                return;
            }

            // BattleCardInfoを見るとき、翻訳がされるように
            PopupPanelManager.Instance.ShowBattleCardInfoPopup(true);
            PopupPanelManager.Instance.TransformBattleCardInfo.GetComponent<BattleCardInfoPopup>().ShowBattleCardInfo(m_CardInfo);
        }
        else if (isPressed == false && PopupPanelManager.Instance.IsShowSkillInfo() == true)
        {
            // On release, the info popup is hidden only while IsShowSkillInfo reports true.
            PopupPanelManager.Instance.TransformBattleCardInfo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 行動順のターゲットになれるかどうか
    /// </summary>
    /// <param name="ActionCard">ActionCard</param>
    /// <param name="nProbability">nProbability</param>
    /// <returns>TRUE or FALSE</returns>
    public bool IsValidTarget(BattleCard ActionCard, int nProbability)
    {
        // A card is a valid target when it is in the same lane or in the next one, by enum value.
        // Lanes 1 and 2 pass, and lanes 0 and 2 give a difference of 2 and fail.
        if (ActionCard.m_eDetailPos == m_eDetailPos)
        {
            return true;
        }
        else
        {
            int nDifference = Mathf.Abs((int)ActionCard.m_eDetailPos - (int)m_eDetailPos);
            if (nDifference > 1)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 選手が誰でもターゲットになった時に、移動できるか
    /// </summary>
    public bool IsValidTarget()
    {
        // Delegates to the Card's own target check.
        if (m_CardInfo.IsValidTarget() == false)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Posを合わせる
    /// </summary>
    public bool IsFindSamePosTarget(BattleCard ActionCard)
    {
        // True only when both cards are in exactly the same lane.
        if (ActionCard.m_eDetailPos == m_eDetailPos)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// VALIDTARGET is OR-ed in. SetDisableTarget removes it and IsEnableTarget reads it.
    /// </summary>
    public void SetEnableTarget()
    {
        m_CardInfo.m_Status |= CARDSTATUS.VALIDTARGET;
    }

    public bool IsEnableTarget()
    {
        if ((m_CardInfo.m_Status & CARDSTATUS.VALIDTARGET) == CARDSTATUS.VALIDTARGET)
        {
            return true;
        }
        return false;
    }

    public void SetEnableTargetEffect()
    {
        // Clicks on this card now go to TargetCardClick.
        m_BtnMsg.enabled = true;
        m_BtnMsg.functionName = "TargetCardClick";

        // Any pending rewind is cancelled before the marker is shown again, so two timers never
        // overlap.
        if (IsInvoking("RewindEnableTargetEffect") == true)
        {
            CancelInvoke("RewindEnableTargetEffect");
        }

        m_SprAnimInstant.gameObject.SetActive(true);
        m_SprAnimInstant.Show();
    }

    /// <summary>
    /// 発動できるスキル効果を持っている時に、光るエフェクトを表示する
    /// 全パターンの条件を入れてある
    /// </summary>
    public void SetEnableSkill()
    {
        // 自分の選手以外はスキルON状態にしない
        if (m_Owner != Singleton<BattleInfo>.Instance.UserPlayer)
        {
            return;
        }

        // Returns early unless the card is the user's, has a main skill, has enough spirits, has
        // skill ATB ready and meets the skill's activation condition.
        Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(this.m_CardInfo.data.CharInfo.Skill_Main_ID);
        if (SkillData == null)
        {
            return;
        }

        // スピリッツが足りているか
        if (IsValidSkillSpirits() == false)
        {
            return;
        }

        if (m_CardInfo.IsValidSkillATB() == false)
        {
            return;
        }

        if (BattleSkillManager.Instance.IsValidActiveCondition(SkillData, this) == false)
        {
            return;
        }

        // When everything passes, clicks go to ActiveSkillCardClick and the skill glow is shown.
        m_BtnMsg.enabled = true;
        m_BtnMsg.functionName = "ActiveSkillCardClick";
        m_EnableEffect.gameObject.SetActive(true);
    }

    public void SetDisableTargetEffect()
    {
        // Turns off clicks, hides the marker and stops the pending rewind. Stopping the rewind
        // ends the TargetEffect loop.
        m_BtnMsg.enabled = false;

        m_SprAnimInstant.gameObject.SetActive(false);

        if (IsInvoking("RewindEnableTargetEffect") == true)
        {
            CancelInvoke("RewindEnableTargetEffect");
        }
    }

    /// <summary>
    /// The null check lets SetCardInfo call this before any card has been bound.
    /// </summary>
    public void SetDisableTarget()
    {
        if (m_CardInfo != null)
        {
            m_CardInfo.m_Status &= ~(CARDSTATUS.VALIDTARGET);
        }
    }

    private void TargetCardClick(GameObject CardObject)
    {
        // The click acts only during skill target selection. Either way, clicks are then turned
        // off.
        if (CardPanelManager.Instance.SelectSkillTarget == true)
        {
            SkillTargetSelectClick(CardObject);
        }

        m_BtnMsg.enabled = false;
    }

    /// <summary>
    /// スキルのターゲット選択時の処理
    /// </summary>
    private void SkillTargetSelectClick(GameObject TargetObject)
    {
        // The skill belongs to the card CardPanelManager holds as the acting card, not to this
        // card, which is the chosen target.
        BattleCard ActionCard = CardPanelManager.Instance.m_BattleActionCard;

        Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(ActionCard.m_CardInfo.data.CharInfo.Skill_Main_ID);

        // The skill is created with only this card in its target list.
        List<Card> TargetCardList = new List<Card>();
        TargetCardList.Add(this.m_CardInfo);

        BattleSkillManager.Instance.CreateBattleActiveSkillTarget(ActionCard, SkillData, ActionCard.m_Owner, TargetCardList);

        SkillPanelManager.Instance.StartSkillEffect();

        // リモンコン1つで発動するため、中で両方解除している
        CardPanelManager.Instance.SetDisableTargetEffect(Singleton<BattleInfo>.Instance.UserPlayer);
        // Target markers are cleared on both sides at once.
        CardPanelManager.Instance.SetDisableTargetEffect(Singleton<BattleInfo>.Instance.RivalPlayer);

        // The chosen target is stored, and TargetSkillEndZoomOutAction clears it again.
        CardPanelManager.Instance.SkillTargetCard = TargetObject.GetComponent<BattleCard>();

        // 発動後に勝手にプレイされるスキルが発動できるかの判定のために、スキル内部で持っている情報を更新しておく
        SK_Con_Base SkillBase = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(SkillData, ActionCard);
        // A skill that auto-plays after activation is run ahead of time here, so its internal
        // state is up to date.
        if (SkillBase != null)
        {
            SkillBase.ExecuteAutoPlayByActiveSkill(ActionCard);
        }

        // Healing skills raise the owner's ActiveIncHPSkillCount.
        if (BattleSkillManager.Instance.IsActiveIncHPSkill(SkillData))
        {
            m_Owner.ActiveIncHPSkillCount++;
        }
    }
    #region HPバー表示・非表示・更新処理 過去バージョンではいらないかも

    /// <summary>
    /// HPの数値を反映するだけの初期設定用の関数
    /// </summary>
    public void InitUpdateHP()
    {
        // Removes any smoothing component left from an earlier animation, so it cannot overwrite
        // the values set directly below.
        CSmoothDecreaseUISlider SmoothDecComp = m_SliderHP.GetComponent<CSmoothDecreaseUISlider>();
        if (SmoothDecComp != null)
        {
            Destroy(SmoothDecComp);
        }

        CSmoothIncreaseUISlider SmoothIncComp = m_SliderHP.GetComponent<CSmoothIncreaseUISlider>();
        if (SmoothIncComp != null)
        {
            Destroy(SmoothIncComp);
        }

        m_SliderHPSprite.gameObject.SetActive(true);
        // HP at or below 0 forces an empty bar. The red layer is then set to match, so no strip
        // shows on setup.
        m_SliderHP.sliderValue = UIUtil.GetSlicedProgressBarValue(m_SliderHP.transform, m_fFullGageSize, m_CardInfo.HP, m_CardInfo.MaxHP);
        if (m_CardInfo.HP <= 0.0f)
        {
            m_SliderHP.sliderValue = 0.0f;
        }
        m_SliderHPRed.sliderValue = m_SliderHP.sliderValue;

        if (m_CardInfo.HP <= 0.0f)
        {
            // A dead card gets InitUpdateStatus and SetStatusGK as callbacks. Its InflictDamage is
            // cleared so no recovery happens afterwards.
            m_CardInfo.SetDead(InitUpdateStatus, SetStatusGK);
            m_CardInfo.InflictDamage = 0;
        }

        // The label rounds up, so 0.4 HP shows as 1.
        m_LabelHP.text = ((int)Mathf.Ceil(m_CardInfo.HP)).ToString();

        UpdateStatus();
        SetStatusGK();

        // The keeper's red flash is switched only when the state changes, checked through whether
        // the red layer's TweenAlpha is running.
        if (m_bIsGK)
        {
            float fRate = m_CardInfo.HP / m_CardInfo.MaxHP;
            // GK専 HP表示赤フラッシュ
            if (fRate > 0.0f && fRate <= c_fHPRedFlashRate && m_SliderHPRedSprite.GetComponent<TweenAlpha>().enabled == false)
            {
                SetEnableHPRedFlash(true);
            }
            else if (fRate > c_fHPRedFlashRate && m_SliderHPRedSprite.GetComponent<TweenAlpha>().enabled == true)
            {
                SetEnableHPRedFlash(false);
            }
        }

    }

    /// <summary>
    /// HPの数値反映したいタイミングで呼び出す処理
    /// </summary>
    public void UpdateHP(int nDecHP = 0, bool bShowLabel = true, Action EndActionDecrease = null)
    {
        // The bar's value before the change is where the red layer starts its animation.
        float PreValue = m_SliderHP.sliderValue;

        m_SliderHP.sliderValue = UIUtil.GetSlicedProgressBarValue(m_SliderHP.transform, m_fFullGageSize, m_CardInfo.HP, m_CardInfo.MaxHP);
        if (m_CardInfo.HP <= 0.0f)
        {
            m_SliderHP.sliderValue = 0.0f;
        }

        // A card that has died skips the red animation, and both layers snap to empty.
        // EndActionDecrease is not called on this path.
        if (m_CardInfo.HP <= 0.0f)
        {
            // ダメージが被反映されているが、現在の状態がHP割合より多い
            // 状態の確認をこちらで行わないと、赤いゲージのタイミングが合わなくなる
            m_CardInfo.SetDead(InitUpdateStatus, SetStatusGK);

            m_SliderHPRed.sliderValue = m_SliderHP.sliderValue;
            SetStatusGK();

            m_CardInfo.InflictDamage = 0;
        }
        else
        {
            float CurRate = m_SliderHP.sliderValue;
            // The red layer eases from the old value to the new one over 0.5 s, then calls the
            // given end action. DecreaseHPByDamage uses this to start the recovery step.
            CSmoothDecreaseUISlider Smooth = (CSmoothDecreaseUISlider)m_SliderHPRed.gameObject.AddComponent("CSmoothDecreaseUISlider");
            Smooth.SetParam(PreValue, CurRate, c_fSliderDecTime, 0f);
            Smooth.SetEndAction(null, EndActionDecrease);
        }

        m_LabelHP.text = ((int)Mathf.Ceil(m_CardInfo.HP)).ToString();

        // リセット→開始を入れないと、次動きを開始しない時まで動き続けてしまう（2013)
        if (AttackedCritical == true && bShowLabel == true && nDecHP != 0)
        {
            m_ParentDamageCritical.gameObject.SetActive(true);
            m_LabelDamageCritical.text = nDecHP.ToString();
            // Each Play(true) followed by Reset restarts the pop-up tween from its start, even if
            // it was already running.
            m_LabelDamageCritical.GetComponent<TweenPosition>().Play(true);
            m_LabelDamageCritical.GetComponent<TweenPosition>().Reset();
            m_LabelDamageCritical.GetComponent<TweenAlpha>().Play(true);
            m_LabelDamageCritical.GetComponent<TweenAlpha>().Reset();
            m_LabelDamageCritical.GetComponent<TweenAlpha>().onFinished = EndDamageCritical;

            m_SprAnimCriticalTxt.GetComponent<TweenPosition>().Play(true);
            m_SprAnimCriticalTxt.GetComponent<TweenPosition>().Reset();
            m_SprAnimCriticalTxt.GetComponent<TweenAlpha>().Play(true);
            m_SprAnimCriticalTxt.GetComponent<TweenAlpha>().Reset();
            m_SprAnimCriticalTxt.Reset();

            m_SprAnimDamageCritical.Reset();
        }
        else if (bShowLabel == true && nDecHP != 0)
        {
            // The normal pop-up is used when the hit was not critical. Nothing pops up when
            // bShowLabel is false or nDecHP is 0.
            m_ParentDamage.gameObject.SetActive(true);
            m_LabelDamage.text = nDecHP.ToString();
            m_LabelDamage.GetComponent<TweenPosition>().Play(true);
            m_LabelDamage.GetComponent<TweenPosition>().Reset();
            m_LabelDamage.GetComponent<TweenAlpha>().Play(true);
            m_LabelDamage.GetComponent<TweenAlpha>().Reset();
            m_LabelDamage.GetComponent<TweenAlpha>().onFinished = EndDamage;

            m_SprDamage.GetComponent<TweenPosition>().Play(true);
            m_SprDamage.GetComponent<TweenPosition>().Reset();
            m_SprDamage.GetComponent<TweenAlpha>().Play(true);
            m_SprDamage.GetComponent<TweenAlpha>().Reset();

            m_SprAnimDamage.Reset();
        }

        UpdateStatus();
    }

    /// <summary>
    /// HP赤フラッシュON/OFF
    /// </summary>
    private void SetEnableHPRedFlash(bool bEnable)
    {
        // With the flash on, the normal foreground is hidden, so only the pulsing red layer shows.
        // With it off, the foreground comes back and the red layer returns to full alpha.
        if (bEnable == true)
        {
            m_SliderHPSprite.gameObject.SetActive(false);
            m_SliderHPRedSprite.GetComponent<TweenAlpha>().Play(true);
            m_SliderHPRedSprite.GetComponent<TweenAlpha>().Reset();
        }
        else
        {
            m_SliderHPSprite.gameObject.SetActive(true);
            m_SliderHPRedSprite.GetComponent<TweenAlpha>().enabled = false;
            m_SliderHPRedSprite.GetComponent<UISprite>().alpha = 1.0f;
        }
    }

    /// <summary>
    /// HP回復バー増加表示
    /// </summary>
    public void UpdateIncHP()
    {
        // The new value is capped at 1. Both active sliders ease up from the main bar's current
        // value over 0.2 s.
        float PreValue = m_SliderHP.sliderValue;

        float Rate = Mathf.Min(1.0f, UIUtil.GetSlicedProgressBarValue(m_SliderHP.transform, m_fFullGageSize, m_CardInfo.HP, m_CardInfo.MaxHP));

        CSmoothIncreaseUISlider Smooth;

        if (m_SliderHP.gameObject.activeSelf)
        {
            Smooth = (CSmoothIncreaseUISlider)m_SliderHP.gameObject.AddComponent("CSmoothIncreaseUISlider");
            Smooth.SetParam(PreValue, Rate, c_fSliderIncTime, 0f);
        }

        if (m_SliderHPRed.gameObject.activeSelf)
        {
            Smooth = (CSmoothIncreaseUISlider)m_SliderHPRed.gameObject.AddComponent("CSmoothIncreaseUISlider");
            Smooth.SetParam(PreValue, Rate, c_fSliderIncTime, 0f);
        }
    }

    /// <summary>
    /// クリティカルダメージが終了したら、クリティカルダメージを非表示にする
    /// </summary>
    private void EndDamageCritical(UITweener tween)
    {
        // Hides the whole pop-up group when the label's fade ends.
        tween.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// ダメージが終了したら、ダメージを非表示にする
    /// </summary>
    private void EndDamage(UITweener tween)
    {
        tween.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// カードに毎フレーム渡しているHPの更新処理
    /// </summary>
    public void UpdateHPByTick()
    {
        // Per-tick HP refresh from CIncATBCompo. At 0 HP it only empties the bar, skipping the
        // flash and icon updates.
        m_LabelHP.text = ((int)Mathf.Ceil(m_CardInfo.HP)).ToString();
        if (m_CardInfo.HP <= 0.0f)
        {
            m_SliderHP.sliderValue = 0.0f;
            return;
        }

        // GK専 HP表示赤フラッシュ
        if (m_bIsGK)
        {
            float fRate = m_CardInfo.HP / m_CardInfo.MaxHP;
            if (fRate > 0.0f && fRate <= c_fHPRedFlashRate && m_SliderHPRedSprite.GetComponent<TweenAlpha>().enabled == false)
            {
                SetEnableHPRedFlash(true);
            }
            else if (fRate > c_fHPRedFlashRate && m_SliderHPRedSprite.GetComponent<TweenAlpha>().enabled == true)
            {
                SetEnableHPRedFlash(false);
            }
        }

        m_SliderHP.sliderValue = UIUtil.GetSlicedProgressBarValue(m_SliderHP.transform, m_fFullGageSize, m_CardInfo.HP, m_CardInfo.MaxHP);

        // The red layer follows directly only when no decrease animation is running on it, so a
        // running fall is not cut short.
        if (m_SliderHPRed.GetComponent<CSmoothDecreaseUISlider>() == null)
        {
            m_SliderHPRed.sliderValue = m_SliderHP.sliderValue;
        }

        // Buff icons are rebuilt every tick, so expired effects disappear.
        UpdateSkillEffectIcon();
    }
    #endregion HPバー表示・非表示・更新処理 過去バージョンではいらないかも

    /// <summary>
    /// ステータスをアップデートする
    /// </summary>
    public void UpdateStatus()
    {
        // DIE is always set or cleared from HP alone. The Die and BlackOut overlays are then shown
        // from the Card's own checks.
        if (m_CardInfo.HP > 0.0f)
        {
            m_CardInfo.m_Status &= ~(CARDSTATUS.DIE);
        }
        else
        {
            m_CardInfo.m_Status |= CARDSTATUS.DIE;
        }


        bool IsDie = m_CardInfo.IsDie();
        m_transform.Find("BattleCard").Find("StatusDie").gameObject.SetActive(IsDie);

        bool IsBlackOut = m_CardInfo.IsBlackOut();
        m_transform.Find("BattleCard").Find("StatusBlackOut").gameObject.SetActive(IsBlackOut);
    }

    /// <summary>
    /// 初期化の時のステータス更新のみ
    /// </summary>
    public void InitUpdateStatus()
    {
        // Same as UpdateStatus, but it also snaps the label and both bars. SetDead receives it as
        // the callback used during setup.
        if (m_CardInfo.HP > 0.0f)
        {
            m_CardInfo.m_Status &= ~(CARDSTATUS.DIE);
        }
        else
        {
            m_CardInfo.m_Status |= CARDSTATUS.DIE;
        }

        bool IsDie = m_CardInfo.IsDie();
        m_transform.Find("BattleCard").Find("StatusDie").gameObject.SetActive(IsDie);

        bool IsBlackOut = m_CardInfo.IsBlackOut();
        m_transform.Find("BattleCard").Find("StatusBlackOut").gameObject.SetActive(IsBlackOut);

        m_LabelHP.text = ((int)Mathf.Ceil(m_CardInfo.HP)).ToString();

        m_SliderHP.sliderValue = UIUtil.GetSlicedProgressBarValue(m_SliderHP.transform, m_fFullGageSize, m_CardInfo.HP, m_CardInfo.MaxHP);
        m_SliderHPRed.sliderValue = m_SliderHP.sliderValue;
    }

    public void SetStatusGK()
    {
        // Only keepers show this overlay. When the keeper is dead or blacked out, the user's side
        // sees "warning" and the rival's side sees "chance".
        if (IsGK())
        {
            if (m_CardInfo.IsDie() || m_CardInfo.IsBlackOut())
            {
                m_ParentStatusGK.gameObject.SetActive(true);
                
                bool isUserPlayer = m_Owner == Singleton<BattleInfo>.Instance.UserPlayer ? true : false;
                m_ParentStatusGK.Find("warning").gameObject.SetActive(isUserPlayer);
                m_ParentStatusGK.Find("chance").gameObject.SetActive(!isUserPlayer);

                TweenAlpha MessengerAlpha = null;
                if (isUserPlayer)
                {
                    MessengerAlpha = m_ParentStatusGK.Find("warning").GetComponent<TweenAlpha>();
                }
                else
                {
                    MessengerAlpha = m_ParentStatusGK.Find("chance").GetComponent<TweenAlpha>();
                }

                MessengerAlpha.Reset();
                MessengerAlpha.enabled = true;
                MessengerAlpha.Play(true);
                // Matching tweenFactor to CardPanelManager's messenger alpha keeps this pulse in
                // step with the other pulsing elements.
                MessengerAlpha.tweenFactor = CardPanelManager.Instance.m_MessengerAlpha.tweenFactor;

                // A GK-down entry is written to the battle log on each call while the keeper stays
                // down.
                BackBarPanelManager.Instance.SetEnableStatusGK(true, m_Owner);

                // バトルログ
                BattleLogManager.Instance.CreateLog(m_Owner, eBATTLELOG.LOG_GKDown, 0, 0, 0);

                return;
            }
        }

        // A keeper that is up again hides the overlay and the back bar's GK status.
        if (IsGK() && !m_CardInfo.IsDie() && !m_CardInfo.IsBlackOut())
        {
            m_ParentStatusGK.gameObject.SetActive(false);
            BackBarPanelManager.Instance.SetEnableStatusGK(false, m_Owner);
        }
    }

    /// <summary>
    /// 初期位置を保持しておく
    /// </summary>
    public void SetOriginPos(Vector3 OriginPos, Vector3 OriginScale)
    {
        // Called from outside the card. BackToOrigin and the depth return rely on these values
        // being set.
        m_OriginPos = OriginPos;
        m_OriginScale = OriginScale;
    }

    public void SetOriginScale( Vector3 OriginScale )
    {
        m_OriginScale = OriginScale;
    }

    public Vector3 GetOriginPos()
    {
        return m_OriginPos;
    }

    /// <summary>
    /// ATBの更新
    /// </summary>
    public void UpdateATB()
    {
        // ATB数値からATBゲージの反映強制
        m_SliderATB.sliderValue = UIUtil.GetSlicedProgressBarValue(m_SliderATB.transform, m_fFullGageSize, m_CardInfo.ATB, 3000f);
        // ATB is passed to the sliced bar with a fixed 3000 in the place where the HP calls pass
        // MaxHP, together with the HP bar's full width. ATB at or below 0 forces an empty gauge.
        if (m_CardInfo.ATB <= 0)
        {
            m_SliderATB.sliderValue = 0.0f;
        }

        // ATBがMAXの時、光るエフェクト
        bool IsMax = m_CardInfo.IsMaxATB();
        // The max-ATB glow follows Card.IsMaxATB.
        m_SprAnimMaxATB.gameObject.SetActive(IsMax);
    }

    /// <summary>
    /// Runs each time the target marker fires. It restarts the scale and alpha pulse on the
    /// marker's "Effect" child and schedules RewindEnableTargetEffect 0.5 s later.
    /// </summary>
    private void TargetEffect()
    {
        // ターゲットを光らせる
        Transform TargetTrans = m_SprAnimInstant.transform.Find("Effect");
        TargetTrans.GetComponent<UISprite>().enabled = true;
        TweenScale MssTargerScale = TargetTrans.GetComponent<TweenScale>();
        MssTargerScale.Play(true);
        MssTargerScale.Reset();
        TweenAlpha MssTargetAlpha = TargetTrans.GetComponent<TweenAlpha>();
        MssTargetAlpha.Play(true);
        MssTargetAlpha.Reset();

        // ターゲット表示処理
        Invoke("RewindEnableTargetEffect", c_fTargetEffectDelay);
    }

    private void RewindEnableTargetEffect()
    {
        // Once clicks are off, the loop stops and the marker is hidden. Otherwise the marker is
        // shown again, which calls TargetEffect once more.
        if (m_BtnMsg.enabled == false)
        {
            m_SprAnimInstant.gameObject.SetActive(false);
            return;
        }

        m_SprAnimInstant.Show();
    }

    public void SetShowGray(bool bShow)
    {
        m_SprGray.gameObject.SetActive(bShow);
    }

    private void ActiveSkillCardClick()
    {
    }

    public void AITargetSkillBtnClick()
    {
    }

    /// <summary>
    /// はいを押した時
    /// </summary>
    private void ActiveSkillOkBtnClick()
    {
        // Runs the confirmed active skill. It spends ATB, skill ATB and spirits, and then takes
        // either the targeted path or the non-targeted path.
        Debug.Log("ActiveSkillOkBtnClick");

        // Tutorial steps waiting on skill confirmation move on to the next step first.
        CommandPanelManager.Instance.CommandClick = true;

        // チュートリアル開始
        if (TutorialManager.CreateInstance == true && TutorialManager.Instance.IsState(eTutorialStep.STEP_EVENTMATCH4_2))
        {
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
        }
        else if (TutorialManager.CreateInstance == true && TutorialManager.Instance.IsState(eTutorialStep.STEP_EVENTMATCH6_8))
        {
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
        }
        else if( TutorialManager.CreateInstance == true && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH11_2) )
        {
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
        }
        else if (TutorialManager.CreateInstance == true && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH11_9))
        {
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
        }
        else if (TutorialManager.CreateInstance == true && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH_3_13))
        {
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
        }
        else if (TutorialManager.CreateInstance == true && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH_4_15))
        {
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
        }
        else if (TutorialManager.CreateInstance == true && TutorialManager.Instance.IsState(eTutorialStep.STEP_MATCH_4_18))
        {
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
        }

        m_CardInfo.ActionStatus = ACTIONSTATUS.SKILL;
        m_CardInfo.InitATB();
        // Both the action ATB and the skill ATB are reset. ActionEndShowEffectBar resets the skill
        // ATB again later.
        m_CardInfo.InitSkillATB();
        UpdateATB();

        CommandPanelManager.Instance.HideCommand();

        // Any earlier selection is cleared. The targeted path turns selection back on in
        // TargetSkillEndZoomOutAction.
        CardPanelManager.Instance.SelectSkillTarget = false;
        CardPanelManager.Instance.SkillTargetCard = null;
        m_BtnMsg.enabled = false;

        // Spirits are spent here, at Sk_Max_Level × 100.
        Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(m_CardInfo.data.CharInfo.Skill_Main_ID);
        // スピリットを消費したのを反映させる
        ConsumeSkillSpirits(SkillData);

        // Targeted skill: the effect plays first. Its zoom-out callback then opens target
        // selection. Whether an auto-play step follows decides which end callback runs.
        if (BattleSkillManager.Instance.IsTargetActiveSkill(SkillData) == true)
        {
            // The auto-play check uses CardPanelManager's acting card, not this card.
            SK_Con_Base SkillBase = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(SkillData, CardPanelManager.Instance.m_BattleActionCard);
            if (SkillBase != null)
            {
                SkillPanelManager.Instance.SetShowSkillEffect(this, SkillData, TargetSkillEndZoomOutAction, EndShowAutoPlaySkillEffect);
            }
            else
            {
                SkillPanelManager.Instance.SetShowSkillEffect(this, SkillData, TargetSkillEndZoomOutAction, EndShowSkillEffect);
            }
        }
        else
        {
            // Non-targeted skill: it is created straight away, before its effect is shown.
            BattleSkillManager.Instance.CreateBattleActiveSkill(this, SkillData, m_Owner);

            SK_Con_Base SkillBase = null;
            SkillBase = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(SkillData, CardPanelManager.Instance.m_BattleActionCard);
            if (SkillBase != null)
            {
                // Auto-playing skills show the effect bar instead and continue in
                // ActionEndShowEffectBar.
                SkillPanelManager.Instance.SetShowSkillEffectBar(this, SkillData, ActionEndShowEffectBar);
            }
            else
            {
                SkillPanelManager.Instance.SetShowSkillEffect(this, SkillData, NonTargetSkillEndZoomOutAction, EndShowSkillEffect);
            }

            User EnemyUser;
            if (m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
            {
                EnemyUser = Singleton<BattleInfo>.Instance.RivalPlayer;
            }
            else
            {
                EnemyUser = Singleton<BattleInfo>.Instance.UserPlayer;
            }

            // The opposing side's target markers are cleared, and the current target count is
            // recorded on the card.
            CardPanelManager.Instance.SetDisableTargetEffect(EnemyUser);

            m_CardInfo.TargetCount = CardPanelManager.Instance.m_TargetObjectList.Count;

            if (BattleSkillManager.Instance.IsActiveIncHPSkill(SkillData))
            {
                m_Owner.ActiveIncHPSkillCount++;
            }
        }

        // バトル内ログ
        int SkillLv = m_CardInfo.GetSpecializeSkillLv(0);   // 通常アビリティ
        int CardLv = m_CardInfo.data.Lv;
        // A skill whose effect text is "0" writes no log entry. ShowReceiveSkillEffectAtCreate
        // skips the same marker.
        if (SkillData.Sk_effect_text != "0")
        {
            BattleLogManager.Instance.CreateLog(m_Owner, eBATTLELOG.LOG_SkillActive, SkillData.Sk_ID, CardLv, SkillLv);
        }

        m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
        // Set after the skill has been processed. SetActionOrder clears it on the next turn.
        BattlePlayManager.Instance.UseSkill = true;
    }

    /// <summary>
    /// スキルエフェクトの最後の表示が消えてからエフェクトバーが表示される時のアクション
    /// </summary>
    private void ActionEndShowEffectBar()
    {
        // Runs the auto-play step of the acting card's skill for this card, then resets the skill
        // ATB.
        Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(m_CardInfo.data.CharInfo.Skill_Main_ID);

        SK_Con_Base SkillBase = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(SkillData, CardPanelManager.Instance.m_BattleActionCard);
        if (SkillBase != null)
        {
            SkillBase.ExecuteAutoPlayByActiveSkill(this);
        }

        m_CardInfo.InitSkillATB();
    }

    private void TargetSkillEndZoomOutAction(UITweener tween)
    {
        // Zoom-out end for a targeted skill. It puts the cards back and turns on selection, then
        // shows target markers by the skill's target section.
        CardPanelManager.Instance.SkillTargetCard = null;
        CardPanelManager.Instance.TargetListBackToOrigin();
        CardPanelManager.Instance.MoveOutCardsBackToOrigin();

        BattlePanelManager.Instance.EnableZoomEffect(false);
        BackBarPanelManager.Instance.DisableAllCommandBG();

        Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(m_CardInfo.data.CharInfo.Skill_Main_ID);

        // Must be set before the simulated click below, because TargetCardClick only acts while
        // selection is on.
        CardPanelManager.Instance.SelectSkillTarget = true;
        User TargetUser;
        if (m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
        {
            TargetUser = Singleton<BattleInfo>.Instance.RivalPlayer;
        }
        else
        {
            TargetUser = Singleton<BattleInfo>.Instance.UserPlayer;
        }

        eSKTARGET eTarget = (eSKTARGET)SkillData.Sk_Target_Section;
        if( eTarget == eSKTARGET.SK_Tar_EnemyTarget )
        {
            // Enemy-target skills mark the opposing side and clear this side.
            CardPanelManager.Instance.SetEnableTargetEffect(TargetUser);
            CardPanelManager.Instance.SetDisableTargetEffect(m_Owner);
        }
        else if (eTarget == eSKTARGET.SK_Tar_OwnerTarget)
        {
            // For own-side targets, auto-play and rival cards pick the target through
            // GetValidSkillTargetCard and click it in code. If it returns null, nothing is chosen.
            if (BattleAutoAIManager.Instance.m_EnableAuto || Singleton<BattleInfo>.Instance.RivalPlayer == m_Owner )
            {
                BattleCard OwnerTargetCard = CardPanelManager.Instance.GetValidSkillTargetCard(m_Owner, this);
                if (OwnerTargetCard != null)
                {
                    OwnerTargetCard.TargetCardClick(OwnerTargetCard.gameObject);
                }
            }
            else
            {
                // For the user's manual choice, every own card is marked valid, then this card is
                // removed from the choice.
                CardPanelManager.Instance.SetEnableTargetStatusAllCard(m_Owner);
                SetDisableTarget();
                CardPanelManager.Instance.SetEnableTargetEffect(m_Owner);
                CardPanelManager.Instance.SetDisableTargetEffect(TargetUser);
            }
        }
    }

    private void NonTargetSkillEndZoomOutAction(UITweener tween)
    {
        CardPanelManager.Instance.TargetListBackToOrigin();
        CardPanelManager.Instance.MoveOutCardsBackToOrigin();

        BattlePanelManager.Instance.EnableZoomEffect(false);
        BackBarPanelManager.Instance.DisableAllCommandBG();

        // Non-targeted skills go straight from the zoom-out to playing the effect.
        SkillPanelManager.Instance.StartSkillEffect();
    }

    private void EndShowSkillEffect()
    {
        // After the skill effect, the acting card's ATB is set to Card.c_nMaxATB and every card's
        // buff icons are refreshed.
        CardPanelManager.Instance.SelectSkillTarget = false;

        CardPanelManager.Instance.m_BattleActionCard.m_CardInfo.ATB = Card.c_nMaxATB;
        CardPanelManager.Instance.m_BattleActionCard.UpdateATB();

        CardPanelManager.Instance.CardsUpdateSkillEffectIcon(Singleton<BattleInfo>.Instance.UserPlayer);
        CardPanelManager.Instance.CardsUpdateSkillEffectIcon(Singleton<BattleInfo>.Instance.RivalPlayer);

        // A card that came out by line push passes the ball on to the teammate with the highest
        // ATB, when there is one, instead of restarting ATB. That ATB restart then happens in
        // EndBallPassByLinePush.
        BattleCard NextBallCard = CardPanelManager.Instance.m_BattleActionCard.LinePush ? CardPanelManager.Instance.GetHighestATBCard(CardPanelManager.Instance.m_BattleActionCard.m_Owner, CardPanelManager.Instance.m_BattleActionCard) : null;
        // A line-push card with a teammate passes the ball on. The ATB restart then waits for
        // EndBallPassByLinePush. Without a teammate, ATB restarts here.
        if (NextBallCard != null)
        {
            CardPanelManager.Instance.SetBallMove(CardPanelManager.Instance.m_BattleActionCard, NextBallCard, new UITweener.OnFinished(EndBallMoveCardToCardByLinePushCard), EndBallPassByLinePush);
            // The acting card becomes the receiver before the ball arrives, so the callbacks below
            // treat m_BattleActionCard as the receiver.
            CardPanelManager.Instance.m_BattleActionCard = NextBallCard;
        }
        else
        {
            CardPanelManager.Instance.SetStartAllCardATB();
            BattlePlayManager.Instance.SetRoundTick(true);
        }

        // Line-push state is cleared only after m_BattleActionCard has been read for the pass.
        InitLinePushCard(false, m_Owner.m_CurrentPosition);
    }

    private void EndShowAutoPlaySkillEffect()
    {
        CardPanelManager.Instance.SelectSkillTarget = false;

        // After an auto-play skill, the acting card ends its turn and returns, then the icons are
        // refreshed. ATB is not restarted here.
        CardPanelManager.Instance.m_BattleActionCard.SetActionOrderEnd();
        CardPanelManager.Instance.m_BattleActionCard.BackToOrigin();

        CardPanelManager.Instance.CardsUpdateSkillEffectIcon(Singleton<BattleInfo>.Instance.UserPlayer);
        CardPanelManager.Instance.CardsUpdateSkillEffectIcon(Singleton<BattleInfo>.Instance.RivalPlayer);

        InitLinePushCard(false, m_Owner.m_CurrentPosition);
    }

    public void EndBallMoveCardToCardByLinePushCard(UITweener tween)
    {
        // The receiver, already stored as m_BattleActionCard, bounces away from the ball holder,
        // which has not changed yet.
        CardPanelManager.Instance.m_BattleActionCard.SetReceiveBall(BattlePlayManager.Instance.BallOwnCard, EndReceiveCardBounce);
        CSoundManager.Instance.PlaySound("snd_match_pass_part2");
    }

    private void EndBallPassByLinePush()
    {

        // ATB restarts only after the ball has arrived, and then the receiver becomes the ball
        // holder.
        CardPanelManager.Instance.SetStartAllCardATB();
        BattlePlayManager.Instance.SetRoundTick(true);

        BattlePlayManager.Instance.BallOwnCard = CardPanelManager.Instance.m_BattleActionCard;
    }

    /// <summary>
    /// 攻撃の時のダメージ算出
    /// </summary>
    /// <param name="AttackCard">攻撃側カード情報</param>
    /// <param name="TargetCard">受け手側カード情報</param>
    /// <param name="TargetCount">攻撃対象人数</param>
    public void SetAttackDamage(BattleCard AttackCard, BattleCard TargetCard, int TargetCount)
    {
        // Adds the attacker's ATK hit into this card's Damage. Worked example: ATK 1000, critical
        // 0.5, element 0.2 and PlusCritical 0.1 give a multiplier of 0.8 and a boost of 800. With
        // 2 targets, (1000 + 800) / 2 = 900 goes into GetCardAttackDamage.
        float ElementWinRate = 0.0f;

        eRESULT_ELEMENT result = BattlePlayManager.Instance.GetResultElement(AttackCard.m_CardInfo.data.CharInfo.Ch_Element, TargetCard.m_CardInfo.data.CharInfo.Ch_Element);
        // The element rate applies only when the attacker's element beats the target's.
        if (result == eRESULT_ELEMENT.WIN)
        {
            ElementWinRate = BattlePlayManager.Instance.GetElementWinRateDamage(AttackCard.m_CardInfo);
        }

        // クリティカルは属性レート+クリティカル通常値で計算（任意で実行時決定）
        float Critical = AttackCard.m_CardInfo.CriticalAtk + ElementWinRate + AttackCard.m_CardInfo.PlusCritical;
        // PlusCritical counts only when there is a critical or element rate. With both at 0 the
        // multiplier is 0, before any keeper rate is added.
        if (AttackCard.m_CardInfo.CriticalAtk <= 0.0f && ElementWinRate <= 0.0f)
        {
            Critical = 0.0f;
        }

        // 防御側がGKの場合はパラメータを割合を増減させる
        if (TargetCard.IsGK())
        {
            // AddIncRateATKToGK is added against keepers even when the multiplier was forced to 0.
            Critical += AttackCard.m_CardInfo.AddIncRateATKToGK;
        }

        AttackCard.m_CardInfo.TargetCount = TargetCount;
        int IncByCritical = (int)(AttackCard.m_CardInfo.ATK * Critical);
        // Integer division truncates the split, so 1801 / 2 gives 900.
        int Atk = (AttackCard.m_CardInfo.ATK + IncByCritical) / TargetCount;
        int FinalDamage = BattlePlayManager.Instance.GetCardAttackDamage(AttackCard.m_CardInfo, Atk, m_CardInfo);

        if (TargetCard.m_bIsGK)
        {
            // A keeper loses 30% of the hit, using the red-flash constant, so 600 becomes 600 −
            // 180 = 420.
            FinalDamage -= (int)(FinalDamage * c_fHPRedFlashRate);
        }

        // The skill-adjusted value is added, not assigned, so hits from several attackers build up
        // until DecreaseHPByDamage.
        int FinalSkillDamage = m_CardInfo.GetDamageBySkill(AttackCard.m_CardInfo, TargetCard.m_CardInfo, FinalDamage);

        Damage += FinalSkillDamage;
    }

    /// <summary>
    /// スチールの時のダメージ算出
    /// </summary>
    /// <param name="StealCard">スチール側カード情報</param>
    /// <param name="TargetCard">受け手側カード情報</param>
    /// <param name="TargetCount">スチール対象人数</param>
    public void SetStealDamage(BattleCard StealCard, BattleCard TargetCard, int TargetCount)
    {
        // Same steps as SetAttackDamage, but based on the stealer's STEAL and GetCardStealDamage,
        // again with 30% removed for keepers.
        float ElementWinRate = 0.0f;

        eRESULT_ELEMENT result = BattlePlayManager.Instance.GetResultElement(StealCard.m_CardInfo.data.CharInfo.Ch_Element, TargetCard.m_CardInfo.data.CharInfo.Ch_Element);
        if (result == eRESULT_ELEMENT.WIN)
        {
            // スチールも攻撃と同じ扱い
            ElementWinRate = BattlePlayManager.Instance.GetElementWinRateDamage(StealCard.m_CardInfo);
        }

        // クリティカルは属性レート+クリティカル通常値で計算（任意で実行時決定）
        float Critical = StealCard.m_CardInfo.CriticalAtk + ElementWinRate + StealCard.m_CardInfo.PlusCritical;
        if (StealCard.m_CardInfo.CriticalAtk <= 0.0f && ElementWinRate <= 0.0f)
        {
            Critical = 0.0f;
        }

        // 防御側がGKの場合はパラメータを割合を増減させる
        if (TargetCard.IsGK())
        {
            Critical += StealCard.m_CardInfo.AddIncRateATKToGK;
        }

        StealCard.m_CardInfo.TargetCount = TargetCount;
        int IncByCritical = (int)(StealCard.m_CardInfo.STEAL * Critical);
        // Example: STEAL 600 with a multiplier of 0.5 gives 300 extra. Split over 3 targets, (600
        // + 300) / 3 = 300.
        int Steal = (StealCard.m_CardInfo.STEAL + IncByCritical) / TargetCount;
        int FinalDamage = BattlePlayManager.Instance.GetCardStealDamage(StealCard.m_CardInfo, Steal, m_CardInfo);

        if (TargetCard.m_bIsGK)
        {
            FinalDamage -= (int)(FinalDamage * c_fHPRedFlashRate);
        }

        int FinalSkillDamage = m_CardInfo.GetDamageBySkill(StealCard.m_CardInfo, TargetCard.m_CardInfo, FinalDamage);

        Damage += FinalSkillDamage;
    }

    /// <summary>
    /// シュートの時のダメージ算出
    /// </summary>
    /// <param name="AttackCard">攻撃側カード情報</param>
    /// <param name="TargetCard">受け手側カード情報</param>
    /// <param name="TargetCount">攻撃対象人数</param>
    public void SetShootDamage(BattleCard AttackCard, BattleCard TargetCard, int TargetCount)
    {
        // Same steps as SetAttackDamage, but a keeper takes 50% more instead of less.
        float ElementWinRate = 0.0f;

        eRESULT_ELEMENT result = BattlePlayManager.Instance.GetResultElement(AttackCard.m_CardInfo.data.CharInfo.Ch_Element, TargetCard.m_CardInfo.data.CharInfo.Ch_Element);
        if (result == eRESULT_ELEMENT.WIN)
        {
            // 攻撃と同じ扱い
            ElementWinRate = BattlePlayManager.Instance.GetElementWinRateDamage(AttackCard.m_CardInfo);
        }

        // クリティカルは属性レート+クリティカル通常値で計算（任意で実行時決定）
        float Critical = AttackCard.m_CardInfo.CriticalAtk + ElementWinRate + AttackCard.m_CardInfo.PlusCritical;
        if (AttackCard.m_CardInfo.CriticalAtk <= 0.0f && ElementWinRate <= 0.0f)
        {
            Critical = 0.0f;
        }

        // 防御側がGKの場合はパラメータを割合を増減させる
        if (TargetCard.IsGK())
        {
            Critical += AttackCard.m_CardInfo.AddIncRateATKToGK;
        }

        AttackCard.m_CardInfo.TargetCount = TargetCount;
        int IncByCritical = (int)(AttackCard.m_CardInfo.ATK * Critical);
        int Atk = (AttackCard.m_CardInfo.ATK + IncByCritical) / TargetCount;

        int FinalDamage = BattlePlayManager.Instance.GetCardAttackDamage(AttackCard.m_CardInfo, Atk, m_CardInfo);

        if (TargetCard.m_bIsGK)
        {
            // Example: 400 against a keeper becomes 400 + 200 = 600.
            FinalDamage += (int)(FinalDamage * 0.5f);
        }

        int FinalSkillDamage = m_CardInfo.GetDamageBySkill(AttackCard.m_CardInfo, TargetCard.m_CardInfo, FinalDamage);

        Damage += FinalSkillDamage;
    }

    /// <summary>
    /// SWF後の受け側のスキル発動時の処理
    /// </summary>
    //SK_Main_001に対応
    public void SetDamageByAttack(BattleCard AttackCard, BattleCard TargetCard, int TargetCount = 1)
    {
        // Counter hit from TargetCard's ATK, added to AttackCard.Damage. ExecuteSteal passes this
        // card as AttackCard. The element rate applies when this card's element loses to the
        // target's.
        float ElementWinRate = 0.0f;

        eRESULT_ELEMENT result = BattlePlayManager.Instance.GetResultElement(m_CardInfo.data.CharInfo.Ch_Element, TargetCard.m_CardInfo.data.CharInfo.Ch_Element);
        if (result == eRESULT_ELEMENT.LOSE)
        {
            ElementWinRate = BattlePlayManager.Instance.GetElementWinRateDamage(TargetCard.m_CardInfo);
        }

        // クリティカルは属性レート+クリティカル通常値で計算（任意で実行時決定）
        float Critical = TargetCard.m_CardInfo.CriticalAtk + ElementWinRate + TargetCard.m_CardInfo.PlusCritical;
        if (TargetCard.m_CardInfo.CriticalAtk <= 0.0f && ElementWinRate <= 0.0f)
        {
            Critical = 0.0f;
        }

        // 防御側がGKの場合はパラメータを割合を増減させる
        if (AttackCard.IsGK())
        {
            // The keeper rate is added when the card being hit back is a keeper. There is no
            // keeper reduction here.
            Critical += TargetCard.m_CardInfo.AddIncRateATKToGK;
        }

        TargetCard.m_CardInfo.TargetCount = TargetCount;
        int IncByCritical = (int)(TargetCard.m_CardInfo.ATK * Critical);
        // The counter uses the full ATK with no split by target count. The count is only recorded
        // on the card.
        int Atk = TargetCard.m_CardInfo.ATK + IncByCritical;

        int FinalDamage = BattlePlayManager.Instance.GetDamageByAttack(TargetCard.m_CardInfo, Atk, m_CardInfo);

        int FinalSkillDamage = AttackCard.m_CardInfo.GetDamageBySkill(TargetCard.m_CardInfo, AttackCard.m_CardInfo, FinalDamage);

        AttackCard.Damage += FinalSkillDamage;
    }

    /// <summary>
    /// SWF後の受け側のスキル発動時の処理
    /// </summary>
    //SK_Main_001に対応
    public void SetDamageBySteal(BattleCard StealCard, BattleCard TargetCard, int TargetCount = 1)
    {
        // Counter hit from TargetCard's STEAL, added to StealCard.Damage. ExecuteAttack passes the
        // attacker as StealCard. Otherwise the steps match SetDamageByAttack.
        float ElementWinRate = 0.0f;

        eRESULT_ELEMENT result = BattlePlayManager.Instance.GetResultElement(m_CardInfo.data.CharInfo.Ch_Element, TargetCard.m_CardInfo.data.CharInfo.Ch_Element);
        if (result == eRESULT_ELEMENT.LOSE)
        {
            ElementWinRate = BattlePlayManager.Instance.GetElementWinRateDamage(TargetCard.m_CardInfo);
        }

        // クリティカルは属性レート+クリティカル通常値で計算（任意で実行時決定）
        float Critical = TargetCard.m_CardInfo.CriticalAtk + ElementWinRate + TargetCard.m_CardInfo.PlusCritical;
        if (TargetCard.m_CardInfo.CriticalAtk <= 0.0f && ElementWinRate <= 0.0f)
        {
            Critical = 0.0f;
        }

        // 防御側がGKの場合はパラメータを割合を増減させる
        if (StealCard.IsGK())
        {
            Critical += TargetCard.m_CardInfo.AddIncRateATKToGK;
        }

        TargetCard.m_CardInfo.TargetCount = TargetCount;
        int IncByCritical = (int)(TargetCard.m_CardInfo.STEAL * Critical);
        int Steal = TargetCard.m_CardInfo.STEAL + IncByCritical;
        int FinalDamage = BattlePlayManager.Instance.GetDamageBySteal(TargetCard.m_CardInfo, Steal, m_CardInfo);

        int FinalSkillDamage = StealCard.m_CardInfo.GetDamageBySkill(TargetCard.m_CardInfo, StealCard.m_CardInfo, FinalDamage);

        StealCard.Damage += FinalSkillDamage;
    }

    #region カードのHP減算・表示を行う
    /// <summary>
    /// スキルなどを考慮したダメージ算出が終わりカードのHPのみ更新する
    /// </summary>
    public void DecreaseHPByDamage()
    {
        // Applies the pending damage at once, shows it, then sets Damage back to 0, so this must
        // run only after every Set*Damage call for the exchange.
        m_CardInfo.HP -= Damage;

        // EndActionDecrease runs when the red bar finishes, which happens only while HP stays
        // above 0.
        UpdateHP(Damage, true, EndActionDecrease);
        Damage = 0;
    }

    /// <summary>
    /// After the red bar settles, it heals RecoverHPByDamage × InflictDamage, capped at half of
    /// MaxHP, and clears the per-exchange critical and target state. HP 40 of 1000 with 0.5 × 200
    /// inflicted heals 100, to 140.
    /// </summary>
    private void EndActionDecrease()
    {

        //受けたダメージ分だけ回復するスキルはここで回復する
        float fRecoverAmount = m_CardInfo.RecoverHPByDamage * (float)m_CardInfo.InflictDamage;

        //回復量が多い場合は最大HPの50パーセントに修正
        if (fRecoverAmount > m_CardInfo.MaxHP * c_fMaxRecoveryHPBySkill)
        {
            fRecoverAmount = m_CardInfo.MaxHP * c_fMaxRecoveryHPBySkill;
        }
        m_CardInfo.HP += fRecoverAmount;

        if (fRecoverAmount > 0)
        {
            // A recovery pop-up appears only when something was healed. The bar then eases up to
            // the new HP.
            ShowRecoverHPSkillEffectAtCreate((int)fRecoverAmount);
        }
        this.UpdateIncHP();


        // Per-exchange values are reset here, so the next attack starts clean.
        m_CardInfo.InflictDamage = 0;
        m_CardInfo.TargetCount = 0;
        m_CardInfo.Critical = false;
        m_CardInfo.CriticalAtk = 0.0f;

        AttackedCritical = false;

        // A keeper's flash is re-evaluated, because healing can move HP back above the 0.3
        // threshold.
        if (m_bIsGK)
        {
            float fRate = m_CardInfo.HP / m_CardInfo.MaxHP;

            // 回復したHPがレッドゾーンに達している場合はレッドゾーンフラッシュを発動させる
            if (fRate > 0.0f && fRate <= c_fHPRedFlashRate && m_SliderHPRedSprite.GetComponent<TweenAlpha>().enabled == false)
            {
                SetEnableHPRedFlash(true);
            }
            else if (fRate > c_fHPRedFlashRate && m_SliderHPRedSprite.GetComponent<TweenAlpha>().enabled == true)
            {
                SetEnableHPRedFlash(false);
            }
        }
    }
    #endregion

    /// <summary>
    /// 選手が自分の後攻時に白く光る処理
    /// </summary>
    public void SetFightWhiteFlash()
    {
        // Reset then Play restarts the flash, and EndFightFlash hides it when the fade ends.
        m_FightFlash.gameObject.SetActive(true);
        m_FightFlash.GetComponent<TweenAlpha>().Reset();
        m_FightFlash.GetComponent<TweenAlpha>().Play(true);
        m_FightFlash.GetComponent<TweenAlpha>().onFinished = EndFightFlash;
    }

    public void EndFightFlash(UITweener tween)
    {
        m_FightFlash.gameObject.SetActive(false);
    }

    public void EnableBallOwnAnim(bool bEnable)
    {
        m_ParentBallOwn.gameObject.SetActive(bEnable);

        // The sprite animation restarts from its first frame each time the ball-holding effect is
        // turned on.
        if (bEnable)
        {
            m_ParentBallOwn.GetComponentInChildren<UISpriteAnimation>().Reset();
        }
    }

    /// <summary>
    /// Clears line-push state after an action. With bAgainLinePush set away from the FW position it
    /// returns at once, which also keeps the card's remaining skill effects.
    /// </summary>
    public void InitLinePushCard(bool bAgainLinePush, eBATTLEPLAY_POSITION eBattlePosition, bool bPass = false)
    {
        if (bAgainLinePush == true && eBattlePosition != eBATTLEPLAY_POSITION.POS_FW)
        {
            return;
        }

        if (LinePush == true)
        {
            // The card leaves the action order list and loses the LINEPUSH flag.
            CardPanelManager.Instance.m_ActionOrderList.Remove(m_CardInfo);
            m_CardInfo.m_Status &= ~(CARDSTATUS.LINEPUSH);
            LinePush = false;

            // PassAfterLineAction is set only when the action was not a pass and no counter flag
            // is set.
            if (bPass == false && BattlePlayManager.Instance.CounterAttack == false && BattlePlayManager.Instance.CounterByAttackSteal == false)
            {
                PassAfterLineAction = true;
            }
            m_bCardUp = false;
        }

        // Remaining skill effects are cleared whether or not the card was a line-push card.
        m_CardInfo.AllClearRemainSkillEffect();
    }

    /// <summary>
    /// パスの際のカードの移動
    /// </summary>
    public void BallPassMove(UITweener.OnFinished EndBallPassMove, BattleCard ReceiveCard)
    {
        // Moves 20 units away from the receiver's side in 0.1 s. A receiver further right means
        // -20, then the given callback runs.
        float BouncePos = ReceiveCard.transform.localPosition.x > m_transform.localPosition.x ? -c_fReceiveBounce : c_fReceiveBounce;
        TweenPosition SwitchPos = TweenPosition.Begin(gameObject, 0.1f, m_transform.localPosition + (Vector3.right * BouncePos));
        SwitchPos.onFinished = EndBallPassMove;
    }

    public void SetReceiveBall(BattleCard PassCard, UITweener.OnFinished EndReceiveCardBounce)
    {
        // The same nudge for a receiver, away from the passer.
        float BouncePos = PassCard.transform.localPosition.x > m_transform.localPosition.x ? -c_fReceiveBounce : c_fReceiveBounce;
        TweenPosition SwitchPos = TweenPosition.Begin(gameObject, 0.1f, m_transform.localPosition + (Vector3.right * BouncePos));
        SwitchPos.onFinished = EndReceiveCardBounce;
    }


    public void BackToOriginActionDepthZ()
    {
        // Returns to the stored x and y, with z fixed at -20 instead of the stored depth.
        Vector3 OriginPos = new Vector3(m_OriginPos.x, m_OriginPos.y, -20f);
        TweenPosition.Begin(gameObject, c_fAttackMoveTime, OriginPos).method = UITweener.Method.EaseInOut;
    }

    /// <summary>
    /// ロングパス受け側のカードのレシーブ
    /// </summary>
    public void SetLongPassReceiveBall()
    {
        // Drops 10 units and returns once, because the ping-pong count is 1.
        Vector3 MovePos = m_transform.localPosition + (Vector3.up * c_fLongPassBounceY);
        TweenPosition Position = TweenPosition.Begin(gameObject, 0.1f, MovePos);
        Position.method = UITweener.Method.EaseInOut;
        Position.style = UITweener.Style.PingPongLimitedCount;
        Position.pingPongCount = 1;
    }

    public void SetShootMove(UITweener.OnFinished EndShootMove)
    {
        // Shows the ball before the card moves into its shoot pose.
        BattlePanelManager.Instance.ShowPrepareShootBall(this);

        // Offsets are added to the current position. Example: (100, 0) moves to (60, 20).
        Vector3 MovePos = new Vector3(m_transform.localPosition.x + ar_fShootPos[0], m_transform.localPosition.y + ar_fShootPos[1], m_transform.localPosition.z);
        TweenPosition Position = TweenPosition.Begin(gameObject, c_fShootTime, MovePos);
        Position.delay = 0f;
        Position.method = UITweener.Method.EaseInOut;
        Position.onFinished = EndShootMove;
        Vector3 ScaleShoot = new Vector3(c_fShootScale, c_fShootScale, 1f);
        TweenScale Scale = TweenScale.Begin(gameObject, c_fShootTime, ScaleShoot);
        Scale.delay = 0f;
        Scale.method = UITweener.Method.EaseInOut;
        Quaternion RotShoot = Quaternion.Euler(0, 0, c_fShootRot);
        TweenRotation Rotation = TweenRotation.Begin(gameObject, c_fShootTime, RotShoot);
        Rotation.delay = 0f;
        Rotation.method = UITweener.Method.EaseInOut;

        // The ball-holding effect is turned off while the shot plays.
        EnableBallOwnAnim(false);
    }

    public void SetLongPassMove(UITweener.OnFinished EndLongPassMove)
    {
        // Index 0 when the owner is a Player, 1 otherwise. It selects the row of the long-pass
        // tables.
        int IsPlayer = m_Owner is Player ? 0 : 1;
        Vector3 MovePos = new Vector3(m_transform.localPosition.x + ar_LongPassPos[IsPlayer, 0], m_transform.localPosition.y + ar_LongPassPos[IsPlayer, 1], m_transform.localPosition.z);
        TweenPosition Position = TweenPosition.Begin(gameObject, c_fLongPassTime, MovePos);
        Position.delay = 0f;
        Position.method = UITweener.Method.EaseInOut;
        Position.onFinished = EndLongPassMove;
        float fLongPassScale = ar_LongPassScale[IsPlayer];
        Vector3 ScaleShoot = new Vector3(fLongPassScale, fLongPassScale, 1f);
        TweenScale Scale = TweenScale.Begin(gameObject, c_fLongPassTime, ScaleShoot);
        Scale.delay = 0f;
        Scale.method = UITweener.Method.EaseInOut;
        float fRot = ar_LongPassRot[IsPlayer];
        Quaternion RotShoot = Quaternion.Euler(0, 0, fRot);
        TweenRotation Rotation = TweenRotation.Begin(gameObject, c_fLongPassTime, RotShoot);
        Rotation.delay = 0f;
        Rotation.method = UITweener.Method.EaseInOut;
    }

    /// <summary>
    /// Subtracts the shoot offset from wherever the card is now, so it returns to the start only
    /// after SetShootMove has finished. Scale goes back to the origin value and rotation to zero.
    /// Returns the target position.
    /// </summary>
    public Vector3 SetBackBeforeShoot()
    {
        Vector3 ReturnPos = new Vector3(m_transform.localPosition.x - ar_fShootPos[0], m_transform.localPosition.y - ar_fShootPos[1], m_transform.localPosition.z);
        TweenPosition Position = TweenPosition.Begin(gameObject, c_fBackBeforeShootTime, ReturnPos);
        Position.delay = 0f;
        Position.method = UITweener.Method.EaseInOut;
        Position.onFinished = null;
        TweenScale Scale = TweenScale.Begin(gameObject, c_fBackBeforeShootTime, m_OriginScale);
        Scale.delay = 0f;
        Scale.method = UITweener.Method.EaseInOut;
        Quaternion Rot = Quaternion.Euler(Vector3.zero);
        TweenRotation Rotation = TweenRotation.Begin(gameObject, c_fBackBeforeShootTime, Rot);
        Rotation.delay = 0f;
        Rotation.method = UITweener.Method.EaseInOut;

        return ReturnPos;
    }

    public void SetBackBeforeLongPass()
    {
        EnableBallOwnAnim(false);

        // Same row choice as SetLongPassMove, reversed from the current position.
        int IsPlayer = m_Owner is Player ? 0 : 1;
        Vector3 ReturnPos = new Vector3(m_transform.localPosition.x - ar_LongPassPos[IsPlayer, 0], m_transform.localPosition.y - ar_LongPassPos[IsPlayer, 1], m_transform.localPosition.z);
        TweenPosition Position = TweenPosition.Begin(gameObject, c_fBackBeforeLongPassTime, ReturnPos);
        Position.delay = 0f;
        Position.method = UITweener.Method.EaseInOut;
        Position.onFinished = null;
        TweenScale Scale = TweenScale.Begin(gameObject, c_fBackBeforeLongPassTime, m_OriginScale);
        Scale.delay = 0f;
        Scale.method = UITweener.Method.EaseInOut;
        Quaternion Rot = Quaternion.Euler(Vector3.zero);
        TweenRotation Rotation = TweenRotation.Begin(gameObject, c_fBackBeforeLongPassTime, Rot);
        Rotation.delay = 0f;
        Rotation.method = UITweener.Method.EaseInOut;
    }

    /// <summary>
    /// 連携イメージを表示する
    /// </summary>
    /// <param name="bEnable">TRUEの時に表示する</param>
    /// <param name="bIsSamePosInTargetList">TargetListで連携が出来るかどうか</param>
    public void SetCollabo(bool bEnable, bool bIsSamePosInTargetList)
    {
        m_ParentCollabo.gameObject.SetActive(bEnable);

        // The label text depends on whether the partner is in the same lane. EndCollabo hides the
        // group on the animation's last frame.
        string TextKey = bIsSamePosInTargetList ? "ui_battle_supporteffect1" : "ui_battle_supporteffect2";
        UIPauseSpriteAnimation SprAnim = m_ParentCollabo.Find("SprCollabo").GetComponent<UIPauseSpriteAnimation>();
        SprAnim.Reset();
        SprAnim.SetActionLastIndex(EndCollabo);
        UILabel TextLabel = m_ParentCollabo.Find("LabelCollabo").GetComponent<UILabel>();
        TextLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(TextKey);
    }

    private void EndCollabo()
    {
        m_ParentCollabo.gameObject.SetActive(false);
    }

    /// <summary>
    /// 防御が出来ない選手に対する演出
    /// </summary>
    /// <param name="bEnable">TRUEの時に表示する</param>
    public void SetInvalidDEF(bool bEnable)
    {
        // Shows the "defense impossible" text, and EndInvalidDEF hides the group on the
        // animation's last frame.
        m_ParentInvalidDEF.gameObject.SetActive(bEnable);
        m_ParentInvalidDEF.Find("Label").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_match_defense_impossible");
        UIPauseSpriteAnimation SprAnim = m_ParentInvalidDEF.Find("SprInvalidDef").GetComponent<UIPauseSpriteAnimation>();
        SprAnim.Reset();
        SprAnim.SetActionLastIndex(EndInvalidDEF);

    }

    private void EndInvalidDEF()
    {
        m_ParentInvalidDEF.gameObject.SetActive(false);
    }

    public void EndBallMoveCardToCardByPass(UITweener tween)
    {
        // Called when the ball reaches the stored receiver. The receiver bounces away from the
        // current ball holder, and the second pass sound plays.
        BattlePlayManager.Instance.PassReceiveCard.SetReceiveBall(BattlePlayManager.Instance.BallOwnCard, EndReceiveCardBounce);
        CSoundManager.Instance.PlaySound("snd_match_pass_part2");
    }

    private void EndReceiveCardBounce(UITweener tween)
    {
        // The tween sits on the bouncing card, so its BattleCard is the receiver. The receiver
        // goes back to its origin at the fixed depth, then the ball is placed on the ground.
        BattleCard ObserverCard = tween.GetComponent<BattleCard>();
        ObserverCard.BackToOriginActionDepthZ();

        // GKに戻った時は地面に置かれる演出を行う
        CardPanelManager.Instance.PlayBallMovePutGround();
    }

    private void EndBallPass()
    {
        // Runs after the ball move. The passer is still BallOwnCard here, because ownership
        // changes further down.
        BattleCard OnwerCard = BattlePlayManager.Instance.BallOwnCard;
        BattleCard ReceiveCard = BattlePlayManager.Instance.PassReceiveCard;

        // Card側のパス効果を返す処理
        int IncPass = OnwerCard.m_CardInfo.PASS;
        // Example: PASS 200, TEC 100 and receiver rates 0.1, 0.2 and 0.5 give 200 + 20 + 20 + 100
        // = 340. The 0.5 rate is applied to the base 200, before the other additions.
        int IncAG = BattlePlayManager.Instance.GetIncAGByPass(OnwerCard.m_CardInfo);
        int IncAttackByPASS = (int)(OnwerCard.m_CardInfo.PASS * ReceiveCard.m_CardInfo.IncATKByRateATKByPass);
        int IncAttackByTEC = (int)(OnwerCard.m_CardInfo.TEC * ReceiveCard.m_CardInfo.IncATKByRateTECByPass);
        int IncAttackByUserPass = (int)(IncPass * ReceiveCard.m_CardInfo.RateByPassEffect);

        // アタックへの効果値を増減させる
        IncPass += IncAttackByPASS;
        IncPass += IncAttackByTEC;
        IncPass += IncAttackByUserPass;

        // The receiver's ATB grows by the agility bonus and its pass attack bonus is set. Both are
        // shown and the gauge is refreshed.
        ReceiveCard.m_CardInfo.ATB += IncAG;
        ReceiveCard.m_CardInfo.IncATKByPass = IncPass;
        ReceiveCard.ShowPassEffect(IncAG, IncPass);

        ReceiveCard.UpdateATB();
        // The receiver becomes the ball holder before the order is rebuilt.
        BattlePlayManager.Instance.SetBallOwner(ReceiveCard);

        // ACTIONをセットし終わったカードがまだセットされないで扱われるのを防ぐため、I+1にしておく
        ReceiveCard.m_CardInfo.Priority += 1;
        // The receiver's Priority is raised by 1 only while the order list is rebuilt, then
        // restored.
        CardPanelManager.Instance.SetActionOrderList();
        ReceiveCard.m_CardInfo.Priority -= 1;

        // The stored receiver is cleared, then ATB restarts, which ends the pass.
        BattlePlayManager.Instance.PassReceiveCard = null;

        BattleSceneManager.Instance.ReStartATB(null);
    }

    public void ShowPassEffect(int nIncATB, int nIncATK)
    {
        m_EffectByPass.gameObject.SetActive(true);
        m_EffectByPass.SetEffect(nIncATB, nIncATK);
    }

    public void ShowBlockEffect(int nDecATB)
    {
        m_EffectByBlock.gameObject.SetActive(true);
        m_EffectByBlock.SetEffect(nDecATB);
    }

    /// <summary>
    /// GKカードかどうか
    /// </summary>
    public bool IsGK()
    {
        // Set from Card.IsGK in SetCardInfo.
        return m_bIsGK;
    }

    /// <summary>
    /// スキルを取得した時のスキル効果表示処理
    /// </summary>
    public void ShowReceiveSkillEffectAtCreate()
    {
        //スキルエフェクトの表示フラグを持っているので、セットされているかどうか内部で判断させる
        bool bSetSkEffect = false;

        // Shows pop-ups for effects whose IsEffectShow is set, and clears each flag so it shows
        // once. HP effects go to the HP panel. Others go to the non-HP panel unless the skill text
        // is "0".
        Transform SkillEffectParnetHP = m_SkillReceiveEffect.transform.Find("CardSkillEffectHP");
        Transform SkillEffectParnetNotHP = m_SkillReceiveEffect.transform.Find("CardSkillEffectNotHP");

        // Each flagged effect sets bSetSkEffect and has its flag cleared before the "0" check, so
        // a skipped effect is still used up.
        for(int i = 0; i < m_CardInfo.ListSKEffect.Count; i++)
        {
            SKCardEffect SKCardEffectInst = m_CardInfo.ListSKEffect[i];
            if(SKCardEffectInst.IsEffectShow)
            {
                bSetSkEffect = true;

                //表示フラグは折る
                m_CardInfo.ListSKEffect[i].IsEffectShow = false;

                if(IsEffectHP((eSKEFFECT)(m_CardInfo.ListSKEffect[i].eSkillEffect)))
                {
                    // Each HP effect is passed its value, and each non-HP effect is passed its
                    // skill index.
                    SkillEffectParnetHP.gameObject.SetActive(true);
                    SkillEffectParnetHP.GetComponent<CardSkillEffectHP>().SetEffect((eSKEFFECT)SKCardEffectInst.eSkillEffect, SKCardEffectInst.EffectValue);
                }
                else
                {
                    Skill SkObject = SingletonBehaviour<DBManager>.Instance.GetSkill(SKCardEffectInst.SkillIndex);
                    if(SkObject.Sk_effect_text == "0")
                    {
                        //テキスト「0」で本文を空白で作っているスキルはエフェクトを表示させない
                        continue;
                    }

                    //本文の空白チェック
                    SkillEffectParnetNotHP.gameObject.SetActive(true);
                    SkillEffectParnetNotHP.GetComponent<CardSkillEffectNotHP>().SetEffect((eSKEFFECT)SKCardEffectInst.eSkillEffect, SKCardEffectInst.SkillIndex);
                    
                }
            }
        }

        // Effects that tick each round are handled the same way.
        for (int i = 0; i < m_CardInfo.ListRoundTickEffect.Count; i++)
        {
            SKCardRoundTickEffect SKCardRoundTickEffectInst = m_CardInfo.ListRoundTickEffect[i];
            if (SKCardRoundTickEffectInst.IsEffectShow)
            {
                bSetSkEffect = true;

                //表示フラグは折る
                m_CardInfo.ListRoundTickEffect[i].IsEffectShow = false;

                if (IsEffectHP((eSKEFFECT)(m_CardInfo.ListRoundTickEffect[i].eSkillEffect)))
                {
                    SkillEffectParnetHP.gameObject.SetActive(true);
                    SkillEffectParnetHP.GetComponent<CardSkillEffectHP>().SetEffect(SKCardRoundTickEffectInst.eSkillEffect, SKCardRoundTickEffectInst.EffectValue);
                }
                else
                {
                    Skill SkObject = SingletonBehaviour<DBManager>.Instance.GetSkill(SKCardRoundTickEffectInst.SkillIndex);
                    if (SkObject.Sk_effect_text == "0")
                    {
                        //テキスト「0」で本文を空白で作っているスキルはエフェクトを表示させない
                        continue;
                    }

                    //本文の空白チェック
                    SkillEffectParnetNotHP.gameObject.SetActive(true);
                    SkillEffectParnetNotHP.GetComponent<CardSkillEffectNotHP>().SetEffect(SKCardRoundTickEffectInst.eSkillEffect, SKCardRoundTickEffectInst.SkillIndex);

                }
            }
        }

        //明確にやりたいことは伝わらないが、1つでもエフェクトを
        //指定されていたら、このエフェクトの親は表示させるというのを
        //作りたかった、HPエフェクト表示されていないのに、回復位置がかわるバグが発生していたので
        if(bSetSkEffect && SkillEffectParnetHP.gameObject.activeSelf)
        {
            // HP entries are stacked downwards 80 apart, starting from the centred first position.
            // The card pulse plays only when the HP panel is showing.
            int nChildCount = SkillEffectParnetHP.childCount;
            float fFirstPosY = UIUtil.GetFirstPositionByCenterAlign(0.0f, c_fCardSkillEffectSize, nChildCount, 0.0f);
            for(int i = 0; i < nChildCount; i++)
            {
                SkillEffectParnetHP.GetChild(i).localPosition = Vector3.down * fFirstPosY + Vector3.down * c_fCardSkillEffectSize * i;
            }
            //ここで、光エフェクト山形ビーサが表示されるのでここで呼ぶ
            SetShowReceiveSkillEffect();
        }
    }

    /// <summary>
    /// スキルによるHP回復エフェクト作成用
    /// </summary>
    public void ShowRecoverHPSkillEffectAtCreate(int nIncHP)
    {
        // Shows one recovery entry in the HP panel and hides the non-HP panel.
        Transform SkillEffectParnetHP = m_SkillReceiveEffect.transform.Find("CardSkillEffectHP");
        Transform SkillEffectParnetNotHP = m_SkillReceiveEffect.transform.Find("CardSkillEffectNotHP");

        SkillEffectParnetHP.gameObject.SetActive(true);
        SkillEffectParnetNotHP.gameObject.SetActive(false);
        SkillEffectParnetHP.GetComponent<CardSkillEffectHP>().SetEffect(eSKEFFECT.SK_Eff_RecoveryHPByDamage, nIncHP);

        // Only the first child is placed, because exactly one entry is shown.
        int nChildCount = 1;

        float fFirstPosY = UIUtil.GetFirstPositionByCenterAlign(0.0f, c_fCardSkillEffectSize, nChildCount, 0.0f);
        for (int i = 0; i < nChildCount; i++)
        {
            SkillEffectParnetHP.GetChild(i).localPosition = Vector3.down * fFirstPosY + Vector3.down * c_fCardSkillEffectSize * i;
        }

        SetShowReceiveSkillEffect();
    }

    /// <summary>
    /// スキルによるHP回復エフェクト作成用
    /// </summary>
    public void ShowRecoverHPSkillEffect(eSKEFFECT type, float fIncRateHP)
    {
        // Like ShowRecoverHPSkillEffectAtCreate, but with a caller-given effect type and rate in
        // place of a flat amount.
        Transform SkillEffectParnetHP = m_SkillReceiveEffect.transform.Find("CardSkillEffectHP");
        Transform SkillEffectParnetNotHP = m_SkillReceiveEffect.transform.Find("CardSkillEffectNotHP");

        SkillEffectParnetHP.gameObject.SetActive(true);
        SkillEffectParnetNotHP.gameObject.SetActive(false);
        SkillEffectParnetHP.GetComponent<CardSkillEffectHP>().SetEffect(type, fIncRateHP);

        int nChildCount = 1;
        float fFirstPosY = UIUtil.GetFirstPositionByCenterAlign(0.0f, c_fCardSkillEffectSize, nChildCount, 0.0f);
        for (int i = 0; i < nChildCount; i++)
        {
            SkillEffectParnetHP.GetChild(i).localPosition = Vector3.down * fFirstPosY + Vector3.down * c_fCardSkillEffectSize * i;
        }

        SetShowReceiveSkillEffect();
    }

    public void SetShowReceiveSkillEffect()
    {

        //エフェクト
        Vector3 Scale = Vector3.one * 1.2f;
        // Scales the card to 1.2 and back once in 0.2 s. EndScaleShowSkillEffect then removes the
        // tween.
        TweenScale TwScale = TweenScale.Begin(gameObject, c_fAttackMoveTime, Scale);
        TwScale.method = UITweener.Method.EaseInOut;
        TwScale.style = UITweener.Style.PingPongLimitedCount;
        TwScale.pingPongCount = 1;
        TwScale.onFinished = EndScaleShowSkillEffect;

        //光
        m_EnableSelect.gameObject.SetActive(true);
        // Reuses the turn highlight with a 0.4 s fade. EndActionOrderAlpha hides it.
        m_EnableSelect.GetComponent<TweenAlpha>().Play(true);
        m_EnableSelect.GetComponent<TweenAlpha>().Reset();
        m_EnableSelect.GetComponent<TweenAlpha>().duration = 0.4f;
        m_EnableSelect.GetComponent<TweenAlpha>().onFinished = EndActionOrderAlpha;

        //HPエフェクト親
        Transform SkillEffectParnetHP = m_SkillReceiveEffect.transform.Find("CardSkillEffectHP");

        // The HP panel's scale, position and alpha tweens are restarted from the start.
        SkillEffectParnetHP.GetComponent<TweenScale>().Play(true);
        SkillEffectParnetHP.GetComponent<TweenScale>().Reset();
        SkillEffectParnetHP.GetComponent<TweenPosition>().Play(true);
        SkillEffectParnetHP.GetComponent<TweenPosition>().Reset();


        //明るさ調整・アニメーションの終了　終了アニメーションで分けて動かすとズレが出るので、EffectParentで終了アニメーションを行う
        SkillEffectParnetHP.GetComponent<TweenAlpha>().Play(true);
        SkillEffectParnetHP.GetComponent<TweenAlpha>().Reset();
        // The alpha tween's end hides the panel and stops its tweens.
        SkillEffectParnetHP.GetComponent<TweenAlpha>().onFinished = EndSkillReceiveEffectAlpha;
    }

    /// <summary>
    /// The scale tween component is destroyed, so the next TweenScale.Begin on this object starts
    /// with a new one.
    /// </summary>
    private void EndScaleShowSkillEffect(UITweener tween)
    {
        //Scaleが2度min,maxを行っているが、2度目から表示されないようにbug対策
        Destroy(tween);
    }

    /// <summary>
    /// Disables the panel's three tweens and hides it, so they do not run again until restarted.
    /// </summary>
    private void EndSkillReceiveEffectAlpha(UITweener tween)
    {
        tween.transform.GetComponent<TweenScale>().enabled = false;
        tween.transform.GetComponent<TweenPosition>().enabled = false;
        tween.transform.GetComponent<TweenAlpha>().enabled = false;
        tween.gameObject.SetActive(false);
    }

    /// <summary>
    /// SkillEffectIconの表示
    /// </summary>
    public void UpdateSkillEffectIcon()
    {
        //表示・非表示の切り替えは、特殊アニメーション、アニメーション調整などにかなり時間を食われたことで
        //次のアイコン表示判定に重めに書かないと表示処理が追い付かず、処理が止まった。
        float fTweenFactorBeatIcon = m_ParentSkillEffectIcon.Find("SprIcon0").GetComponent<TweenAlpha>().tweenFactor;

        // Holds the skill IDs already shown. Its count is also the next free slot, so icons fill
        // SprIcon0 upwards. Example: effects A, B, A, C give A, B and C in slots 0 to 2, and slot
        // 3 is hidden.
        List<int> ListSkillSetted = new List<int>();
        //パネル表示は、処理が有効な状態のスキルは、全てアイコン表示を行う
        foreach (SKCardEffect SKEffectInst in m_CardInfo.ListSKEffect.Where(prop => prop.IsValidConditionList()))
        {
            // An effect is skipped when its skill is not found, when it is not active and has no
            // buff effect, when four icons are already shown, or when its LivedATB is 0 or less.
            Skill SkillInfo = SingletonBehaviour<DBManager>.Instance.GetSkill(SKEffectInst.SkillIndex);
            if (SkillInfo == null)
            {
                continue;
            }

            if(SKEffectInst.SkillType != eSkType.active)
            {
                if(SkillInfo.Sk_skill_buffeffect == 0)
                {
                    continue;
                }
            }

            //既に4つ以上表示している限り、これ以上表示をしない（アイコンの表示位置調整はパネルで行うが、３つ目を横、４つ目を下に置くという流れで作る型に向けて行う）
            if(ListSkillSetted.Count >= c_MaxEnableSkillEffIcon)
            {
                continue;
            }

            if(SKEffectInst.LivedATB <= 0)
            {
                continue;
            }

            //スキル表示を1回のみに制御する
            bool bFlag = false;
            // Several effects from one skill produce a single icon.
            foreach (int SettedSkillIndex in ListSkillSetted)
            {
                if (SettedSkillIndex == SkillInfo.Sk_ID)
                {
                    bFlag = true;
                }
            }

            //同スキルで始めて表示をする場合
            if (!bFlag)
            {
                GameObject IconParent = m_ParentSkillEffectIcon.Find(string.Format("SprIcon{0}", ListSkillSetted.Count)).gameObject;
                IconParent.SetActive(true);
                IconParent.GetComponent<UISprite>().spriteName = Singleton<ResourceManager>.Instance.GetBuffIconName(SKEffectInst.eSkillEffect);
                // The fade is started and set to the same tweenFactor as CardPanelManager's
                // messenger alpha, so all icons pulse together.
                IconParent.GetComponent<TweenAlpha>().Play(true);
                //フレームの光が経てる時と明るさを同期させる
                IconParent.GetComponent<TweenAlpha>().tweenFactor = CardPanelManager.Instance.m_MessengerAlpha.tweenFactor;

                //表示リストに追加
                ListSkillSetted.Add(SkillInfo.Sk_ID);
            }
        }

        //パネル表示は、処理が有効な状態のスキルは、全てアイコン表示を行う
        foreach (SKCardRoundTickEffect SKEffectInst in m_CardInfo.ListRoundTickEffect.Where(prop => prop.IsValidConditionList()))
        {
            // Round-tick effects pass the same filters, except the LivedATB check.
            Skill SkillInfo = SingletonBehaviour<DBManager>.Instance.GetSkill(SKEffectInst.SkillIndex);
            if (SkillInfo == null)
            {
                continue;
            }

            if(SKEffectInst.SkillType != eSkType.active)
            {
                if(SkillInfo.Sk_skill_buffeffect == 0)
                {
                    continue;
                }
            }

            //既に4つ以上表示している限り、これ以上表示をしない（アイコンの表示位置調整はパネルで行うが、３つ目を横、４つ目を下に置くという流れで作る型に向けて行う）
            if(ListSkillSetted.Count >= c_MaxEnableSkillEffIcon)
            {
                continue;
            }

            //スキル表示を1回のみに制御する
            bool bFlag = false;
            foreach (int SettedSkillIndex in ListSkillSetted)
            {
                if (SettedSkillIndex == SkillInfo.Sk_ID)
                {
                    bFlag = true;
                }
            }

            //同スキルで始めて表示をする場合
            if (!bFlag)
            {
                GameObject IconParent = m_ParentSkillEffectIcon.Find(string.Format("SprIcon{0}", ListSkillSetted.Count)).gameObject;
                IconParent.SetActive(true);
                IconParent.GetComponent<UISprite>().spriteName = Singleton<ResourceManager>.Instance.GetBuffIconName(SKEffectInst.eSkillEffect);
                IconParent.GetComponent<TweenAlpha>().Play(true);
                //フレームの光が経てる時と明るさを同期させる
                IconParent.GetComponent<TweenAlpha>().tweenFactor = CardPanelManager.Instance.m_MessengerAlpha.tweenFactor;

                //表示リストに追加
                ListSkillSetted.Add(SkillInfo.Sk_ID);
            }
        }

        // Slots past the last icon used are hidden.
        for (int i = ListSkillSetted.Count; i < c_MaxEnableSkillEffIcon; i++)
        {
            m_ParentSkillEffectIcon.Find(string.Format("SprIcon{0}", i)).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// HPへの影響を与えるスキル効果当たか
    /// </summary>
    /// <returns>TRUE or FALSE</returns>
    public static bool IsEffectHP(eSKEFFECT eEffect)
    {
        // Only these four effects count as HP effects and use the HP pop-up panel.
        switch (eEffect)
        {
            case eSKEFFECT.SK_Eff_IncHP:
            case eSKEFFECT.SK_Eff_IncRateHP:
            case eSKEFFECT.SK_Eff_IncRateMaxHP:
            case eSKEFFECT.SK_Eff_DecRateMaxHP:
                return true;
            default:
                return false;
        }
    }

    public void ConsumeSkillSpirits(Skill SkillData)
    {
        // Cost is Sk_Max_Level × 100, so a max level of 3 costs 300 spirits. Each pass adds 20.
        int IncConst = (int)SkillData.Sk_Max_Level * 100;
        m_Owner.BattleSpirits -= IncConst;
    }

    public bool IsValidSkillSpirits()
    {
        // A card with no active skill can never pay.
        if (m_CardInfo.data.ActiveSkill == null)
        {
            return false;
        }

        // Uses the same cost formula as ConsumeSkillSpirits, but reads the skill from
        // data.ActiveSkill.
        int IncConst = (int)m_CardInfo.data.ActiveSkill.Sk_Max_Level * 100;
        if (m_Owner.BattleSpirits >= IncConst)
        {
            return true;
        }

        return false;
    }

    private void BaseCommandClick()
    {
        // The order list is rebuilt before each button-driven command.
        CardPanelManager.Instance.SetActionOrderList();
    }

    /// <summary>
    /// Hands this card to its BattleAI.
    /// </summary>
    public void StartBattleAI()
    {
        m_BattleAI.StartBattleAI(this);
    }

    // Critical確率を判定する処理
    public void SetCritical(BattleCard TargetCard)
    {
        // Clears this card's critical state and the target's AttackedCritical first. The tutorial
        // never rolls criticals.
        m_CardInfo.Critical = false;
        m_CardInfo.CriticalAtk = 0.0f;
        TargetCard.AttackedCritical = false;

        if (TutorialManager.CreateInstance == true)
        {
            return;
        }

        // The chance is this card's CriticalChance plus the target's DecRateCriticalEnemy. For
        // example, 0.25 and -0.1 give 0.15, which is passed as 15 out of 100.
        float fCriticalChance = m_CardInfo.CriticalChance + TargetCard.m_CardInfo.DecRateCriticalEnemy;
        if (fCriticalChance > 0.0f && Util.IsSuccessProbability(100, (int)(Mathf.Max(0.0f, fCriticalChance) * 100f)))
        {
            m_CardInfo.Critical = true;
            // A critical sets CriticalAtk to 0.5, which the damage methods add into their
            // multiplier. It also flags the target and can fire the critical passive.
            m_CardInfo.CriticalAtk = 0.5f;
            TargetCard.AttackedCritical = true;

            // Critical発生時のパッシブ判定を作成
            if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_CriticalAttack))
            {
                BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_CriticalAttack);
            }
        }
    }
}
