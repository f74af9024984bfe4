/*
 * Leaves Start and the reward setup empty, adding nothing.
 */
using UnityEngine;

public class CMissionRewardPopupCRY : CMissionRewardPopup
{
	void Start()
	{	}
	
	public override void SetMissionRewardPopup(byte RewardType, int RewardValue)
	{	}
}
