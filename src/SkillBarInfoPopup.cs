/*
 * Fills a skill info popup with a skill's name and level-based description. The skill comes either
 * from a skill bar's battle card or from an explicit id and levels. When a slot is attached, the
 * skill is mirrored into it as well. Awake caches the labels, so it must run before either
 * SetSkillInfoPopup overload.
 */
using UnityEngine;

public class SkillBarInfoPopup : MonoBehaviour {

	private Transform m_transform;
	private UILabel LabelName;
	private UILabel LabelDesc;

	public SkillSlotBehaviour SkillSlot;

	void Awake()
	{
		m_transform = transform;

		LabelName = m_transform.Find("LabelName").GetComponent<UILabel>();
		LabelDesc = m_transform.Find("LabelDesc").GetComponent<UILabel>();
	}

	void Start () {
	}

	public void SetSkillInfoPopup(CBattleSkillBar SkillBarInfo)
	{
		// An empty skill bar leaves the popup as it was.
		if(SkillBarInfo.BattleCardInfo == null)
			return;

		Card skillCard = SkillBarInfo.BattleCardInfo.m_CardInfo;
		Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(skillCard.data.CharInfo.Skill_Main_ID);
		if(skill!=null)
		{
			LabelName.text = SingletonBehaviour<DBManager>.Instance.GetText(skill.Sk_na_id_Symbol);
			LabelDesc.text = skill.GetDescStr(skillCard.data.Lv, skillCard.data.MainSkLv);

			if(SkillSlot!=null)
			{
				// Here the slot gets card level 1, while the description above uses the card's own
				// level.
				SkillSlot.SetSkill(skillCard.data.CharInfo.Skill_Main_ID, 1, skillCard.data.MainSkLv);
			}
		}
	}

	public void SetSkillInfoPopup(int SkillId, int CardLv, int SkillLv)
	{
		Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(SkillId);
		// An unknown skill id leaves the labels and the slot unchanged.
		if(skill!=null)
		{
			LabelName.text = SingletonBehaviour<DBManager>.Instance.GetText(skill.Sk_na_id_Symbol);
			LabelDesc.text = skill.GetDescStr(CardLv, SkillLv);
			
			if(SkillSlot!=null)
			{
				SkillSlot.SetSkill(SkillId, CardLv, SkillLv);
			}
		}
	}
}
