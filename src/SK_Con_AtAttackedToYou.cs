/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_AtAttackedToYou
///
/////////////////////////////////////////////////////////
public class SK_Con_AtAttackedToYou : SK_Con_Base
{
	/// <summary>
	/// Always returns true; the effect is never blocked by this condition at all.
	/// </summary>
	public override bool IsValidSkillEffect()
	{
		return true; 
	}
}
