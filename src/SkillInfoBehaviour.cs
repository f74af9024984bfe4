/*
 * Fills a skill row's slot icon, level, name and description, or blanks them all when no skill is
 * given.
 */
using UnityEngine;

public class SkillInfoBehaviour : MonoBehaviour
{
	public UILabel m_LvLabel;

	public UILabel m_NameLabel;

	public UILabel m_DescLabel;

	public SkillSlotBehaviour m_SkillSlot;

	/// <summary>
	/// skLvForDisplay changes only the level label. For example, skLv 3 with skLvForDisplay 4 shows
	/// 4, while the slot and description still use level 3.
	/// </summary>
	public void SetSkill(Skill skillInfo, int cardLv, int skLv, int? skLvForDisplay = null)
	{
		if (skillInfo == null)
		{
			if (m_SkillSlot != null)
			{
				// Skill ID 0 puts the slot into its locked state.
				m_SkillSlot.SetSkill(0, 0, 0);
			}
			if (m_LvLabel != null)
			{
				m_LvLabel.text = string.Empty;
			}
			m_NameLabel.text = string.Empty;
			m_DescLabel.text = string.Empty;
		}
		else
		{
			if (m_SkillSlot != null)
			{
				m_SkillSlot.SetSkill(skillInfo.Key, cardLv, skLv);
			}
			if (m_LvLabel != null)
			{
				m_LvLabel.text = (skLvForDisplay ?? skLv).ToString();
			}
			m_NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(skillInfo.Sk_na_id_Symbol);
			m_DescLabel.text = skillInfo.GetDescStr(cardLv, skLv);
		}
	}
}
