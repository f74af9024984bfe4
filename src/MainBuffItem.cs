/*
 * Shows one active buff as an icon with a looping fade, its remaining time and its multiplier.
 * CreateBuffItem stores the buff info, starts the alpha tween and fills the labels from the DB
 * definition. UpdateRemainTime later refreshes only the time label. EndAlpha and ReEnableTwAlpha
 * chain together so the fade replays with a one-second pause between runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;          // MonoBehaviour

//==============================
//Main Buff Image Information
//==============================
public class MainBuffItem : MonoBehaviour
{
    public Transform ParentType;
    public TweenAlphaGroup TwAlphaGroup;

    public UILabel LabelDay;
    public UILabel LabelDouble;
    public BasicBuffInfo m_BuffInfo;

    /// <summary>
    /// BuffItem을 생성한다.
    /// </summary>
    /// <param name="_BuffInfo">baffInfo(Player Owning Info)</param>
	public  void CreateBuffItem(BasicBuffInfo _BuffInfo)
	{
        m_BuffInfo = _BuffInfo;
        TwAlphaGroup.Reset();
        TwAlphaGroup.enabled = true;
        TwAlphaGroup.onFinished = EndAlpha;

         
        // If the buff id has no DB entry, the type icon and both labels keep whatever they showed
        // before.
        BuffItem _BuffItem =  SingletonBehaviour<DBManager>.Instance.GetBuffItem(_BuffInfo.BuffInfo.buff_id);
        if(  _BuffItem != null)
        {

            // Every type child is hidden first, so only the one whose name equals buff_type's
            // string ends up active.
            foreach (Transform _Type in ParentType)
            {
                _Type.gameObject.SetActive(false);
            }
            ParentType.Find(_BuffItem.buff_type.ToString()).gameObject.SetActive(true);

            //----------------------------
            //Remain Time
            //----------------------------
            TimeSpan RemainTime =  _BuffInfo.EndTime - DateTime.Now;
            LabelDay.text = UIUtil.ConvertToRemainTimeBuff(RemainTime, "ui_buffevent_day_title");
            // A buff_multiple of 2 shows as "x2".
            LabelDouble.text = string.Format("x{0}", _BuffItem.buff_multiple);
        }
	}

    /// <summary>
    /// BuffItem Time을 갱신한다.
    /// </summary>
    /// <param name="RemainTime"></param>
    public void UpdateRemainTime(TimeSpan RemainTime)
    {
        LabelDay.text = UIUtil.ConvertToRemainTimeBuff(RemainTime, "ui_buffevent_day_title");
    }
    //------------------------------------------------------------------
    //TweenAlpha 가 작동이 되지 않을 경우를 대비해서 ? 임시방편...
    //------------------------------------------------------------------
    #region TweenAlpha
    private void EndAlpha(UITweener tween)
    {
        StartCoroutine(ReEnableTwAlpha());
    }
    private System.Collections.IEnumerator ReEnableTwAlpha()
    {
        // Detaching the callback first keeps the finish event from starting a second coroutine
        // during the wait. It is reattached after the restart, which closes the loop.
        TwAlphaGroup.onFinished = null;
        yield return new WaitForSeconds(1);
        TwAlphaGroup.Reset();
        TwAlphaGroup.enabled = true;
        TwAlphaGroup.onFinished = EndAlpha;
    }
    #endregion

    private void BuffItemClick()
    {
        MsgBoxManager.Instance.MsgBoxBuffPopup.SetMsgBoxBuff(m_BuffInfo);

    }
}
