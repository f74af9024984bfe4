/*
 * Gathers targets through the same overload chain as the other effect classes, but the list
 * overload forwards to a private method whose body is empty, so calling it leaves every card's
 * effect list unchanged.
 */
using WhiteCat;

public class SK_Eff_DecRateBallOwn : SK_Eff_Base
{
	public SK_Eff_DecRateBallOwn()
	{ }

	override public void ExecuteSkillEffect(CardSkill _CardSkill, int index, int SkillLv)
	{
        var Targets = new System.Collections.Generic.List<Card>();
		_CardSkill.SkillTarget.GetTargetList(_CardSkill, ref Targets);

		ExecuteSkillEffect(_CardSkill, Targets, index, SkillLv);
	}

	override public void ExecuteSkillEffect(CardSkill _CardSkill, User player, int index, int SkillLv)
	{ }

	public override void ExecuteSkillEffect(CardSkill _CardSkill, System.Collections.Generic.List<Card> TargetList, int index, int SkillLv)
    {
		ExeEffDecreaseRateOrganic(_CardSkill, TargetList, index, SkillLv);
	}

	void ExeEffDecreaseRateOrganic(CardSkill _CardSkill, System.Collections.Generic.List<Card> TargetList, int index, int SkillLv)
	{}
}
