/*
 * A weekly scouting info popup built on the yes/no popup. Open looks up the event for the season,
 * stores two end times and renders two panels, each with a banner card and optional text lines,
 * plus a countdown slider and label per panel. If the lookup yields no event, Render hides the
 * popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MsgBoxScoutInfo : MsgBoxYNBehaviour
{
	public CardListUIContent m_CardContent1;
	public List<GameObject> m_TextObjs1;
	public UISlider m_SliderTime1;
	public UILabel m_SliderTimeLabel1;
	
	public CardListUIContent m_CardContent2;
	public List<GameObject> m_TextObjs2;
	public UISlider m_SliderTime2;
	public UILabel m_SliderTimeLabel2;
	
	private DateTime m_EndTime;
	private DateTime m_EndTimeForManager;
	
	public StEvent Info
	{ get; private set; }
	
	public void Open(int season_id, DateTime endTime, DateTime endTimeForManager)
	{
		Info = SingletonBehaviour<DBManager>.Instance.GetStEvent(season_id);
		
		m_EndTime = endTime;
		m_EndTimeForManager = endTimeForManager;
		
		gameObject.SetActive(true);
		
		Render();
	}
	
	/// <summary>
	/// Replaces the base Render, so the description and button labels of the base popup are not
	/// refreshed here.
	/// </summary>
	protected override void Render()
	{
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_transfer_weekly_info");
		
		if(Info == null)
		{
			gameObject.SetActive(false);
			return;
		}
		
		RenderInfo(Info.ST_banner1, Info.ST_texts1, m_CardContent1, m_TextObjs1);
		RenderInfo(Info.ST_banner2, Info.ST_texts2, m_CardContent2, m_TextObjs2);
		
		// The slider spans are 7 × 86400 and 14 × 86400 seconds.
		UIUtil.SetRemainTime(m_SliderTime1, m_EndTime, 604800); // 한 주
		UIUtil.SetRemainTime(m_SliderTime2, m_EndTimeForManager, 1209600); // 두 주

		m_SliderTimeLabel1.text = UIUtil.ConvertToRemainTimeForReset(m_EndTime);
		m_SliderTimeLabel2.text = UIUtil.ConvertToRemainTimeForReset(m_EndTimeForManager);
	}
	
	private void RenderInfo(int charID, List<Symbol> textIDs, CardListUIContent cardContent, List<GameObject> textObjs)
	{
		// The banner value is used as the card ID of a level-1 InvenCard.
		cardContent.CardInfo = new InvenCard(0, charID, 1);
		
		// 텍스트가 없으면 숨기면서 간격을 최대한 벌린다.
		for(int i = 0; i < textObjs.Count; ++i)
		{
			string text;
			
			if(textIDs.Count > i)
			{
				text = SingletonBehaviour<DBManager>.Instance.GetText(textIDs[i]);
				if(!string.IsNullOrEmpty(text) && i > 0)
				{	// 첫째줄은 있을 때만 보이게 하면 튀기 때문에, 첫째줄은 제외 
					GameObject obj = textObjs[i];
					
					obj.SetActive(true);
					obj.GetComponentInChildren<UILabel>().text = text;
					continue;
				}
			}
			
			textObjs[i].SetActive(false);
		}
	}
}
