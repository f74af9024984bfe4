/*
 * Start and the reward setup override are empty here.
 */
using UnityEngine;

public class CMissionRewardPopupCARD : CMissionRewardPopup
{
	void Start()
	{	}
	
	public override void SetMissionRewardPopup(byte RewardType, int RewardValue)
	{	}
}
