/// <summary>
/// Fixes the inherited log start, end and hide positions and spacing.
/// </summary>
public class Player : User
{
	public Player()
	{
		m_fLogStartPos[0] = -300;
		m_fLogStartPos[1] = -305;

		m_fLogEndPos[0] = 0;
		m_fLogEndPos[1] = -305;

		m_fEndHidePosY = -40;

		m_fLogSpace = 30;
	}
}
