/*
 * Shows an item reward as a SpiritStone whose second constructor argument is the value.
 */
using UnityEngine;

public class ITEMRewardBehaviour : BaseRewardBehaviour {
	
	public SpiritStoneBehaviour m_Stone;

	public override void SetData(int nValue)
	{
		m_Stone.StoneInfo = new SpiritStone(0, nValue, 0);
	}
}
