/*
 * Shows the given reward value on its label after an asterisk.
 */
using UnityEngine;

public class LPRewardBehaviour : BaseRewardBehaviour
{
	public UILabel m_LabelValue;

	public override void SetData(int nValue)
	{
		m_LabelValue.text = "*" + nValue.ToString();
	}
}
