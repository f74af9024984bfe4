/*
 * Shows the cards from a gacha draw as a popup. SetData lays out either one large card or a row of
 * cards, and Open plays the background fade and the cards' move tweens. When the last move
 * finishes, CardFaceUpRoutine turns the cards face up one at a time, and a card marked new pauses
 * the sequence on a card info popup until that popup is closed. IsOpenFinished becomes true only
 * after the face-up steps and a short delay. OnClick waits for it before closing the popup and its
 * ParentObj and returning control to the gacha scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GachaFinishPopupBehaviour : MonoBehaviour
{
    public bool IsOpenFinished { get; set; }
    /// <summary>
    /// OnCardFaceUpFinished sets this at once for a card that is not new, or later when the card
    /// info popup for a new card closes. CheckCardFaceUpFinishedRoutine polls it.
    /// </summary>
    bool IsCardFaceUpFinished { get; set; }

    public TweenAlpha m_BgTw;

    public List<SealedCardBehaviour> m_CardList;
    public SealedCardBehaviour m_SingleCard;

    bool m_IsSingle;

    public GameObject ParentObj { get; private set; }

    void Awake()
    {
        TweenTransform tw = m_SingleCard.GetComponent<TweenTransform>();
        // The single card's move callback is wired once here, while the list cards get theirs on
        // each SetData call.
        tw.onFinished = (tween) =>
        {
            OnMoveFinished();
        };
    }

    public void SetData(List<InvenCard> cards, List<bool> isNews)
    {
        m_SingleCard.gameObject.SetActive(false);

        // 전부 안보이게 한다음
        foreach (SealedCardBehaviour b in m_CardList)
        {
            b.gameObject.SetActive(false);
            // Every callback is cleared first so that only the card chosen below fires
            // OnMoveFinished, and the face-up sequence starts once per opening.
            b.GetComponent<TweenTransform>().onFinished = null;
        }

        // One card uses m_SingleCard. Any other count fills the first cards.Count entries of
        // m_CardList, so the list needs at least that many entries, and isNews needs one flag per
        // card.
        m_IsSingle = cards.Count == 1;

        if ( m_IsSingle )
        {
            m_SingleCard.gameObject.SetActive(true);
            m_SingleCard.SetData(cards[0], isNews[0]);
            m_SingleCard.GetComponent<TweenTransform>().Reset();
        }
        else
        {
            // 등록된 수량만큼 다시 보이게 한다
            for (int i = 0; i < cards.Count; i++)
            {
                SealedCardBehaviour b = m_CardList[i];

                b.gameObject.SetActive(true);
                b.SetData(cards[i], isNews[i]);

                TweenTransform tw = b.GetComponent<TweenTransform>();
                tw.Reset();

                // Only the last card's tween starts the face-up sequence; with three cards that is
                // index 2.
                if (i == cards.Count - 1)
                {
                    tw.onFinished = (tween) =>
                    {
                        OnMoveFinished();
                    };
                }
            }
        }
    }

    public void Open(GameObject parentObj = null)
    {
        ParentObj = parentObj;

        IsOpenFinished = false;

        gameObject.SetActive(true);

        m_BgTw.Play(true);
        m_BgTw.Reset();

        if(m_IsSingle)
        {
            m_SingleCard.GetComponent<TweenTransform>().Play(true);
        }
        else
        {
            foreach (SealedCardBehaviour s in m_CardList)
            {
                // Only the slots that SetData activated are animated.
                if (s.gameObject.activeSelf)
                    s.GetComponent<TweenTransform>().Play(true);
            }
        }
        CSoundManager.Instance.PlaySound("snd_card_acquire_part1");
    }

    void OnMoveFinished()
    {
        StartCoroutine(CardFaceUpRoutine());
    }

    IEnumerator CardFaceUpRoutine()
    {
        if (m_IsSingle)
        {
            OnCardFaceUpFinished(m_SingleCard);
            m_SingleCard.Play();
            yield return null;
        }
        else
        {
            foreach (SealedCardBehaviour s in m_CardList)
            {
                if (s.gameObject.activeSelf)
                {
                    OnCardFaceUpFinished(s);
                    s.Play();
                    // Staggers consecutive cards by a quarter second as they turn.
                    yield return new WaitForSeconds(0.25f);
                }
            }
        }
        // Starts only after every card has been turned, then waits on IsCardFaceUpFinished.
        StartCoroutine(CheckCardFaceUpFinishedRoutine());
    }

    void OnCardFaceUpFinished(SealedCardBehaviour sealedCard = null)
    {
        if (sealedCard != null && sealedCard.m_CardContent.IsNew)
        {
            // Closing the popup calls back here with null, which takes the else branch and marks
            // the face-up as finished.
            MsgBoxManager.Instance.CardInfoPopup.OnCloseFunc = () => OnCardFaceUpFinished(null);
            MsgBoxManager.Instance.CardInfoPopup.Open(sealedCard.m_CardContent.CardInfo, true);

            CSoundManager.Instance.PlayAppearSound(sealedCard.m_CardContent.CardInfo.ID, true, MsgBoxManager.Instance.CardInfoPopup.CreateCardInfoSpeechBubble);
        }
        else
        {
            IsCardFaceUpFinished = true;
        }
    }

    IEnumerator CheckCardFaceUpFinishedRoutine()
    {
        while (IsCardFaceUpFinished == false)
        {
            yield return null;
        }
        // A short pause before clicks are accepted.
        yield return new WaitForSeconds(0.1f);
        IsOpenFinished = true;
    }

    public void OnClick()
    {
        // Clicks are ignored while the popup is hidden, before the opening sequence ends, or while
        // a close is already scheduled, so repeated taps queue OnComplete only once.
        if (!gameObject.activeSelf || !IsOpenFinished || IsInvoking("OnComplete"))
            return;

        // 닫기
        if (ParentObj != null)
        {
            // Without a ParentObj nothing is scheduled, because OnComplete hides ParentObj without
            // checking it.
            Invoke("OnComplete", 0.5f);
        }
    }

    void OnComplete()
    {
        gameObject.SetActive(false);
        ParentObj.SetActive(false);

        // A draw triggered by a skill returns straight to the previous scene. Otherwise the gacha
        // panel comes back, and mission rewards and the tutorial step are checked.
        if(GachaScenePanel.Instance.IsBySkill)
        {
            GachaScenePanel.Instance.OnClickPrevSceneBtn();
        }
        else
        {
            GachaScenePanel.Instance.gameObject.SetActive(true);

            // 미션 체크
            Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();

			// 21100 - Tutorial
			if(TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_GACHA9))
			{
				SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
			}
        }
        
    }
}
