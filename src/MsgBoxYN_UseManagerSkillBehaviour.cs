/*
 * Confirmation box for using a manager's skill. Open hides the box for positions that are not
 * managers; otherwise it stores the position and icon and opens with the use-skill text. Render
 * reads that position's manager slot and shows the slot card's main skill at the card's level and
 * main skill level. It hides the box when the slot or its card is missing.
 */
using UnityEngine;

public class MsgBoxYN_UseManagerSkillBehaviour : MsgBoxYN_ChangeManagerBehaviour
{
	public SkillInfoBehaviour m_SkillInfo;

	private eChPosition	m_Position;

	public override void Open(System.Action onClickYesBtnFunc, eChPosition pos)
	{
		if (eChPositionExt.IsManager(pos) == false)
		{
			gameObject.SetActive(false);
			return;
		}

		m_Position = pos;
		m_TopIconSprName = Singleton<ResourceManager>.Instance.GetManagerBigIconSprName(pos);

		Open(onClickYesBtnFunc, 
			title_id: "ui_n_sc_use_skill",
			y_text_id: "ui_n_button_use");
	}

	protected override void Render()
	{
		base.Render();

		ManagerSlotInfo managerSlotInfo = Singleton<ManagementManager>.Instance.GetSlot (m_Position);

		if (managerSlotInfo == null || managerSlotInfo.SlotCard == null)
		{
			gameObject.SetActive(false);
			return;
		}

		m_SkillInfo.SetSkill(SingletonBehaviour<DBManager>.Instance.GetSkill(managerSlotInfo.SlotCard.CharInfo.Skill_Main_ID)
			,managerSlotInfo.SlotCard.Lv
			,managerSlotInfo.SlotCard.MainSkLv);
	}
}
