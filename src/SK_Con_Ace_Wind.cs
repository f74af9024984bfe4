/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_Ace_Wind
///	Info :		바람속성
///
///
/////////////////////////////////////////////////////////
public class SK_Con_Ace_Wind : SK_Con_Base
{
	/// <summary>
	/// Passes only for a non-null target whose character element is wind; otherwise returns false.
	/// </summary>
	public override bool IsValidSkillEffect() 
	{
		if(Target != null && Target.data.CharInfo.Ch_Element == eChElement.wind)
		{
			return true;
		}
		return false;
	}
}
