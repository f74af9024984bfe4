/*
 * Draws a skill icon slot. It is locked when the skill ID is 0 or the level is below 1. Otherwise
 * it shows an active or passive frame, the icon, a duration marker and level text taken from
 * DBManager. IsActivated separately drives the icon's alpha tween.
 */
using UnityEngine;

public class SkillSlotBehaviour : MonoBehaviour
{
	public GameObject m_LockObj;

	public GameObject m_ActiveObj;

	public GameObject m_PassiveObj;

	public GameObject m_TimeObj;

	public UISprite m_SkillIconTexture;

	public UILabel m_LvLabel;

	public bool m_IsCallPopup;

	private int SkillID;

	private int CardLv;

	private int SkillLv;

	private bool? m_IsActivated;

	public bool? IsActivated
	{
		get
		{
			return m_IsActivated;
		}
		set
		{
			bool? isActivated = m_IsActivated;
			// Acts only on a real change, and null versus false counts as a change. Null stops the
			// tween at full alpha, true resets and runs it, and false resets and stops it.
			if (isActivated.GetValueOrDefault() != value.GetValueOrDefault() || isActivated.HasValue != value.HasValue)
			{
				m_IsActivated = value;
				TweenAlpha component = m_SkillIconTexture.GetComponent<TweenAlpha>();
				if (!value.HasValue)
				{
					component.alpha = 1f;
					component.enabled = false;
				}
				else
				{
					component.Reset();
					component.enabled = value.Value;
				}
			}
		}
	}

	public void SetSkill(int skID, int cardLv, int skLv)
	{
		SkillID = skID;
		CardLv = cardLv;
		SkillLv = skLv;
		// The locked state also shows the passive frame and hides the duration marker.
		if (skID == 0 || skLv < 1)
		{
			m_LockObj.SetActive(true);
			m_ActiveObj.SetActive(false);
			m_TimeObj.SetActive(false);
			m_PassiveObj.SetActive(true);
			m_SkillIconTexture.gameObject.SetActive(false);
			if (m_LvLabel != null)
			{
				m_LvLabel.text = string.Empty;
			}
		}
		else
		{
			Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(skID);
			if (skill.Sk_Type == eSkType.active)
			{
				m_ActiveObj.SetActive(true);
				m_PassiveObj.SetActive(false);
			}
			else
			{
				m_ActiveObj.SetActive(false);
				m_PassiveObj.SetActive(true);
			}
			m_LockObj.SetActive(false);
			m_SkillIconTexture.gameObject.SetActive(true);
			m_SkillIconTexture.spriteName = skill.Sk_icon;
			// The duration marker is shown only when the sustain time is positive.
			if (skill.Sk_sustainment_time > 0)
			{
				m_TimeObj.SetActive(true);
			}
			else
			{
				m_TimeObj.SetActive(false);
			}
			if (m_LvLabel != null)
			{
				m_LvLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_level"), skLv);
			}
		}
	}
}
