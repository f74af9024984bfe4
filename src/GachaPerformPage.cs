/*
 * Plays the gacha reveal sequence: one screen tap launches one ship for each card received, and
 * after the last one a finish popup opens. Open sets up the run. It gives each ship slot a random
 * start point and a landing point, and builds the list of slots still to launch. OnClickScreen
 * calls CreateShip, which removes a random slot, flies that ship with the next card in order, and
 * passes StartSplashEffect as the ship's callback. A fade-in tween doubles as an input lock, and
 * once the last ship is out it plays in reverse before the popup opens.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GachaPerformPage : MonoBehaviour 
{

  /// <summary>
  /// Ship slot i takes its start and landing point from these lists through m_SpIdxList[i] and
  /// m_LpIdxList[i].
  /// </summary>
  public List<Transform> m_StartPointList;
  public List<Transform> m_LandingPointList; 
  public List<GachaShipBehaviour> m_ShipList;

  // 구름
  public GameObject m_LargeSteamEffObj;

  // 물보라
  public GameObject m_SplashEffObj;

  /// <summary>
  /// These three lists are indexed by ship slot and rebuilt on every Open; m_PlayIdxList holds the
  /// slots not yet launched.
  /// </summary>
  private List<int> m_LpIdxList = new List<int>();
  private List<int> m_SpIdxList = new List<int>();
  private List<int> m_PlayIdxList = new List<int>();



  //10연차 시 페이지 하단 롤링
  public TweenPosition m_GroundTw;

  //10연차 시 페이지 상단 롤링
  public TweenPosition m_SkyTw;

  public GameObject m_TouchScreenEffObj;

  private TweenAlphaGroup m_TouchScreenEffFadeInTw;
  private TweenAlphaGroup m_TouchScreenEffFlickerTw;
  /// <summary>
  /// Kept so that Open can restore the delay after CreateShip sets it to 0 for the final fade.
  /// </summary>
  private float m_TouchScreenEffFadeInTwDefaultDelay;
  public UILabel m_TouchScreenCountLabel;

  public GameObject m_CenterBottomBgObj;

  public GachaFinishPopupBehaviour m_GachaFinishPopup;

  private List<InvenCard> Cards { get; set; }
  private List<bool> IsNews { get; set; }
  private int CurCardIdx { get; set; }

  private bool IsRareGacha { get; set; }
  private bool m_IsInit = false;

  /// <summary>
  /// Runs its body once: it wires each effect's finish callback to hide that effect, and finds the
  /// TweenAlphaGroup with style Once as the fade-in and the one with style Loop as the flicker.
  /// </summary>
  private void Init()
  {
    if(m_IsInit == false)
    {
      m_GroundTw.onFinished = ( tween ) =>
      {
        m_CenterBottomBgObj.SetActive(true);
      };

      var s = m_LargeSteamEffObj.transform.Find("LargeSteamEff").GetComponent<TweenAlpha>();
      s.onFinished = (tween) => 
      {
        m_LargeSteamEffObj.SetActive(false);
      };



      m_SplashEffObj.GetComponent<TweenAlphaGroup>().onFinished = ( tween ) =>
      {
        m_SplashEffObj.SetActive(false);
      };


      var groups = m_TouchScreenEffObj.GetComponents<TweenAlphaGroup>();
      foreach(var tg in groups)
      {
        if(tg.style == UITweener.Style.Once)
        {
          m_TouchScreenEffFadeInTw = tg;
        }
        else if(tg.style == UITweener.Style.Loop)
        {
          m_TouchScreenEffFlickerTw = tg;
        }
      }
      m_TouchScreenEffFadeInTwDefaultDelay = m_TouchScreenEffFadeInTw.delay;

      m_IsInit = true;
    }
  }

  // Use this for initialization
  void Start()
  {
    
	}


  protected void OnEnable()
  {
    CSoundManager.Instance.StopBGM();
    CSoundManager.Instance.PlayGachaBgSound2();
  }


  protected void OnDisable()
  {
    CSoundManager.Instance.StopBGM();
  }

  /// <summary>
  /// Value passed to the ship as its last Create argument: 6 for rarity 3 in a rare gacha,
  /// otherwise 0.
  /// </summary>
  private int GetGp(int rarity)
  {
    if(IsRareGacha == true && rarity == 3)
    {
      return 6;
    }
    else
    {
      return 0;
    }
  }

  /// <summary>
  /// Returns false once every slot has launched. The ship slot is picked at random, while cards are
  /// handed out in order through CurCardIdx.
  /// </summary>
  private bool CreateShip()
  {
    if(m_PlayIdxList.Count < 1)
    {
      return false;
    }

    int idx = UnityEngine.Random.Range(0, m_PlayIdxList.Count);
    int playIdx = (int)m_PlayIdxList[idx];
    m_PlayIdxList.RemoveAt(idx);

    var shipBehaviour = m_ShipList[playIdx];
    var card = Cards[CurCardIdx];
    Transform spointTr = m_StartPointList[m_SpIdxList[playIdx]];
    Transform lpointTr = m_LandingPointList[m_LpIdxList[playIdx]];

    shipBehaviour.Create
    (
      card.CharInfo.Ch_Value,
      spointTr,
      lpointTr,
      GetComponent<CCameraShake>(),
      StartSplashEffect,
      GetGp(card.CharInfo.Ch_Value)
    );
    ++CurCardIdx;

    // The last ship is out: the fade-in plays in reverse with no delay and its callback is swapped
    // to open the popup 3 s later, so the flicker loop is stopped first.
    if(m_PlayIdxList.Count == 0)
    {
      m_TouchScreenEffFadeInTw.delay = 0;
      m_TouchScreenEffFadeInTw.onFinished = (tween) =>
      {
        Invoke("OpenFinishPopup", 3f);
      };

      m_TouchScreenEffFlickerTw.enabled = false;
      m_TouchScreenEffFadeInTw.Play(false);
    }
    else
    {
      m_TouchScreenCountLabel.text = m_PlayIdxList.Count.ToString();
    }

    return true;
  }

  

  void OpenFinishPopup()
  {
    m_GachaFinishPopup.Open(gameObject);
  }


  public void Open(List<InvenCard> cards, List<bool> isNews, bool isRareGacha)
  {
    Init();
    IsRareGacha = isRareGacha;

    // 랜덤시드 초기화 함수(초가 바뀜에 따라 결과값이 달라져야 되니 더해줌).
    DateTime now = DateTime.Now;
    // Millisecond plus second gives a seed from 0 to 1058.
    UnityEngine.Random.seed = now.Millisecond + now.Second;

    // Bad input returns before the page is activated, so nothing is shown.
    if((cards == null) || (cards.Count < 1) || (isNews == null) || (cards.Count != isNews.Count))
    {
      return;
    }

    gameObject.SetActive(true);
    m_CenterBottomBgObj.SetActive(false);

    Cards = cards;
    IsNews = isNews;

    // 전체 초기화
    foreach(var s in m_ShipList)
    {
      s.Clear();
    }

    m_LpIdxList.Clear();
    
    // LP 인덱스 섞기
    List<int> lpIdxList = new List<int>();
    // Draws Cards.Count distinct landing points without replacement and then sorts them. For
    // example, 3 cards over 5 points might draw 4, 0, 2, which become 0, 2, 4, so slot 0 gets the
    // lowest index. This needs at least as many landing points, start points and ships as there
    // are cards.
    for(int i = 0; i < m_LandingPointList.Count; ++i)
    {
      lpIdxList.Add(i);
    }
    for(int i = 0; i < Cards.Count; ++i)
    {
      int lpIdx = UnityEngine.Random.Range(0, lpIdxList.Count);
      m_LpIdxList.Add(lpIdxList[lpIdx]);
      lpIdxList.RemoveAt(lpIdx);
    }
    m_LpIdxList.Sort();

    m_SpIdxList.Clear();  // SP 인덱스 섞기
    List<int> spIdxList = new List<int>();
    for(int i = 0; i < m_StartPointList.Count; ++i)
    {
      spIdxList.Add(i);
    }
    for(int i = 0; i < Cards.Count; ++i)
    {
      int spIdx = UnityEngine.Random.Range(0, spIdxList.Count);
      m_SpIdxList.Add(spIdxList[spIdx]);
      spIdxList.RemoveAt(spIdx);
    }

    // 실행 리스트 초기화
    m_PlayIdxList.Clear();
    for(int i = 0; i < Cards.Count; ++i)
    {
      m_PlayIdxList.Add(i);
    }

    CurCardIdx = 0;

    m_GachaFinishPopup.SetData(cards, isNews);

    m_TouchScreenCountLabel.text = cards.Count.ToString();

    // Play(true) followed by Reset() restarts each tween from its beginning in the forward
    // direction.
    m_SkyTw.Play(true);
    m_SkyTw.Reset();
    m_GroundTw.Play(true);
    m_GroundTw.Reset();

    m_TouchScreenEffFadeInTw.delay = m_TouchScreenEffFadeInTwDefaultDelay;
    // While it fades in, the flicker loop waits; clicks stay ignored until the fade-in finishes.
    m_TouchScreenEffFadeInTw.onFinished = (tween) =>
    {
      m_TouchScreenEffFlickerTw.Play(true);
      m_TouchScreenEffFlickerTw.Reset();
    };

    m_TouchScreenEffFadeInTw.Play(true);
    m_TouchScreenEffFadeInTw.Reset();
  }

  public void OnClickScreen()
  {
    // A running fade-in tween means input is locked.
    if(m_TouchScreenEffFadeInTw.enabled == true)
    {
      return;
    }

    if(CreateShip() == false)
    {
        // With no ships left, the tap is passed to the finish popup if it is open.
        if(m_GachaFinishPopup.gameObject.activeSelf == true)
        {
            m_GachaFinishPopup.OnClick();
        }
    }

    if(TutorialManager.CreateInstance == true)
    {
      if(SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_GACHA8))
      {
        SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
      }
    }
  }


  void StartSplashEffect()
  {
    // Passing true also finds tweens on inactive children; the Init callbacks hide these objects
    // again when they finish.
    UITweener[] lts = m_LargeSteamEffObj.GetComponentsInChildren<UITweener>(true);
    m_LargeSteamEffObj.gameObject.SetActive(true);
    foreach (var t in lts)
    {
      t.Play(true);
      t.Reset();
    }
    
    UITweener[] sts = m_SplashEffObj.GetComponentsInChildren<UITweener>(true);
    m_SplashEffObj.gameObject.SetActive(true);
    foreach( var t in sts )
    {
      t.Play(true);
      t.Reset();
    }
  }
}
