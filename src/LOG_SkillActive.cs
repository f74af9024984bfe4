/*
 * Active skill entry: value1 is the skill id, value2 and value3 feed the skill description, and
 * the label reads "name:description".
 */
using UnityEngine;

public class LOG_SkillActive : Log_Base
{
	public override void SetBattleLog(User player, eBATTLELOG _type, int value1 = 0, int value2 = 0, int value3 = 0)
	{
		base.SetBattleLog(player, _type, value1);
		Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(value1);
		m_Label.text = string.Format("{0}:{1}", SingletonBehaviour<DBManager>.Instance.GetText(skill.Sk_na_id_Symbol), skill.GetDescStr(value2, value3));
	}
}
