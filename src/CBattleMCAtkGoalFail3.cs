/// <summary>
/// Shoot clip variant whose white-frame handling is the unchanged base behaviour.
/// </summary>
public class CBattleMCAtkGoalFail3 : CBattleMCShoot
{
	public CBattleMCAtkGoalFail3()
	{
	}

	protected override void WhiteFrameCallBack(pumpkin.events.CEvent e)
	{
		base.WhiteFrameCallBack(e);
	}
}
