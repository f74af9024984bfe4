/*
 * Shows the player's buffs in four fixed slots and refreshes their remaining time.
 * UpdateMainBuffItemList must run first, so the slots that UpdateBuffItemRemainTime updates are
 * the active ones holding the same buffs.
 */
using UnityEngine;

public class CMainBuffItemList : MonoBehaviour
{
	public const int c_nMaxBuffCount = 4;
	
	public GameObject[] arBuffItem = new GameObject[c_nMaxBuffCount];
	
	public void UpdateMainBuffItemList()
	{
		// Every slot is hidden first, so slots past the buff count stay hidden.
		foreach (GameObject buffObj in arBuffItem)
		{
			buffObj.gameObject.SetActive(false);
		}

		for (int i = 0; i < SingletonBehaviour<PlayerAssetManager>.Instance.BuffList.Count; i++)
		{
			if (i >= c_nMaxBuffCount)
				break;

			BasicBuffInfo buffInfo = SingletonBehaviour<PlayerAssetManager>.Instance.BuffList[i];

			GameObject buffObj = arBuffItem[i];
			buffObj.gameObject.SetActive(true);
			buffObj.GetComponent<MainBuffItem>().CreateBuffItem(buffInfo);
		}
	}

	public void UpdateBuffItemRemainTime()
	{
		for(int i = 0; i < SingletonBehaviour<PlayerAssetManager>.Instance.BuffList.Count; i++)
		{
			if (i >= c_nMaxBuffCount)
				break;

			BasicBuffInfo buffInfo = SingletonBehaviour<PlayerAssetManager>.Instance.BuffList[i];
			GameObject buffObj = arBuffItem[i];

			// This span becomes negative once EndTime has passed.
			System.TimeSpan RemainTime = buffInfo.EndTime - System.DateTime.Now;
			buffObj.GetComponent<MainBuffItem>().UpdateRemainTime(RemainTime);


		}



	}

	
	
}
