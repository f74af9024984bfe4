/*
 * Shows a reward count as an asterisk followed by the number, so 3 becomes "*3".
 */
using UnityEngine;

public class TICKETRewardBehaviour : BaseRewardBehaviour 
{
	public UILabel m_LabelValue;

	public override void SetData (int nValue)
	{
		m_LabelValue.text = "*" + nValue.ToString();
	}
}
