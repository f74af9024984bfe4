/*
 * Start and the reward setup are empty; the base popup does the rest.
 */
using UnityEngine;

public class CMissionRewardPopupGOLD : CMissionRewardPopup
{
	void Start()
	{	}
	
	public override void SetMissionRewardPopup(byte RewardType, int RewardValue)
	{	}
}
