/// <summary>
/// Shoot clip variant keeping the base white-frame flash, shake and damage.
/// </summary>
public class CBattleMCDefGoal1 : CBattleMCShoot
{
	public CBattleMCDefGoal1()
	{
	}

	protected override void WhiteFrameCallBack(pumpkin.events.CEvent e)
	{
		base.WhiteFrameCallBack(e);
	}
}
