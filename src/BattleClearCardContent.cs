/*
 * After a battle, shows a card's exp gain. SetData rolls a copy of the card back by the gained exp
 * to show the earlier state. StartPerform shows the "+exp" label, and when its alpha tween
 * finishes the exp and level animate over 0.75 s to the current state, followed by a level-up
 * effect if the rollback lowered the level.
 */
using UnityEngine;
using System.Collections;

public class BattleClearCardContent : MonoBehaviour {
	private const float GaugeIncTime				= 0.75f;	// Exp값 증가 시간.

	public CardListUIContent m_CardContent;
	public UILabel m_ExpLabel;
	public UISlider m_ExpProgressBar;
	public GameObject m_LvUpObj;
	public GameObject m_LightSpr;

	private float m_StartTime				= 0;
	private int m_prevExp					= 0;
	private int m_targetExp					= 0;
	private bool m_IsLvUp					= false;

	void Awake()
	{
		TweenAlpha tween = this.m_ExpLabel.GetComponent<TweenAlpha>();
		tween.onFinished = (tweenTmp) => { this.StartGaugeInc(); };
	}

	public void SetData(InvenCard card, int exp)
	{
		// Works on a copy, so the inventory card passed in is not changed.
		this.m_CardContent.CardInfo = new InvenCard(card);
		ushort prevLv = this.m_CardContent.CardInfo.Lv;
		this.m_CardContent.CardInfo.Exp -= exp;
		this.m_CardContent.CardInfo.RecalcLv();

		// A card at level 5 that rolls back to level 4 counts as a level-up.
		this.m_IsLvUp = (this.m_CardContent.CardInfo.Lv < prevLv);

		this.m_CardContent.PrintCategory(CardListUI.eSortCategory.LV);

		this.m_ExpProgressBar.sliderValue = this.m_CardContent.CardInfo.ExpRate;
		this.m_prevExp = this.m_CardContent.CardInfo.Exp;
		this.m_targetExp = this.m_prevExp + exp;
		
		this.m_ExpLabel.text = string.Format("+{0}", exp);
	}

	public void StartPerform()
	{
		// Cards whose ID matches what GetIDByPosition returns for their position and first element
		// get no label, so their gauge never animates.
		if (this.m_CardContent.CardInfo != null &&
			InvenCard.GetIDByPosition(this.m_CardContent.CardInfo.CharInfo.Ch_Position, this.m_CardContent.CardInfo.CharInfo.Ch_Elements[0]) != this.m_CardContent.CardInfo.ID)
		{
			this.m_ExpLabel.gameObject.SetActive(true);
		}
	}

	private void StartGaugeInc()
	{
		StartCoroutine(GaugeIncRoutine());
	}

	private IEnumerator GaugeIncRoutine()
	{
		yield return new WaitForSeconds(0.1f);	// 바로 시작하면 이상해서 딜레이 넣어줌.

		this.m_StartTime = Time.time;
		float rate = 0.0f;
		ushort prev_lv = 0;

		while (rate < 1.0f)
		{
			yield return null;

			// Rate goes from 0 to 1 over GaugeIncTime; at 0.375 s it is 0.5 and exp sits halfway
			// between start and target.
			rate = Mathf.Min((Time.time - this.m_StartTime) / GaugeIncTime, 1.0f);

			prev_lv = this.m_CardContent.CardInfo.Lv;

			this.m_CardContent.CardInfo.Exp = (int)Mathf.Lerp((float)this.m_prevExp, (float)this.m_targetExp, rate);

			// The level label is reprinted only on a frame where setting Exp raised Lv.
			if (prev_lv < this.m_CardContent.CardInfo.Lv)
			{
				this.m_CardContent.PrintCategory(CardListUI.eSortCategory.LV);
			}

			this.m_ExpProgressBar.sliderValue = this.m_CardContent.CardInfo.ExpRate;
		}

		yield return null;

		if (this.m_IsLvUp)
		{
			StartLvUpPerform();
		}
	}

	private void StartLvUpPerform()
	{
		this.m_LvUpObj.SetActive(true);
		this.m_LightSpr.SetActive(true);
	}
}
