/////////////////////////////////////////////////////////
///
/// Name :		SK_Con_Act_Valid
/// Info :		항상
///
///
/////////////////////////////////////////////////////////
public class SK_Con_Act_Valid : SK_Con_Base
{
	/// <summary>
	/// Always returns true, so this condition never stops the effect.
	/// </summary>
	public override bool IsValidSkillEffect()
	{
		return true;
	}
}
