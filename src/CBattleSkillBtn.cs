/*
 * Skill button that starts with its disabled look shown; UpdateSkillBtn returns at once for the
 * rival player, and IsValidSkill always returns false.
 */
using UnityEngine;

public class CBattleSkillBtn : MonoBehaviour 
{
    public Transform m_ParentEnable;
    public Transform m_ParentDisable;
	
	void Awake() 
	{
        m_ParentEnable.gameObject.SetActive(false);
        m_ParentDisable.gameObject.SetActive(true);
    }

    public void UpdateSkillBtn(User ActionOwner)
    {
        if (ActionOwner == Singleton<BattleInfo>.Instance.RivalPlayer)
            return;
    }

    private bool IsValidSkill(User player, Card CardInfo)
	{
		return false;
	}
}
