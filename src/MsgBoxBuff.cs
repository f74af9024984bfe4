/*
 * Fills a buff popup from a BasicBuffInfo: it looks up the buff item, shows the time left until
 * EndTime, the multiplier text for the buff type and the total duration in days, and shows only
 * the ParentTopType child named after the type. ScreenClick hides the popup.
 */
using System;
using DorteTo;
using UnityEngine;

public class MsgBoxBuff : MonoBehaviour
{
	public UILabel							LabelDay;
	public UILabel							LabelDouble;
	public UILabel							LabelHourMin;
	public UILabel							LabelTopDay;
	public Transform						ParentTopType;

	public void SetMsgBoxBuff( BasicBuffInfo _BuffInfo )
	{

		gameObject.SetActive( true );
		BuffItem					oItemData;
		TimeSpan					oTimeSpan;
		oItemData					= SingletonBehaviour<DBManager>.Instance.GetBuffItem( _BuffInfo.BuffInfo.buff_id );

		// The box is already active, so an unknown buff leaves it showing its previous labels.
		if(oItemData == null)
		{
			return;
		}


		// For example, 1 day, 3 hours and 5 minutes left shows "1" and "03:05".
		oTimeSpan					= _BuffInfo.EndTime - System.DateTime.Now;
		LabelDay.text				= oTimeSpan.Days.ToString();
		if( oItemData.buff_type == 1 )
		{
			LabelDouble.text		= string.Format( SingletonBehaviour<DBManager>.Instance.GetText( "ui_buffevent_exp_title" ), oItemData.buff_multiple );
		}
		else if( oItemData.buff_type == 2 )
		{
			LabelDouble.text		= string.Format( SingletonBehaviour<DBManager>.Instance.GetText( "ui_buffevent_gold_title" ), oItemData.buff_multiple );
		}
		LabelHourMin.text			= string.Format( "{0:d2}:{1:d2}", oTimeSpan.Hours, oTimeSpan.Minutes );
		// Integer division by 24, so a buff_time of 72 shows "3Day".
		LabelTopDay.text			= string.Format( "{0}Day", oItemData.buff_time / 24 );
		foreach( Transform _child in ParentTopType )
		{
			_child.gameObject.SetActive( false );
		}
		ParentTopType.Find( oItemData.buff_type.ToString() ).gameObject.SetActive( true );

	}
	void ScreenClick()
	{
		gameObject.SetActive( false );
	}


}
