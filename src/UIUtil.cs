/*
 * Formats numbers, countdowns and remaining times for the UI, and sets up NGUI widgets for
 * sliders, centered rows, sliced gauges, speech-bubble backgrounds and price labels. Text comes
 * from DBManager by string key, so most time helpers take a key and pass the numbers into that
 * text's format slots. The remaining-time helpers measure against DateTime.Now, so each call
 * reflects the moment it runs. Layout helpers read widget bounds with NGUIMath and write back only
 * a local y position or y scale.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class UIUtil
{
    /// <summary>
    /// Extension on int that uses the current culture's group separator with no decimals, so
    /// 1234567 becomes "1,234,567" under en-US.
    /// </summary>
    public static string ConvertToNumStrWithComma(this int val) {
        return string.Format("{0:n0}", val);
    }
    
    /// <summary>
    /// Same formatting for long, but called as UIUtil.ConvertToNumStrWithComma(x) because it is not
    /// an extension method.
    /// </summary>
    public static string ConvertToNumStrWithComma(long val) {
        return string.Format("{0:n0}", val);
    }

    /// <summary>
    /// Zero or negative spans give an empty string. A span of an hour or more shows whole hours
    /// with days folded in, plus a "+" when minutes or seconds remain: 1 day 3 hours gives "27h",
    /// 90 minutes gives "1h+", and exactly 2 hours gives "2h". Shorter spans show "mm:ss", so 125
    /// seconds gives "02:05".
    /// </summary>
    public static string ConvertToCoolTimeStr(ref TimeSpan tm)
    {
        if (tm.TotalSeconds <= 0)
        {
            return string.Empty;
        }

        if (tm.Days > 0 || tm.Hours > 0)
        {
            return string.Format("{0}h{1}", (tm.Days * 24 + tm.Hours), (tm.Minutes > 0 || tm.Seconds > 0) ? "+" : string.Empty);
        }
        else
        {
            return string.Format("{0:d2}:{1:d2}", tm.Minutes, tm.Seconds);
        }
    }

    /// <summary>
    /// Wraps seconds in a TimeSpan so the ref overload can format it. For example, 3600 gives "1h".
    /// </summary>
    public static string ConvertToCoolTimeStr(int sec)
    {
        TimeSpan tm = new TimeSpan(0, 0, sec);
        return ConvertToCoolTimeStr(ref tm);
    }

    /// <summary>
    /// The DB text must take days, hours and minutes in slots {0}, {1} and {2}. For example, 1500
    /// minutes fills them with 1, 1 and 0.
    /// </summary>
    public static string ConvertToRemainTime(string strDB, int mins)
    {
        TimeSpan tm = new TimeSpan(0, mins, 0);
        return string.Format(DBManager.Instance.GetText(strDB), tm.Days, tm.Hours, tm.Minutes);
    }
    
    /// <summary>
    /// Shows only the largest unit left, each with its own text key. 1 day 5 hours shows the day
    /// text with 1, and 3 hours 20 minutes shows the hour text with 3. Once the end time has
    /// passed, the minute count is clamped to 0.
    /// </summary>
    static string ConvertToRemainTime(DateTime endTime, string day_txt_id, string hour_txt_id, string min_txt_id)
    {
        string sRemainTime = string.Empty;
        TimeSpan cRemainTime = endTime - DateTime.Now;
        if (cRemainTime.Days > 0)
        {
            sRemainTime = string.Format(DBManager.Instance.GetText(day_txt_id), cRemainTime.Days);
        }
        else if (cRemainTime.Hours > 0)
        {
            sRemainTime = string.Format(DBManager.Instance.GetText(hour_txt_id), cRemainTime.Hours);
        }
        else
        {
            sRemainTime = string.Format(DBManager.Instance.GetText(min_txt_id), Mathf.Max(cRemainTime.Minutes, 0));
        }

        return sRemainTime;
    }

    /// <summary>
    /// With a day or more left, shows the day text with whole days. Otherwise it shows "hh:mm:ss",
    /// so 1 hour 2 minutes 3 seconds gives "01:02:03".
    /// </summary>
    public static string ConvertToRemainTimeBuff(TimeSpan RemainTime, string day_txt_id)
    {
        string sRemainTime = string.Empty;

        if(RemainTime.Days > 0)
            sRemainTime = string.Format(DBManager.Instance.GetText(day_txt_id), RemainTime.Days);
        else
            sRemainTime = string.Format("{0:d2}:{1:d2}:{2:d2}", RemainTime.Hours, RemainTime.Minutes, RemainTime.Seconds);

        return sRemainTime;
    }

    /// <summary>
    /// These three wrappers differ only in which day, hour and minute text keys feed the private
    /// ConvertToRemainTime.
    /// </summary>
    public static string ConvertToRemainTimeForMatch(DateTime endTime)
    {
        return ConvertToRemainTime(endTime, "ma_ui_time_day", "ma_ui_time_hour", "ma_ui_time_min");
    }

    public static string ConvertToRemainTimeForFreeGacha(DateTime endTime)
    {
        return ConvertToRemainTime(endTime, "ui_pull_free_day", "ui_pull_free_time", "ui_pull_free_minute");
    }

    public static string ConvertToRemainTimeForReset(DateTime endTime)
    {
        return ConvertToRemainTime(endTime, "ma_ui_time_renewal_day", "ma_ui_time_renewal_hour", "ma_ui_time_renewal_min");
    }

    /// <summary>
    /// 슬라이더바를 잔여시간에 따라서 자동으로 표현함
    /// </summary>
    /// <param name="slider"></param>
    /// <param name="endTime"></param>
    /// <param name="totalSec"></param>
    /// <param name="bReverse">true이면 작아지는 방향, false이면 커지는 방향</param>
    public static void SetRemainTime(UISlider slider, DateTime endTime, uint totalSec, bool bReverse = false)
    {
        TimeSpan cRemainTime = endTime - DateTime.Now;
        // The remaining fraction of totalSec is clamped to 0..1. For example, 30 s left of 120
        // gives 0.25. The slider shows 0.25 when bReverse is set, or 0.75 when it is not.
        float value = Mathf.Clamp01((float)cRemainTime.TotalSeconds / (float)totalSec);
        slider.sliderValue = (bReverse) ? value : 1.0f - value;
    }

    /// <summary>
    /// A fixed en-US culture with user overrides off keeps title casing independent of the device's
    /// locale settings.
    /// </summary>
    static TextInfo m_TextInfo = new CultureInfo("en-US", false).TextInfo;

    public static string ConvertToTitleCase(string str)
    {
        // ToTitleCase leaves words that are entirely upper case unchanged.
        return m_TextInfo.ToTitleCase(str);
    }

    public static string ConvertToTextFromIdTag(string str)
    {
        StringBuilder cRet = new StringBuilder(str);
        MatchCollection mts = Regex.Matches(str, @"<@(.+?)>");
        foreach (System.Text.RegularExpressions.Match m in mts)
        {
            if (m.Success)
            {
                cRet.Replace(m.Groups[0].Value, DBManager.Instance.GetText(m.Groups[1].Value));
            }
        }

        return cRet.ToString();
    }

    /// <summary>
    /// Returns the center of the first of nCount equal items laid out around CenterPosition. For
    /// center 0, width 100, count 3 and space 10, the total is 320, so the first item is at -110
    /// and the others follow at 0 and 110. A count of 0 returns 0.
    /// </summary>
    public static float GetFirstPositionByCenterAlign(float CenterPosition, float fWidth, int nCount, float fSpace)
    {
        if (nCount == 0)
            return 0.0f;

        float fFirstPosition = 0.0f;
        float fTotWidth = 0.0f;

        fTotWidth = nCount * fWidth;
        fTotWidth += fSpace * (nCount - 1);

        fFirstPosition = CenterPosition - fTotWidth / 2.0f + fWidth / 2.0f;

        return fFirstPosition;
    }

    /// <summary>
    /// The gauge's child "Foreground" UISprite supplies its left and right borders. The fill value
    /// never goes below their share of the full size, so the sliced sprite keeps its borders. With
    /// borders 10+10 and size 200, the minimum is 0.1, and a 50/100 value gives 0.1 + 0.9 × 0.5 =
    /// 0.55.
    /// </summary>
    public static float GetSlicedProgressBarValue(Transform Parent, float fFullGageSize, float fValue, float fMaxValue)
    {
        Vector4 vTempBorder = Parent.Find("Foreground").GetComponent<UISprite>().border;
        float fBorderSize = vTempBorder.x + vTempBorder.z;
        float fMinimumRate = fBorderSize / fFullGageSize;

        return Mathf.Clamp(fMinimumRate + (1.0f - fMinimumRate) * (fValue / fMaxValue), 0.0f, 1.0f);
    }
    
    /// <summary>
    /// Returns the most negative local z among the direct children. Because the search starts at 0,
    /// the result is never above 0, and a parent with no children gives 0.
    /// </summary>
    public static float GetObjectChildDepth(Transform Parent)
    {
        float fMinDepth = 0.0f;
        for (int i = 0; i < Parent.GetChildCount(); ++i)
        {
            float fZ = Parent.GetChild(i).localPosition.z;

            if (fZ < fMinDepth)
            {
                fMinDepth = fZ;
            }
        }

        return fMinDepth;
    }

    /// <summary>
    /// The sum of min.y and max.y is twice the bounds' center y. For example, min -300 and max 100
    /// give 200; with Rate 0.5 and ItemSize 100 that truncates to index 1.
    /// </summary>
    public static int GetDragPanelIndex(Bounds bounds, float Rate, float ItemSize)
    {
        float yOffset = Mathf.Abs(bounds.min.y + bounds.max.y);
        int index = (int)(yOffset * Rate / ItemSize);
        return index;
    }

    /// <summary>
    /// Each child whose name matches is activated and every other child is deactivated. The first
    /// match is returned, or null if none matches.
    /// </summary>
    public static Transform ActivateChildWithName(this Transform parent, string childNameForActivate)
    {
        Transform activeChild = null;

        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            bool isActive = (child.name == childNameForActivate);
            child.gameObject.SetActive(isActive);

            if (isActive == true && activeChild == null)
            {
                activeChild = child;
            }
        }

        return activeChild;
    }

    /// <summary>
    /// Elements not listed in the switch fall back to white.
    /// </summary>
    public static Color GetElementColor(eChElement element)
    {
        switch (element)
        {
            case eChElement.fire:
                return new Color(1.0f, 0.3f, 0.18f, 1.0f);
            case eChElement.electric:
                return new Color(0.43f, 0.68f, 1.0f, 1.0f);
            case eChElement.wind:
                return new Color(0.61f, 0.78f, 0.21f, 1.0f);
            case eChElement.light:
                return new Color(1.0f, 0.75f, 0.0f, 1.0f);
            case eChElement.darkness:
                return new Color(0.67f, 0.44f, 0.0f, 1.0f);
            default:
                return Color.white;
        }
    }

    /// <summary>
    /// Sums the card's POW, TEC, PHY and SPD. A null card counts as 0.
    /// </summary>
    public static int GetCardCapacity(InvenCard InvenCardInfo)
    {
        if (InvenCardInfo == null)
        {
            return 0;
        }

        return (InvenCardInfo.POW + InvenCardInfo.TEC + InvenCardInfo.PHY + InvenCardInfo.SPD);
    }

    /// <summary>
    /// 로컬라이드된 스프라이트를 이용합니다.
    ///  ex) 호출할때 sName 인자를 button_01 만 넘겨주면
    ///      앞에 eLanguage을 붙여서 리턴합니다.
    ///        eLanguage.en이라면 return en_button_01
    /// </summary>
    /// <param name="sName"></param>
    /// <returns></returns>
    public static string ConvertToLocalizeSpriteName(string sName, bool isFullLocalize = false)
    {
        // Korean returns the bare name. The six listed languages get an "en_" prefix, or their own
        // code when isFullLocalize is set: ja gives "en_button_01", or "ja_button_01" with the
        // flag. xu and any other language take OptionManager's DefaultLanguage as the prefix.
        eLanguage language = OptionManager.Instance.KnownLanguage;

        switch (language)
        {
            case eLanguage.ko:
                return sName;

            case eLanguage.en:
            case eLanguage.fr:
            case eLanguage.de:
            case eLanguage.ja:
            case eLanguage.zh_CN:
            case eLanguage.zh_TW:
                if (isFullLocalize == false)
                {
                    return string.Format("{0}_{1}", eLanguage.en.ToString(), sName);
                }
                else
                {
                    return string.Format("{0}_{1}", language.ToString(), sName);
                }
            case eLanguage.xu:
            default:
                return string.Format("{0}_{1}", OptionManager.Instance.DefaultLanguage.ToString(), sName);
        }
    }

    /// <summary>
    /// 기본 텍스트에 추가된 말풍선 "Bg" 스프라이트를 라벨크기에 맞게 표시한다.
    /// </summary>
    /// <param name="bg"></param>
    /// <param name="label"></param>
    public static void ResizeTextBoxBg(UISprite bg, UILabel label, float gap)
    {
        Transform bgTrans = bg.transform;
        Transform labelTrans = label.transform;
        // Label bounds are measured in the label's parent space and compared with the background's
        // local y.
        Bounds labelBound = NGUIMath.CalculateRelativeWidgetBounds(labelTrans.parent, labelTrans);

        float labelBottom = labelBound.min.y;
        // For example, a background at y 0, a label bottom at -80 and a gap of 10 give a y scale
        // of 90. The background's y scale serves as its height.
        float distance = bgTrans.localPosition.y - labelBottom + gap;

        Vector3 resizeScale = bgTrans.localScale;
        resizeScale.y = distance;
        bgTrans.localScale = resizeScale;
    }

    /// <summary>
    /// Moves bottomTrans so its local y sits gap below the lower edge of topTrans's widget bounds,
    /// leaving x and z as they were. For example, a lower edge at -50 and a gap of 20 put it at
    /// -70.
    /// </summary>
    public static void RepositionObj(Transform topTrans, Transform bottomTrans, float gap)
    {
        Bounds topTransBound = NGUIMath.CalculateRelativeWidgetBounds(topTrans.parent, topTrans);

        float topBottom = topTransBound.min.y;
        float newPos = topBottom - gap;
        Vector3 newPosition = bottomTrans.localPosition;
        newPosition.y = newPos;
        bottomTrans.localPosition = newPosition;
    }

    public static string GetPriceText(int crystal_id)
    {
        string priceText = string.Empty;
        DBManager.Instance.GetPurchaseCash(crystal_id);

        // With Norritec billing, the price is the store's formatted string followed by the
        // ui_cashshop_norritec_title text. Otherwise it is the DB text named by the purchase
        // entry's crystal_price_text_Symbol.
        if (DRATADEXInAppPurchaseManager.Instance.IsBillingTargetNorritec)
        {
            priceText = string.Format("{0}{1}", DRATADEXInAppPurchaseManager.Instance.GetItemInfo(crystal_id).formattedString,
                DBManager.Instance.GetText("ui_cashshop_norritec_title"));
        }
        else
        {
            priceText = DBManager.Instance.GetText(DBManager.Instance.GetPurchaseCash(crystal_id).crystal_price_text_Symbol);
        }

        return priceText;
    }

    public static void SetNorritecBalance(GameObject norritecBalanceObj, UILabel norritecBalanceValueLabel)
    {
        int norritecBalance = -1;

        norritecBalance = DRATADEXInAppPurchaseManager.Instance.GetNorritecBalance();

        // A negative balance hides the object. activeSelf is read right after SetActive, so the
        // label is only written when the object is shown.
        norritecBalanceObj.SetActive(norritecBalance >= 0);

        if (norritecBalanceObj.activeSelf)
            norritecBalanceValueLabel.text = norritecBalance.ToString();
    }
}
