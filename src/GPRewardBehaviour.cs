/*
 * Shows the GP reward amount as an asterisk followed by the number.
 */
using UnityEngine;

public class GPRewardBehaviour : BaseRewardBehaviour {
	
	public UILabel m_LabelValue;

	public override void SetData(int nValue)
	{
		m_LabelValue.text = "*" + nValue.ToString();
	}
}
