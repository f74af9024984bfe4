/*
 * Runs the single-card gacha scene. A purchase either goes to the server as a CS_Box request or,
 * when the network is not active, draws a card locally; in both cases Play shows the common clip
 * idling on its touch loop. A screen click plays the common intro, whose end frame hands over to
 * the gold or silver clip chosen by the card's value, and frame scripts on that clip start the
 * flash effects and then the rarity text. The text frame marks the sequence as ended, and the next
 * click opens the card info popup and returns to the start state. Meanwhile a background image
 * cycles through a fixed list of character IDs.
 */
using UnityEngine;
using pumpkin.events;
using pumpkin.swf;


public class GachaMain : MonoBehaviour 
{
    /// <summary>
    /// Index 0 selects m_McSilverPlay and 1 selects m_McGoldPlay.
    /// </summary>
    enum eCardValue : int
    {
        SILVER = 0,
        GOLD = 1,
    }

    readonly int[] m_GoldCharImgIDs = new int[] { 23214, 23101, 21214, 21215 };

    public BasePumpkinBehaviour m_McCommonPlay;
    public BasePumpkinBehaviour m_McSilverPlay;
    public BasePumpkinBehaviour m_McGoldPlay;

    public GameObject m_LineEff;
    public GameObject m_CoverEff;
    public GameObject m_TxtEff;
    public UISprite m_TxtEffSpr;

    public FullSizeCard m_FullSizeCard;
    public GameObject m_StartPanelObj;

    public UITexture m_GoldCharImg;

    private eCardValue m_CardValue;
    /// <summary>
    /// Setting the value also retimes the flash tweens, because the two clips can place their frame
    /// labels differently.
    /// </summary>
    eCardValue CardValue
    {
        get { return m_CardValue; }
        set
        {
            m_CardValue = value;
            CalcCardEffDuration();
        }
    }

    /// <summary>
    /// m_IsClicked blocks repeated clicks while an animation runs. m_IsEnd tells OnClickScreen
    /// whether the next click starts the animation or shows the result.
    /// </summary>
    bool m_IsClicked;
    bool m_IsEnd;

    InvenCard m_Card;
    bool m_IsNew;

    int m_CurGoldCharImgIdx;

    bool IsBySkill { get; set; }

	void Start () 
    {
        // Loops the common clip between its touch labels until a click jumps to Play_S.
        m_McCommonPlay.root.addFrameScript("Touch_E", e =>
        {
            m_McCommonPlay.root.gotoAndPlay("Touch_S");
        });

        m_McCommonPlay.root.addFrameScript("Play_E", e =>
        {
            m_McCommonPlay.root.stop();
            m_McCommonPlay.gameObject.SetActive(false);

            // The clip is chosen when Play_E is reached, so CardValue must be set before the intro
            // ends; CreateCard and OnRecvCard set it before calling Play.
            BasePumpkinBehaviour play = CardValue == eCardValue.GOLD ? m_McGoldPlay : m_McSilverPlay;
            play.gameObject.SetActive(true);
            play.root.gotoAndPlay("Card_S");

            //카드 번쩍임에 맞춰 사운드 재생
            //snd_card_gold snd_card_silver
            CSoundManager.Instance.PlaySound(CardValue == eCardValue.GOLD ? "snd_card_gold" : "snd_card_silver");
        });

        // fla명명규칙 잘못됨.. Silver가 브론즈 임
        m_McSilverPlay.root.addFrameScript("Card_P", StartCardEff);
        m_McGoldPlay.root.addFrameScript("Card_P", StartCardEff);

        m_McSilverPlay.root.addFrameScript("Txt_P", StartRareTxtEff);
        m_McGoldPlay.root.addFrameScript("Txt_P", StartRareTxtEff);

        // When the cover fill finishes, the card's character voice is played.
        m_CoverEff.GetComponent<TweenFill>().onFinished = (tw) =>
        {
            tw.gameObject.SetActive(false);
            CSoundManager.Instance.PlayCharBattleSound(m_Card.ID, true);
        };

        m_LineEff.GetComponent<TweenPosition>().onFinished = (tw) =>
        {
            tw.gameObject.SetActive(false);
        };

        // Runs before the image cycling starts so the clips and effects begin hidden.
        ReturnToStart();

        TweenAlpha alpha = m_GoldCharImg.GetComponent<TweenAlpha>();
        alpha.onPingPonged = (tw) =>
            {
                ChangeCharImg();
            };
        // The first ping-pong loads entry 1, and later ones load entries 2, 3 and then 0.
        m_CurGoldCharImgIdx = 1;
        alpha.Play(true);
        alpha.Reset();

        Singleton<MsgOverScenesManager>.Instance.PopAllMsg(gameObject);

        AppBackButtonManager.Instance.AddObject(this);
    }

    void ChangeCharImg()
    {
        // Looks up the character at the current index and loads its card texture onto
        // m_GoldCharImg.
        Character charInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(m_GoldCharImgIDs[m_CurGoldCharImgIdx]);
        string cardName = Singleton<ResourceManager>.Instance.GetCardImageCSName(charInfo);
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_GoldCharImg.gameObject, cardName, typeof(UITexture), false);

        m_CurGoldCharImgIdx++;

        // Wraps around, so with four IDs the index runs 1, 2, 3, 0, 1 and so on.
        if (m_CurGoldCharImgIdx >= m_GoldCharImgIDs.Length)
            m_CurGoldCharImgIdx = 0;
    }

    void ClearCard()
    {
        m_LineEff.SetActive(false);
        m_CoverEff.SetActive(false);
        m_TxtEff.SetActive(false);
        m_FullSizeCard.gameObject.SetActive(false);
    }

    void CalcCardEffDuration()
    {
        BasePumpkinBehaviour play = CardValue == eCardValue.GOLD ? m_McGoldPlay : m_McSilverPlay;

        // The tween duration is the time between the Card_P and Txt_P labels. For example, labels
        // 30 frames apart at 30 fps give 1 second, so the line and cover effects end as the rarity
        // text appears.
        float a = (float)(play.root.getFrameLabel("Txt_P") - play.root.getFrameLabel("Card_P")) 
            / play.GetComponent<MovieClipBehaviour>().fps;

        m_LineEff.GetComponent<TweenPosition>().duration = a;
        m_CoverEff.GetComponent<TweenFill>().duration = a;
    }

    void OnClickScreen()
    {
        if (m_IsClicked)
            return;

        // Clicks are ignored while the start panel with the purchase buttons is showing.
        if (m_StartPanelObj.activeSelf)
            return;

        m_IsClicked = true;

        if (m_IsEnd)
        {
            // 카드 정보 보여주고 
            MsgBoxManager.Instance.CardInfoPopup.Open(m_Card, m_IsNew, true);
            // 시작화면으로 돌아가기
            ReturnToStart();
        }
        else
        {
            // 연출 시작
            m_McCommonPlay.root.gotoAndPlay("Play_S");
            CSoundManager.Instance.PlaySound("snd_card_start");
        }
    }

    void ReturnToStart()
    {
        m_Card = null;
        m_IsNew = false;

        m_IsClicked = false;
        m_IsEnd = false;

        ClearCard();

        m_McCommonPlay.gameObject.SetActive(false);
        m_McSilverPlay.gameObject.SetActive(false);

        m_McGoldPlay.gameObject.SetActive(false);

        // After a skill draw the start panel stays hidden, since closing the card info popup then
        // leaves the scene.
        if (IsBySkill == false)
        {
            m_StartPanelObj.SetActive(true);
        }
    }

    void Play()
    {
        // 시작화면, 이전 카드 제거
        m_StartPanelObj.SetActive(false);
        ClearCard();

        // 커먼 재생
        m_McCommonPlay.gameObject.SetActive(true);
        // Touch_S starts the idle loop that waits for the first screen click.
        m_McCommonPlay.root.gotoAndPlay("Touch_S");
    }

    /// <summary>
    /// Runs from the Card_P frame of whichever card clip is playing.
    /// </summary>
    void StartCardEff(CEvent e)
    {
        // 번쩍임 연출 On
        m_LineEff.SetActive(true);
        TweenPosition lineEffTw = m_LineEff.GetComponent<TweenPosition>();
        // Resetting before Play restarts each tween from its start for every new card.
        lineEffTw.Reset();
        lineEffTw.Play();

        m_CoverEff.SetActive(true);
        TweenFill coverTw = m_CoverEff.GetComponent<TweenFill>();
        coverTw.Reset();
        coverTw.Play();

        //카드 번쩍임에 맞춰 사운드 재생
        CSoundManager.Instance.PlaySound("snd_card_get");

        // 카드 On
        m_FullSizeCard.gameObject.SetActive(true);
    }

    void StartRareTxtEff(CEvent e)
    {
        // 문구 On
        m_TxtEff.SetActive(true);
        TweenTransform tw = m_TxtEff.GetComponent<TweenTransform>();
        tw.Reset();
        tw.Play();

        // Reopens clicks so the next tap shows the card info and returns to the start state.
        m_IsClicked = false;
        m_IsEnd = true;
    }

    void CreateCard(int boxIdx)
    {
        // Seeds Unity's random generator from the elapsed time in milliseconds before the draw.
        Random.seed = (int)(Time.time * 1000.0f);

        Box box = SingletonBehaviour<DBManager>.Instance.GetBox(boxIdx);

        // The box picks a drop from a random value between 0 and 1, and the drop then picks the
        // card ID.
        int dropIdx = box.GenDropID(Random.value);
        Drop drop = SingletonBehaviour<DBManager>.Instance.GetDrop(dropIdx);

        int cardIdx = drop.GenCardID();

        // A locally drawn card gets a freshly generated handle and goes straight into the
        // inventory.
        m_Card = new InvenCard(Singleton<HandleGenerator>.Instance.Gen(), cardIdx);
        Singleton<Inventory>.Instance.AddCard(m_Card);

        m_FullSizeCard.CardInfo = m_Card;
        m_TxtEffSpr.spriteName = Singleton<ResourceManager>.Instance.GetRarityTxtSprName(m_Card.CharInfo.Ch_Value);
        m_TxtEffSpr.MakePixelPerfect();

        // Ch_Value below 5 selects the silver clip and 5 or above selects gold; for instance, 4
        // gives SILVER and 6 gives GOLD.
        CardValue = (eCardValue)(m_Card.CharInfo.Ch_Value < 5 ? 0 : 1);
    }

    public void OnRecvCard(SC_Box msg)
    {
        // Builds the card from the server reply with handle 0 and the reply's four stat bonus
        // counts.
        m_Card = new InvenCard(0, msg.created_card_id, 1, 0, 0, msg.iPOWplusCnt, msg.iTECplusCnt, msg.iPHYplusCnt, msg.iSPDplusCnt);
        m_IsNew = msg.isnewcard == 1;

        m_FullSizeCard.CardInfo = m_Card;
        m_TxtEffSpr.spriteName = Singleton<ResourceManager>.Instance.GetRarityTxtSprName(m_Card.CharInfo.Ch_Value);
        m_TxtEffSpr.MakePixelPerfect();

        CardValue = (eCardValue)(m_Card.CharInfo.Ch_Value < 5 ? 0 : 1);
        Play();
    }

    void OnClickGoldBtn()
    {
        // Box 1 costs 30 cash and no FP.
        OnClickGachaStart(1, 30, 0);
    }

    void OnClickSilverBtn()
    {
        // Box 2 costs 200 FP and no cash.
        OnClickGachaStart(2, 0, 200);
    }

    void OnClickGachaStart(int boxIdx, int needCash, int needFP)
    {
        if (SingletonBehaviour<NetworkManager>.Instance.IsActivated)
        {
            // FP is checked before cash, and the offline branch below skips both checks.
            if (SingletonBehaviour<PlayerAssetManager>.Instance.FP < needFP)
            {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, null, "ui_n_info_req_fp");
                return;
            }

            if (SingletonBehaviour<PlayerAssetManager>.Instance.Cash < needCash)
            {
                // Answering yes leads to the cash shop through OpenBuyCashPage.
                MsgBoxManager.Instance.MsgBoxYN.Open(OpenBuyCashPage, null, "ui_cashshop_chrono_shortage");
                return;
            }

            CS_Box reqSendMsg = new CS_Box();
            reqSendMsg.box_id = boxIdx;
            // The card is shown only when the reply arrives, which OnRecvCard takes as an SC_Box.
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(reqSendMsg);
        }
        else
        {
            CreateCard(boxIdx);
            Play();
        }
    }

    void OpenBuyCashPage()
    {
        // Queues a cross-scene message under this key before loading the main scene.
        Singleton<MsgOverScenesManager>.Instance.PutMsg("OpenBuyCashPage", null);
        OnClickPrevSceneBtn();
    }

    void OnClickPrevSceneBtn()
    {
        // Unregisters from the back button manager before the scene changes, matching the
        // AddObject call in Start.
        AppBackButtonManager.Instance.RemoveObject(this);
        SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
    }

    /// <summary>
        /// 스킬에 의해 뽑기
        /// </summary>
        /// <param name="msg"></param>
    void GachaBySkill(SC_Box msg)
    {
        // Keeps ReturnToStart from showing the start panel.
        IsBySkill = true;


        // Once the result's card info popup is closed, this queues the page message with the value
        // 2 and leaves the scene.
        MsgBoxManager.Instance.CardInfoPopup.OnCloseFunc = () =>
            {
                // 스킬 강화 팝업 재추가. 
                Singleton<MsgOverScenesManager>.Instance.PutMsg("InitPageBeforeStart", (int)2); // InitPageBeforeStart 참조해서 호출되는 함수에 매개변수 넘김. 
                OnClickPrevSceneBtn();
            };

        OnRecvCard(msg);
    }

    public void AppBackButtonClick()
    {
        OnClickPrevSceneBtn();
    }
}
