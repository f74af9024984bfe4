/*
 * Passive skill entry formatted like the active one, but the label is left unchanged if value1
 * names no skill; BattleLogManager also uses value1 to skip duplicates.
 */
using UnityEngine;

public class LOG_SkillPassive : Log_Base
{
	public override void SetBattleLog(User player, eBATTLELOG _type, int value1 = 0, int value2 = 0, int value3 = 0)
	{
		base.SetBattleLog(player, _type, value1);
		Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(value1);
		if (skill != null)
			m_Label.text = string.Format("{0}:{1}", SingletonBehaviour<DBManager>.Instance.GetText(skill.Sk_na_id_Symbol), skill.GetDescStr(value2, value3));
	}
}
