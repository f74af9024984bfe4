/*
 * Keeps the transform for subclasses and hides itself on OK, removing only this component, not the
 * object.
 */
using UnityEngine;

public class CMissionRewardPopup : MonoBehaviour
{
	protected Transform m_transform;
	
	public virtual void Awake()
	{
		m_transform = transform;
	}
	
	public virtual void SetMissionRewardPopup(byte RewardType, int RewardValue)
	{
	}
	
	void OkBtnClick()
	{
		gameObject.SetActive(false);
		MonoBehaviour.Destroy(this);
	}
}
