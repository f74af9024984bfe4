/*
 * Shows a non-numeric buff or debuff marker. SetEffect picks the buff or debuff branch, fills its
 * label with the skill's effect text while keeping it hidden, and restarts the background sprite
 * animation with two callbacks. When the animation pauses, PauseSprAnim reveals the label; when it
 * ends, EndSprAnim deactivates the whole object. m_type is kept so the pause callback can find the
 * same branch.
 */
using UnityEngine;

public class CardSkillEffectNotHP : MonoBehaviour {
	public Transform m_ParentBuff;
	public Transform m_ParentDeBuff;
	
	eSKEFFECT m_type;

	public void SetEffect(eSKEFFECT type, int SkillIndex)
	{
		m_type = type;
		
		bool bIsBuff = BattleSkillManager.Instance.IsSkillEffectBuff(m_type);
		
		m_ParentBuff.gameObject.SetActive(bIsBuff);
		m_ParentDeBuff.gameObject.SetActive(!bIsBuff);

		Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(SkillIndex);
		
		Transform trans = bIsBuff ? m_ParentBuff : m_ParentDeBuff;

		// The label stays hidden until the animation's pause callback turns it on.
		trans.Find("LabelValue").GetComponent<UILabel>().gameObject.SetActive(false);
		trans.Find("LabelValue").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(skill.Sk_effect_text_Symbol);
		trans.Find("ImgBack").GetComponent<UIPauseSpriteAnimation>().Reset();
		trans.Find("ImgBack").GetComponent<UIPauseSpriteAnimation>().SetActionLastIndex(this.EndSprAnim, this.PauseSprAnim);
	
	}

	void EndSprAnim()
	{
		gameObject.SetActive(false);
	}

	void PauseSprAnim()
	{
		// The branch is worked out again from m_type, so SetEffect must have run before the
		// animation calls back.
		bool bIsBuff = BattleSkillManager.Instance.IsSkillEffectBuff(m_type);
		Transform trans = bIsBuff ? m_ParentBuff : m_ParentDeBuff;
		trans.Find("LabelValue").GetComponent<UILabel>().gameObject.SetActive(true);
	}
}
