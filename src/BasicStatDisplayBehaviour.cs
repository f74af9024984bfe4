/*
 * Shows one card stat as a number and as gauge bars scaled against
 * NumValCalculator.MaxBasicStatValue. Display adds any manager bonus, sets the labels, starts
 * alpha tweens when there is a bonus, and sizes the main, guide and bonus gauges. Without a
 * separate bonus label, the value label alternates between the base and bonus text on each
 * ping-pong.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasicStatDisplayBehaviour : MonoBehaviour {
	public delegate int StatCalculator(int curLv, Character charInfo);

	public UILabel			m_ValLabel		= null;
	public UILabel			m_PlusValLabel	= null;
	public UISprite			m_MainGauge		= null;
	public List<UISprite>	m_GuideGauges	= null;
	public UISprite			m_PlusGauge		= null;
	
	static private Color	StatValColor	= new Color(252f/255f, 195f/255f, 0f);
	static private Color	PlusValColor	= new Color(188f/255f, 254f/255f, 0f);

	/// <summary>
	/// Captured from the main gauge's x scale on the first SetGaugeValue call and reused
	/// afterwards, so later rescaling never shrinks the full length.
	/// </summary>
	private float?			m_MaxGaugeLen	= null;


	private bool			m_PingPongFlag	= false;
	private string			m_CurValStr		= null;
	private string			m_PlusValStr	= null;


	private void SetGaugeValue(UISprite gauge, int val, bool isPlusGauge = false)
	{
		if (gauge == null)
			return;

		if (m_MaxGaugeLen == null)
			m_MaxGaugeLen = m_MainGauge.transform.localScale.x;

		// With a maximum of 200 and a full length of 300, a value of 50 gives rate 0.25 and width
		// 75; the rate is clamped to 0..1.
		float rate = (float)val / NumValCalculator.MaxBasicStatValue;
		rate = Mathf.Clamp01(rate);
		Vector3 scale = gauge.transform.localScale;
		scale.x = (float)m_MaxGaugeLen * rate;
		gauge.transform.localScale = scale;

		if (isPlusGauge)
		{
			Vector3 pos = gauge.transform.localPosition;
			// The bonus gauge starts where the main gauge ends, using its current scale, so the
			// main gauge must be sized first, as Display does.
			pos.x = m_MainGauge.transform.localPosition.x + m_MainGauge.transform.localScale.x;
			gauge.transform.localPosition = pos;
		}
	}
	public void Display(int curValue, int plusValue, InvenCard cardInfo, StatCalculator calculator, int incByManager)
	{
		// The manager bonus counts only for cards held in the inventory.
		if (Singleton<Inventory>.Instance.HasCard(cardInfo.Handle) && incByManager > 0)
		{
			plusValue += incByManager;
		}
		
		this.m_CurValStr = curValue.ToString();
		this.m_PlusValStr = (plusValue > 0) ? string.Format("+{0}", plusValue) : string.Empty;
		
		this.m_ValLabel.text = this.m_CurValStr;
		this.m_ValLabel.color = StatValColor;

		TweenAlpha tweenValLabel = null;
		if (this.m_PlusValLabel == null)
		{
			tweenValLabel = this.m_ValLabel.GetComponent<TweenAlpha>();
			// The handler is attached once and stays on the tween.
			if (tweenValLabel.onPingPonged == null)
			{
				tweenValLabel.onPingPonged = this.OnPingPonged;
			}
		}
		else
		{
			tweenValLabel = this.m_PlusValLabel.GetComponent<TweenAlpha>();
			this.m_PlusValLabel.text = this.m_PlusValStr;
		}

		TweenAlpha tweenPlusGauge = null;
		if (this.m_PlusGauge != null)
		{
			tweenPlusGauge = this.m_PlusGauge.GetComponent<TweenAlpha>();
		}

		if (plusValue > 0)
		{
			// Resetting the flag makes the first ping-pong show the bonus text.
			this.m_PingPongFlag = false;
			tweenValLabel.Play(true);
			tweenValLabel.Reset();
			if (tweenPlusGauge != null)
			{
				tweenPlusGauge.Play(true);
				tweenPlusGauge.Reset();
			}
		}
		else
		{
			// Disabling the tweens stops the alternation, and the label already holds the base
			// value.
			tweenValLabel.enabled = false;
			if (tweenPlusGauge != null)
			{
				tweenPlusGauge.enabled = false;
			}
		}

		// 바 표시
		this.SetGaugeValue(this.m_MainGauge, curValue);

		if (this.m_GuideGauges.Count > 0)
		{
			// Only the first guide gauge is used: it shows the calculator's value at the card's
			// absolute maximum level plus the bonus.
			this.SetGaugeValue(this.m_GuideGauges[0], calculator(NumValCalculator.CalcAbsoluteMaxLv(cardInfo.CharInfo), cardInfo.CharInfo) + plusValue);
		}

		this.SetGaugeValue(this.m_PlusGauge, plusValue, true);
	}

	private void OnPingPonged(UITweener tween)
	{
		if (this.m_PingPongFlag)
		{
			this.m_ValLabel.text = this.m_CurValStr;
			this.m_ValLabel.color = StatValColor;
		}
		else
		{
			this.m_ValLabel.text = this.m_PlusValStr;
			this.m_ValLabel.color = PlusValColor;
		}

		this.m_PingPongFlag = !this.m_PingPongFlag;
	}
}
