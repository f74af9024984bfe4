/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_Ace_Fire
///	Info :		화염속성
///
///
/////////////////////////////////////////////////////////
public class SK_Con_Ace_Fire : SK_Con_Base
{
	/// <summary>
	/// Passes only for a non-null target whose character element is fire; otherwise returns false.
	/// </summary>
	public override bool IsValidSkillEffect() 
	{
		if(Target != null && Target.data.CharInfo.Ch_Element == eChElement.fire)
		{
			return true;
		}
		return false;
	}
}
