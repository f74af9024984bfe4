/*
 * One slot of a formation page: a card list entry that also tracks its position and index, a focus
 * highlight, a position bonus badge, an ace mark and a lock icon. The setters call Start
 * themselves, so they work even when used before Unity starts the component, and Start's guard
 * keeps it from running twice. The ace mark's active state is the IsAce value, and every card
 * change hides it.
 */
using System;
using UnityEngine;

public class FormationUIContent : CardListUIContent
{
    public UISprite m_Bg;
    public GameObject m_FocusOnObj;
    public UISprite m_BgFocusOn;
    public UISprite m_BonusOn;
    public UISprite m_AceMark;
    
    public UISprite m_LockIcon;

    public eChPosition m_Position;
    public int m_Index;

    bool m_IsStarted;

    bool m_IsFocused;
    public bool IsFocused
    {
        get { return m_IsFocused; }
        set
        {
            if (!m_IsStarted)
                Start();

            // Setting true always restarts the highlight tween, even if the slot is already
            // focused. Setting false acts only on a change: it resets alpha to 1 and disables the
            // tween before hiding the highlight.
            if (m_IsFocused != value || value == true)
            {
                if (value == true)
                {
                    m_FocusOnObj.SetActive(true);
                    var tw = m_FocusOnObj.GetComponent<TweenAlpha>();
                    tw.Play(true);
                    tw.Reset();
                }
                else
                {
                    var tw = m_FocusOnObj.GetComponent<TweenAlpha>();
                    tw.alpha = 1;
                    tw.enabled = false;
                    
                    m_FocusOnObj.SetActive(false);
                }

                m_IsFocused = value;
            }
        }
    }
    
    public void CheckPositionBonus(Character charInfo)
    {
        // A null character gives 0 and hides the badge; a bonus of 2 shows the sprite
        // bonusCap_2plus.
        int bonuscap = charInfo == null ? 0 : charInfo.GetPositionBonus(m_Position, m_Index);

        if (bonuscap <= 0)
        {
            m_BonusOn.gameObject.SetActive(false);
        }
        else
        {
            m_BonusOn.gameObject.SetActive(true);

            m_BonusOn.spriteName = string.Format("bonusCap_{0}plus", bonuscap);
        }
    }

    public bool IsAce
    {
        get { return m_AceMark.gameObject.activeSelf; }
        set
        {
            if (!m_IsStarted)
                Start();

            // An empty slot can never show the ace mark.
            if (CardInfo == null)
                value = false;

            m_AceMark.gameObject.SetActive(value);
        }
    }
    
    public bool IsLock
    {
        get { return m_LockIcon.gameObject.activeSelf; }
        set
        {
            if (!m_IsStarted)
            {
                Start();
            }

            m_LockIcon.gameObject.SetActive(value);
        }
    }

    public override InvenCard CardInfo
    {
        set
        {
            if (!m_IsStarted)
                Start();

            base.CardInfo = value;

            // Every card change clears the ace mark, so an ace must be marked after its card is
            // set.
            m_AceMark.gameObject.SetActive(false);

            // 카드정보 존재하고 포지션 칸이면, 포지션 텍스트 안보이도록
            bool bHasCard = (CardInfo != null);
            // The PVP label, when the slot has one, is shown only while the slot is empty.
            if (transform.Find("LabelPVP") != null)
                transform.Find("LabelPVP").gameObject.SetActive(!bHasCard);
        }
    }

    void Start()
    {
        if (m_IsStarted == false)
        {
            m_IsStarted = true;

            PrintText(string.Empty);

            if (m_Bg != null)
            {
                // For example, an FW slot gets CA_formation_fw_dummy, and its focus sprite
                // CA_formation_fw.
                m_Bg.spriteName = "CA_formation_" + m_Position.ToString().ToLower() + "_dummy";
                m_BgFocusOn.spriteName = m_Bg.spriteName.Replace("_dummy", string.Empty);
            }
            m_FocusOnObj.SetActive(false);
            m_AceMark.gameObject.SetActive(false);
            m_LockIcon.gameObject.SetActive(false);
        }
    }
}
