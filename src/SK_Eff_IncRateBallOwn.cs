/*
 * Resolves the targets of a card skill through its SkillTarget and hands the list to
 * ExeEffIncreaseRateOrganic, which has an empty body, so the cards are left unchanged.
 */
using UnityEngine;

using System.Collections.Generic;

public class SK_Eff_IncRateBallOwn : SK_Eff_Base{
    public SK_Eff_IncRateBallOwn()
    {

    }

    public override void ExecuteSkillEffect( CardSkill _CardSkill, int index, int SkillLv)
    {
        // Starts empty and is filled by GetTargetList through ref.
        List<Card> TargetList = new List<Card>();
        _CardSkill.SkillTarget.GetTargetList(_CardSkill, ref TargetList);

        ExecuteSkillEffect(_CardSkill, TargetList, index, SkillLv);
    }
    public override void ExecuteSkillEffect( CardSkill _CardSkill, User player, int index, int SkillLv)
    {

    }
    public override void ExecuteSkillEffect( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
        ExeEffIncreaseRateOrganic(_CardSkill, TargetList, index, SkillLv);
    }   
    private void ExeEffIncreaseRateOrganic( CardSkill _CardSkill, List<Card> TargetList, int index, int SkillLv)
    {
    }    
}
