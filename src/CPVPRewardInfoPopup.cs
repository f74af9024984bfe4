/*
 * Reward info popup that fills each child under "Items" with the reward row for one league. It
 * registers with the back-button list while enabled and closes through the close button or the
 * back button.
 */
using UnityEngine;

public class CPVPRewardInfoPopup : MonoBehaviour
{
    private Transform m_transform;

    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    void Awake()
    {
        m_transform = transform;
    }

	// Use this for initialization
	void Start ()
    {
        //보상 아이템
        Transform tmpItems = m_transform.Find("Items");

        // The child index is the league number: "Item0" gets league 0, "Item1" gets league 1. The
        // children must be named in that order.
        for (int i = 0; i < tmpItems.childCount; ++i)
        {
            GameObject obj = tmpItems.Find(string.Format("Item{0}", i)).Find("PVPRewardInfoItem").gameObject;
            CPVPRewardInfoItem item = obj.GetComponent<CPVPRewardInfoItem>();
            item.SetRewardInfo(i);
        }
	}

    void CloseBtnClick()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    public void AppBackButtonClick()
    {
        CloseBtnClick();
    }
}
