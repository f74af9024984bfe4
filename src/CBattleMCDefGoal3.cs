/// <summary>
/// Shoot clip variant keeping the base white-frame flash, shake and damage.
/// </summary>
public class CBattleMCDefGoal3 : CBattleMCShoot
{
	public CBattleMCDefGoal3()
	{
	}

	protected override void WhiteFrameCallBack(pumpkin.events.CEvent e)
	{
		base.WhiteFrameCallBack(e);
	}
}
