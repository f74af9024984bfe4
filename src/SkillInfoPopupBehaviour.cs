/*
 * Popup describing one specialization skill: current and next-level text, cooldown, optional
 * placement by bottom edge, and, for active skills, one marker sprite per possible level. It fills
 * its SpecializeSlotBehaviour first, then borrows that slot's name color and max-level state, so
 * the slot must be set before those reads. A use callback, if given, runs before the popup closes.
 */
using System;
using UnityEngine;

public class SkillInfoPopupBehaviour : MonoBehaviour
{
	public SpecializeSlotBehaviour m_Slot;

	public UISprite m_Bg;

	public UILabel m_TitleLabel;

	public UILabel m_CurDescLabel;

	public UILabel m_NextDescLabel;

	public UILabel m_CooltimeLabel;

	private Skill SkillInfo;

	private Action m_OnClickUseBtnFunc;

	public void Open(Skill skInfo, byte skLv, ushort cardLv, float? bottomY = null, Action onClickUseBtnFunc = null, bool bFlickerSpirits = true)
	{
		// The popup is activated before the null check, so a null skill ends with it closed.
		base.gameObject.SetActive(true);
		if (skInfo == null)
		{
			Close();
			return;
		}
		SkillInfo = skInfo;
		m_Slot.SetData(skInfo, skLv, cardLv);
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(skInfo.Sk_na_id_Symbol);
		m_TitleLabel.color = m_Slot.m_NameLabel.color;
		m_CurDescLabel.text = skInfo.GetDescStr(cardLv, skLv);
		if (m_NextDescLabel != null)
		{
			// At skLv 2 this shows the level 3 description. At the slot's cap it shows the
			// max-level text instead.
			m_NextDescLabel.text = (m_Slot.IsMaxLv ? SingletonBehaviour<DBManager>.Instance.GetText("ui_talant_maxlevel") : string.Format("[FFFFD0][{0}][-] {1}", SingletonBehaviour<DBManager>.Instance.GetText("ui_talant_nextlevel"), skInfo.GetDescStr(cardLv, skLv + 1)));
		}
		m_CooltimeLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_talant_cooltime"), skInfo.Sk_Cool);
		if (bottomY.HasValue)
		{
			Vector3 localPosition = base.transform.localPosition;
			// Places the popup's center half the background's y scale above bottomY. For example,
			// bottomY -200 with a scale of 100 gives y -150.
			localPosition.y = bottomY.Value + m_Bg.transform.localScale.y / 2f;
			base.transform.localPosition = localPosition;
		}
		m_OnClickUseBtnFunc = onClickUseBtnFunc;
		SetSkillSpirits(bFlickerSpirits);
	}

	public void Close()
	{
		base.gameObject.SetActive(false);
	}

	private void OnClickCacelBtn()
	{
		Close();
	}

	private void OnClickUseBtn()
	{
		if (m_OnClickUseBtnFunc != null)
		{
			m_OnClickUseBtnFunc();
		}
		Close();
	}

	private void SetSkillSpirits(bool bFlicker)
	{
		// Depends on the child path Box/SkillSpirits/Spirits.
		Transform skillSpirits = transform.Find("Box").Find("SkillSpirits");
		Transform spirits = skillSpirits.Find("Spirits");
		bool isActiveSkill = SkillInfo.Sk_Type == eSkType.active;
		skillSpirits.gameObject.SetActive(isActiveSkill);
		if (isActiveSkill)
		{
			int maxLv = SkillInfo.Sk_Max_Level;
			for (int i = 0; i < spirits.childCount; i++)
			{
				// Children must be named Spr0, Spr1 and so on in order.
				GameObject spirit = spirits.Find(string.Format("Spr{0}", i)).gameObject;
				// Shows markers below the skill's max level; a max of 5 shows Spr0 to Spr4.
				// Flicker is only switched on here, never off.
				bool isShown = i <= maxLv - 1;
				spirit.SetActive(isShown);
				if (bFlicker && isShown)
				{
					spirit.GetComponent<CSwitchOnOff2>().enabled = true;
				}
			}
		}
	}
}
