/*
 * Both Start and the reward setup override do nothing.
 */
using UnityEngine;

public class CMissionRewardPopupEXP : CMissionRewardPopup
{
	void Start()
	{	}
	
	public override void SetMissionRewardPopup(byte RewardType, int RewardValue)
	{	}
}
