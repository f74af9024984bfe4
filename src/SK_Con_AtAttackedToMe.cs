/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_AtAttackedToMe
///
/////////////////////////////////////////////////////////
public class SK_Con_AtAttackedToMe : SK_Con_Base
{
	/// <summary>
	/// Always returns true, so this condition never rules out the effect.
	/// </summary>
	public override bool IsValidSkillEffect()
	{
		return true; 
	}
}
