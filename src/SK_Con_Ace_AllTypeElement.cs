/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_Ace_AllTypeElement
///	Info :		모든 속성
///
///
/////////////////////////////////////////////////////////
public class SK_Con_Ace_AllTypeElement : SK_Con_Base
{
	/// <summary>
	/// Always returns true, so any target passes whatever its element or type.
	/// </summary>
	public override bool IsValidSkillEffect()
	{
		return true; 
	}
}
