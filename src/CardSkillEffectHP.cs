/*
 * Shows an HP-style skill effect. Buff types light the increase branch and all others the decrease
 * branch, and only one is active. The chosen branch gets the formatted value and the effect-type
 * sprite.
 */
using UnityEngine;

public class CardSkillEffectHP : MonoBehaviour {
	public Transform m_ParentInc;
	public Transform m_ParentDec;

	public void SetEffect(eSKEFFECT type, float value)
	{
		bool bIsBuff = BattleSkillManager.Instance.IsSkillEffectBuff(type);

		m_ParentInc.gameObject.SetActive(bIsBuff);
		m_ParentDec.gameObject.SetActive(!bIsBuff);

		Transform trans = bIsBuff ? m_ParentInc : m_ParentDec;

		trans.Find("LabelValue").GetComponent<UILabel>().text = BattleSkillManager.Instance.GetEffectValue(type, value);
		trans.Find("SprType").GetComponent<UISprite>().spriteName = BattleSkillManager.Instance.GetEffectTypeSpriteName(type);
		// Runs after the sprite name is set, so it acts on the new sprite.
		Singleton<ResourceManager>.Instance.SetSpriteOriginScale(trans.Find("SprType").GetComponent<UISprite>());
	}
}
