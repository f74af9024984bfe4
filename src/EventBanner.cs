/*
 * Rotates notice strings on a banner label. StartFadeIn shows the next notice and fades in. When
 * that tween finishes it calls StartFadeOut, which fades out after a 5-second delay and chains
 * back to StartFadeIn. Once started, the loop runs indefinitely.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventBanner : SimpleComeOutBehaviour
{
	public UILabel LabelNotice;
    public List<string> NoticeList = new List<string>();

	TweenAlpha TwAlphaLabel;
	int m_CurNoticeIdx = 0;
	
	protected void Awake()
	{
		base.Awake();
		TwAlphaLabel = LabelNotice.GetComponent<TweenAlpha>();
	}

	public void ClearList()
	{
		NoticeList.Clear();
		m_CurNoticeIdx = 0;
	}
	public void AddNotice(string notice)
	{
        // Line breaks are removed so each notice fits on one line.
        NoticeList.Add(notice.Replace("\n", string.Empty));
	}

	void ChangeNotice()
	{
		if (NoticeList.Count == 0)
		{
			LabelNotice.text = string.Empty;
			return;
		}

		LabelNotice.text = NoticeList[m_CurNoticeIdx];
		
		// The index wraps to 0 after the last notice, so with three notices the order is 0, 1, 2,
		// 0.
		m_CurNoticeIdx += 1;
		if (m_CurNoticeIdx >= NoticeList.Count)
		{
			m_CurNoticeIdx = 0;
		}
	}	
	
	public void StartFadeIn(UITweener tween = null)
	{
		ChangeNotice();
		TwAlphaLabel.onFinished = StartFadeOut ;
		TwAlphaLabel.delay = 0.0f;
		TwAlphaLabel.Play(true);
		TwAlphaLabel.Reset();
	}
	
	void StartFadeOut(UITweener tween = null)
	{
		TwAlphaLabel.onFinished = StartFadeIn;
		TwAlphaLabel.delay = 5.0f;
		TwAlphaLabel.Play(false);
		TwAlphaLabel.Reset();
	}	
}
