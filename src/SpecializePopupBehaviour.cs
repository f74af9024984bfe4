/*
 * Lets the player spend a card's remaining specialization points on its skill slots and send the
 * result to the server. Open fills each slot from the card and enables a plus button only for a
 * slot that has a skill and is below max level. RemainPoint clamps at zero and disables every plus
 * button once none remain. Level changes stay local until confirm, which sends all slot levels
 * with type 0. Reset, after a yes/no box, sends type 1, and both actions close the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpecializePopupBehaviour : MonoBehaviour
{
	/// <summary>
	/// Slots and plus buttons are paired by index, so the two lists must match in count and order.
	/// </summary>
	public List<SpecializeSlotBehaviour> m_Slots;

	public List<UIButton> m_PlusBtns;

	public UILabel m_PointLabel;

	public UIButton m_ResetBtn;

	public MsgBoxYNBehaviour m_MsgBoxYN;

	public MsgBoxYNBehaviour m_MsgBoxNotice;

	private int m_RemainPoint;

	public InvenCard CardInfo
	{
		get;
		private set;
	}

	public int RemainPoint
	{
		get
		{
			return m_RemainPoint;
		}
		set
		{
			m_RemainPoint = Mathf.Max(value, 0);
			RefreshPoint();
		}
	}

	public void Open(InvenCard card)
	{
		base.gameObject.SetActive(true);
		CardInfo = card;
		for (int i = 0; i < m_Slots.Count; i++)
		{
			SpecializeSlotBehaviour specializeSlotBehaviour = m_Slots[i];
			specializeSlotBehaviour.SetData(card.GetSpecializedSkill(i), card.GetSpecializeLv(i), card.Lv);
			// Buttons are set before RemainPoint is assigned, so a card with zero points still
			// ends with every plus button disabled.
			m_PlusBtns[i].isEnabled = specializeSlotBehaviour.SkillInfo != null && !specializeSlotBehaviour.IsMaxLv;
		}
		RemainPoint = CardInfo.CurRemainSpecializePoint;
		m_ResetBtn.SetEnableWithOtherWidgets(!card.IsDidNotSpecialize, true);
	}

	private void RefreshPoint()
	{
		m_PointLabel.text = RemainPoint.ToString();
		if (RemainPoint <= 0)
		{
			foreach (UIButton mPlusBtn in m_PlusBtns)
			{
				mPlusBtn.isEnabled = false;
			}
		}
	}

	private void OnClickPlusBtn(GameObject btnObj)
	{
		// Each plus button's GameObject name must be its slot index, such as "0"; int.Parse throws
		// otherwise.
		int index = int.Parse(btnObj.name);
		SpecializeSlotBehaviour specializeSlotBehaviour = m_Slots[index];
		// A point is spent only when the level actually rose. For example, a slot at 4 with 2
		// points goes to 5, leaving 1 point, and its button is disabled.
		if (specializeSlotBehaviour.LvUp())
		{
			RemainPoint--;
		}
		if (specializeSlotBehaviour.IsMaxLv)
		{
			m_PlusBtns[index].isEnabled = false;
		}
	}

	private void OnClickResetBtn()
	{
		// The message key is chosen by the character's Ch_Value, and the player's gold is
		// formatted into that text.
		string textFormat = string.Format(SingletonBehaviour<DBManager>.Instance.GetText(string.Format("ui_ch_specialization_reset{0}", CardInfo.CharInfo.Ch_Value)), SingletonBehaviour<PlayerAssetManager>.Instance.Gold);
		m_MsgBoxYN.Open(OnConfirmReset, "ui_ch_specialization_reset", textFormat, null, null, false);
	}

	private void OnConfirmReset()
	{
		CS_UpdatePassive cS_UpdatePassive = new CS_UpdatePassive();
		// Type 1 marks this request as a reset, unlike confirm's type 0.
		cS_UpdatePassive.type = 1;
		cS_UpdatePassive.card_sid = CardInfo.Handle;
		cS_UpdatePassive.passive_lv[0] = 1;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(cS_UpdatePassive);
		base.gameObject.SetActive(false);
	}

	public void OpenMsgBoxNoticeShortageGold()
	{
		m_MsgBoxNotice.OpenShortageGoldNotice(m_MsgBoxYN, "ui_ch_specialization_reset_fail_title", "ui_ch_specialization_reset_fail");
	}

	private void OnClickCacelBtn()
	{
		base.gameObject.SetActive(false);
	}

	private void OnClickConfirmBtn()
	{
		CS_UpdatePassive cS_UpdatePassive = new CS_UpdatePassive();
		cS_UpdatePassive.type = 0;
		cS_UpdatePassive.card_sid = CardInfo.Handle;
		for (int i = 0; i < m_Slots.Count; i++)
		{
			// Sends the levels currently shown in the slots, including points spent locally since
			// Open.
			cS_UpdatePassive.passive_lv[i] = m_Slots[i].SkLv;
		}
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(cS_UpdatePassive);
		base.gameObject.SetActive(false);
	}
}
