/*
 * The reward setup is empty; only the base OK handling applies.
 */
using UnityEngine;

public class CMissionRewardPopupFP : CMissionRewardPopup
{
	void Start()
	{	}
	
	public override void SetMissionRewardPopup(byte RewardType, int RewardValue)
	{	}
}
