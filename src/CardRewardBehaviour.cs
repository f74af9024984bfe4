/*
 * Fills one reward entry for a card: thumbnail, a level colored and fonted by the card's element,
 * name, a pulsing plus count and a pulsing new mark. Element fonts and colors are cached in static
 * dictionaries shared by every instance. Init fills them on the first Awake or SetData.
 */
using System.Collections.Generic;

using UnityEngine;

public class CardRewardBehaviour : BaseRewardBehaviour
{
    public UISprite m_CharImg;
    public UISprite m_LevelSpr;
    public UILabel m_LevelValLabel;
    public UILabel m_NameLabel;
    public GameObject m_IsNewObj;
    public UILabel m_PlusCntLabel;

    static Dictionary<eChElement, UIFont> m_ElementFontDic = new Dictionary<eChElement, UIFont>();
    public static Dictionary<eChElement, UIFont> ElementFontDic { get { return m_ElementFontDic; } }

    static Dictionary<eChElement, Color> m_ElementColorDic = new Dictionary<eChElement, Color>();
    public static Dictionary<eChElement, Color> ElementColorDic { get { return m_ElementColorDic; } }

    private InvenCard m_CardInfo;
    public InvenCard CardInfo
    {
        get { return m_CardInfo; }

        set
        {
            m_CardInfo = value;
            SetData(value);
        }
    }

    private bool m_IsNew;
    public bool IsNew
    {
        get { return m_IsNew; }
        set
        {
            m_IsNew = value;
            // The new mark must carry a TweenAlpha. Showing the mark restarts the fade from its
            // start, and hiding it also stops the fade.
            TweenAlpha tweenAlpha = m_IsNewObj.GetComponent<TweenAlpha>();
            if (value)
            {
                m_IsNewObj.SetActive(true);
                tweenAlpha.Play(true);
                tweenAlpha.Reset();
            }
            else
            {
                m_IsNewObj.SetActive(false);
                tweenAlpha.enabled = false;
            }
        }
    }

    public static void Init()
    {
        // Both tables are filled together, so when both are non-empty the cache is already built.
        // The nothing and MAX values are skipped and get no entry.
        if (m_ElementFontDic.Count > 0 && m_ElementColorDic.Count > 0)
        {
            return;
        }

        var elements = System.Enum.GetValues(typeof(eChElement));
        foreach (eChElement element in elements)
        {
            if (element == eChElement.nothing || element == eChElement.MAX)
            {
                continue;
            }

            m_ElementFontDic.Add(element, Singleton<ResourceManager>.Instance.GetElementNumFont(element));
            m_ElementColorDic.Add(element, Singleton<ResourceManager>.Instance.GetElementColor(element));
        }
    }

    void Awake()
    {
        Init();
    }

    public override void SetData(InvenCard card)
    {
        // Called again so SetData works even when it runs before this object's Awake.
        Init();

        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_CharImg, card.CharInfo, true);
        
        // The card's element must be one that Init stored; nothing or MAX would make the indexer
        // throw KeyNotFoundException.
        m_LevelSpr.color = m_ElementColorDic[card.CharInfo.Ch_Element];
        m_LevelValLabel.font = m_ElementFontDic[card.CharInfo.Ch_Element];
        m_LevelValLabel.text = card.Lv.ToString();

        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();

        if (m_NameLabel != null)
        {
            m_NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(card.CharInfo.Ch_Name_ID_Symbol);
        }

        if (m_PlusCntLabel != null)
        {
            PrintPlusCnt(card.TotalPlusCnt);
        }
    }

    private void PrintPlusCnt(int cnt)
    {
        if (m_PlusCntLabel != null)
        {
            m_PlusCntLabel.text = (cnt <= 0) ? string.Empty : string.Format("+{0}", cnt);

            TweenAlpha tweenAlpha = m_PlusCntLabel.GetComponent<TweenAlpha>();
            // A positive count, e.g. 3 shown as "+3", restarts the label's fade; otherwise the
            // fade stops on the now empty label.
            if (cnt > 0)
            {
                tweenAlpha.Play(true);
                tweenAlpha.Reset();
            }
            else
            {
                tweenAlpha.enabled = false;
            }
        }
    }
}
