/*
 * Drives the gacha menu: seven checkboxes act as radio buttons, each wired to its own tab page,
 * and a mileage bar shows the saved gacha points. Awake links each checkbox to its tab. Start
 * fills each tab's gacha data, locks the group so one box always stays checked, and checks the
 * rare tab. OnUnload reverses that lock. A server result arrives in OnRecvGacha, which hides this
 * panel and hands the cards to GachaPerformPage. Static properties hold the current event, its end
 * time and the free-gacha times; the free checks compare against local DateTime.Now.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GachaScenePanel : MonoBehaviour
{
  public const uint SeasonTermSec = 7 * 24 * 60 * 60; //(604800); // = 1주일
  public const uint FreeGachaTermSec = 259200; // (259200); // = 3일

  public const uint FreeFriendGachaTermSec = 86400; // = 1일

  public static GachaScenePanel Instance { get; private set; }

  public static GachaEvent GachaEventInfo { get; set; }

  public static int GachaEventManagerID { get; set; }
  public static DateTime EventEndTime { get; set; }
  public static DateTime FreeGachaTime { get; set; }
  public static bool IsFreeGachaTime {
    // True once the stored time is at or before the current local time.
    get { return FreeGachaTime.CompareTo(DateTime.Now) <= 0; }
  }
  public static DateTime FreeFriendGachaTime { get; set; }
  public static bool IsFreeFriendGachaTime { get { return FreeFriendGachaTime.CompareTo(DateTime.Now) <= 0; } }

  public bool IsBySkill { get; private set; }

  #region checkBox

  public UICheckbox m_RareGachaRadioBtn;
  public UICheckbox m_FireGachaRadioBtn;
  public UICheckbox m_WindGachaRadioBtn;
  public UICheckbox m_ElectricGachaRadioBtn;
  public UICheckbox m_LightGachaRadioBtn;
  public UICheckbox m_DarknessGachaRadioBtn;
  public UICheckbox m_FriendGachaRadioBtn;
  private List<UICheckbox> m_RadioBtnList = new List<UICheckbox>();

  #endregion checkBox

  #region tabPage

  public TabPageBehaviour m_RareGachaTab;
  public TabPageBehaviour m_FireGachaTab;
  public TabPageBehaviour m_WindGachaTab;
  public TabPageBehaviour m_ElectricGachaTab;
  public TabPageBehaviour m_LightGachaTab;
  public TabPageBehaviour m_DarknessGachaTab;
  public TabPageBehaviour m_FriendGachaTab;

  #endregion tabPage

  public TweenPosition m_TitleBarTw;
  public TweenPosition m_BottomBarTw;

  #region mileage

  public UISlider m_MileageProgressBar;
  public TweenAlpha m_MileageProgressBarTw;
  public GameObject m_MileageRotateEffObj;

  #endregion mileage

  public GachaPerformPage m_PerformPage;

  public MsgBoxCardList m_MsgBoxCardList;

  public GameObject PrefabMentSoundPopup;

  #region api구독자

  /// <summary>
  /// Clears the static Instance and the awake flag so a later load starts fresh.
  /// </summary>
  private void OnDestroy()
  {
    IsAwaked = false;
    Instance = null;
  }

  #endregion api구독자

  public bool IsAwaked { get; private set; }

  protected void Awake()
  {
    // Guarded because Start calls Awake itself if it has not run yet.
    if(IsAwaked == true)
      return;
    IsAwaked = true;

    m_RareGachaRadioBtn.onStateChange = (bool state) => { m_RareGachaTab.OnStateChange(state); };
    m_FireGachaRadioBtn.onStateChange = (bool state) => { m_FireGachaTab.OnStateChange(state); };
    m_WindGachaRadioBtn.onStateChange = (bool state) => { m_WindGachaTab.OnStateChange(state); };
    m_ElectricGachaRadioBtn.onStateChange = (bool state) => { m_ElectricGachaTab.OnStateChange(state); };
    m_LightGachaRadioBtn.onStateChange = (bool state) => { m_LightGachaTab.OnStateChange(state); };
    m_DarknessGachaRadioBtn.onStateChange = (bool state) => { m_DarknessGachaTab.OnStateChange(state); };
    m_FriendGachaRadioBtn.onStateChange = (bool state) => { m_FriendGachaTab.OnStateChange(state); };

    // The list order sets the order in which Start and OnUnload visit the boxes.
    m_RadioBtnList.Add(m_RareGachaRadioBtn);
    m_RadioBtnList.Add(m_FireGachaRadioBtn);
    m_RadioBtnList.Add(m_WindGachaRadioBtn);
    m_RadioBtnList.Add(m_ElectricGachaRadioBtn);
    m_RadioBtnList.Add(m_LightGachaRadioBtn);
    m_RadioBtnList.Add(m_DarknessGachaRadioBtn);
    m_RadioBtnList.Add(m_FriendGachaRadioBtn);
  }


  protected void OnEnable()
  {
    CSoundManager.Instance.PlayGachaBgSound();

    var curPoint = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.GachaSavedPoint;

    // The bar empties as points rise toward 110. For example, 55 points gives 0.5, and 110 or more
    // gives 0, which also starts the blinking tween and the rotating effect.
    m_MileageProgressBar.sliderValue = Mathf.Clamp01(1f - (curPoint / 110f));
    if(curPoint >= 110)
    {
      m_MileageProgressBarTw.Play(true);
      m_MileageProgressBarTw.Reset();
   
      m_MileageRotateEffObj.SetActive(true);
        
    }
    else
    {
      // Below the cap, the bar is left fully opaque and its tween stays off.
      m_MileageProgressBarTw.alpha = 1f;
      m_MileageProgressBarTw.enabled = false;
    
      m_MileageRotateEffObj.SetActive(false);
        
    }
  }

  public void Start()
  {
    if(IsAwaked == false)
      Awake();
    Instance = this;

    IsBySkill = MsgOverScenesManager.Instance.HasMsg("GachaBySkill");

    gameObject.SetActive(true);

    AppBackButtonManager.Instance.AddObject(this);

    // The rare tab uses the static event data, each element tab gets its data from DBManager, and
    // the friend tab gets null.
    m_RareGachaTab.GetComponent<GachaSceneTab>().GachaInfo = GachaScenePanel.GachaEventInfo;
    m_FireGachaTab.GetComponent<GachaSceneTab>().GachaInfo = SingletonBehaviour<DBManager>.Instance.GetGachaColor(eChElement.fire);
    m_WindGachaTab.GetComponent<GachaSceneTab>().GachaInfo = SingletonBehaviour<DBManager>.Instance.GetGachaColor(eChElement.wind);
    m_ElectricGachaTab.GetComponent<GachaSceneTab>().GachaInfo = SingletonBehaviour<DBManager>.Instance.GetGachaColor(eChElement.electric);
    m_LightGachaTab.GetComponent<GachaSceneTab>().GachaInfo = SingletonBehaviour<DBManager>.Instance.GetGachaColor(eChElement.light);
    m_DarknessGachaTab.GetComponent<GachaSceneTab>().GachaInfo = SingletonBehaviour<DBManager>.Instance.GetGachaColor(eChElement.darkness);
    m_FriendGachaTab.GetComponent<GachaSceneTab>().GachaInfo = null;

    foreach(var e in m_RadioBtnList)
    {
      // With none allowed, one box must stay checked. Checking the rare box then fires its
      // onStateChange, which opens the rare tab.
      e.optionCanBeNone = false;
    }
    m_RareGachaRadioBtn.isChecked = true;

    if(TutorialManager.CreateInstance == true)
    {
      SingletonBehaviour<TutorialManager>.Instance.Initialize();
    }

    MsgOverScenesManager.Instance.PopAllMsg(gameObject);
    MatchManager.Instance.InitializePlayStart();
  }

  /// <summary>
  /// Undoes Start: it allows none again and unchecks the checked box, which sends
  /// OnStateChange(false) to its tab.
  /// </summary>
  public void OnUnload()
  {
    foreach(var e in m_RadioBtnList)
    {
      if(e.isChecked == true)
      {
        e.optionCanBeNone = true;
        e.isChecked = false;
      }
    }
  }

  public void OnClickPrevSceneBtn()
  {

    if(TutorialManager.CreateInstance == true)
    {
      if(SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_GACHA10))
      {
        SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
      }
    }

    AppBackButtonManager.Instance.RemoveObject(this);

    SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.GACHA, false);
    // Restores the main menu music for the page currently shown.
    CSoundManager.Instance.PlayBGM((int)MenuMain.instance.CurPage);
  }

  public void AppBackButtonClick()
  {
    // While the reveal page is active, the back button is consumed and the waiting flag is
    // cleared.
    if(m_PerformPage.gameObject.activeSelf == true)
    {
      AppBackButtonManager.Instance.Waiting = false;
      return;
    }

    OnClickPrevSceneBtn();
  }

  public void OnRecvGacha(SC_Gacha msg)
  {
    List<InvenCard> cards = new List<InvenCard>();
    List<bool> isNews = new List<bool>();

    // Builds parallel card and new-flag lists from the first msg.count entries; a card counts as
    // new when isnewcard is 1.
    for(int i = 0; i < msg.count; ++i)
    {
      cards.Add(new InvenCard(ref msg.info[i]));
      isNews.Add(msg.info[i].isnewcard == 1);
    }

    gameObject.SetActive(false);

    // gacha_type 0 is passed as the rare-gacha flag, which GachaPerformPage.GetGp checks.
    m_PerformPage.Open(cards, isNews, msg.gacha_type == 0);

    if(TutorialManager.CreateInstance == true)
    {
      if(SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_GACHA7))
      {
        SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
      }
    }
  }

  void GachaBySkill(SC_Gacha msg)
  {
    OnRecvGacha(msg);
  }

  public void OnRecvGachaFail(int resultCode)
  {

    // Only codes 2 and 3 show a message box; any other code shows nothing.
    switch (resultCode)
    {
      case 2:
        MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyCash("ui_transfer_chronostone_shortage_title", "ui_cashshop_chrono_shortage");
        break;
      case 3:
        MsgBoxManager.Instance.MsgBoxNotice.Open(null, null, "ui_n_info_req_fp", null, null, false);
        break;
    }


  }
}
