/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_AtAttackToYou
///
/////////////////////////////////////////////////////////
public class SK_Con_AtAttackToYou : SK_Con_Base
{
	/// <summary>
	/// Always returns true; the effect is never blocked by this condition.
	/// </summary>
	public override bool IsValidSkillEffect()
	{
		return true; 
	}
}
