/*
 * Gives an Enemy its log start (300, 305) and end (0, 305) positions, hide height and log spacing.
 */
using UnityEngine;

public class Enemy : User
{
	public Enemy()
	{
		m_fLogStartPos [0] = 300.0f;
		m_fLogStartPos [1] = 305.0f;
		
		m_fLogEndPos [0] = 0.0f;
		m_fLogEndPos [1] = 305.0f;
		
		m_fEndHidePosY = 40.0f;
		m_fLogSpace = -30.0f;
	}
}
