/*
 * Shows the FP reward amount as the plain number, with no prefix.
 */
using UnityEngine;

public class FPRewardBehaviour : BaseRewardBehaviour {

	public UILabel m_LabelValue;
	
	public override void SetData(int nValue)
	{
		m_LabelValue.text = nValue.ToString();
	}
}
