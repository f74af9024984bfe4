/*
 * Shows a limit-break count as a row of point sprites, lighting the first cnt points and dimming
 * the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class LimitBreakInfoBehaviour : MonoBehaviour 
{
	public List<UISprite> m_LimitBreakPoints;

	public void SetLimitBreakCnt(int cnt)
	{
		for (int i = 0; i < m_LimitBreakPoints.Count; i++)
		{
			// With cnt 2 and four points, indices 0 and 1 get the selected sprite and indices 2
			// and 3 the disabled one.
			string spriteName = cnt > i ? "limitBreak_point_sel" : "limitBreak_point_dis";
			m_LimitBreakPoints[i].spriteName = spriteName;
		}
	}

}
