/*
 * Shows the name and trigger percentage of a battle card's main skill on a skill bar. Awake caches
 * the two labels, and SetBattleSkillBar fills them, or clears both when the card is null or has no
 * main skill.
 */
using UnityEngine;

public class CBattleSkillBar : MonoBehaviour {
	const float NormalMoveTime = 0.1f;

	private Transform m_transform;
	public BattleCard BattleCardInfo;
	private UILabel LabelSkillName;
	private UILabel LabelPercent;

	void Awake(){
		m_transform = transform;
		Transform trans_skillbar = m_transform.Find("BattleSkillBar");
		LabelSkillName = trans_skillbar.Find("LabelSkillName").GetComponent<UILabel>();
		LabelPercent = trans_skillbar.Find("LabelPercent").GetComponent<UILabel>();
	}

	void Start () {
	}

	public void SetBattleSkillBar(BattleCard CardInfo)
	{
		BattleCardInfo = CardInfo;
		Skill skill = null;
		if(BattleCardInfo == null)
		{
			skill = null;
		}
		else
		{
			skill = SingletonBehaviour<DBManager>.Instance.GetSkill(BattleCardInfo.m_CardInfo.data.CharInfo.Skill_Main_ID);
		}
		if(skill == null)
		{
			LabelSkillName.text = string.Empty;
			LabelPercent.text = string.Empty;
		}
		else
		{
			LabelSkillName.text = SingletonBehaviour<DBManager>.Instance.GetText(skill .Sk_na_id);
			// The probability is scaled by 100 and truncated by the int cast. For example, 0.456
			// becomes 45.6 and is shown as "45%".
			float percent = BattleSkillManager.Instance.GetSkillProbability(CardInfo.m_CardInfo, skill) * 100;
			LabelPercent.text = (int)percent + "%";
		}
	}
	
}
