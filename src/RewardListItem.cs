/*
 * Drives one reward slot in a list. SetData stores the reward and hides the slot when it is null.
 * Otherwise it shows only the child of m_ContentObj whose name equals the reward type's name and
 * hands the data to that child's BaseRewardBehaviour. Card rewards become an InvenCard and other
 * types pass only their value. IsNewCard and CardInfo then read the stored reward.
 */
using UnityEngine;

public class RewardListItem : MonoBehaviour
{
	public GameObject m_ContentObj;

	private RewardData m_RewardData;

	public bool IsNewCard { 
		get 
		{
			// An inactive slot reports false even if it holds a new card.
			if ( gameObject.activeSelf == false || m_RewardData == null )
			{
				return false;
			}
			else
			{
				RewardData_Card CardData = (m_RewardData as RewardData_Card);
				if ( CardData != null )
				{
					return CardData.IsNew;
				}
				else
				{
					return false;
				}
			}
	}}

	public RewardData_Card CardInfo { 
		get 
		{
			return  m_RewardData as RewardData_Card;
	}}

	#region Public Method
	public void SetData(RewardData data)
	{
		m_RewardData = data;

		if (data == null)
		{
			gameObject.SetActive (false);
		}
		else
		{
			gameObject.SetActive (true);

			Transform parent = m_ContentObj.transform;
			GameObject target = null;

			for(int i = 0; i < parent.childCount ; ++i)
			{
				Transform child = parent.GetChild(i);
				// The ordinal match is exact and case-sensitive. Every other child is switched
				// off, and if several names match, the last one becomes the target.
				bool bActive = 0 == System.String.CompareOrdinal(child.name, data.RewardType.ToString());
				child.gameObject.SetActive( bActive );
				
				if (bActive)
				{
					target = child.gameObject;
				}
			}

			if (target != null)
			{
				// When no child name matches, the slot stays active with every child hidden.
				SetData(target.GetComponent<BaseRewardBehaviour> (), data);
			}
		}
	}
	#endregion

	#region Private Method
	void SetData(BaseRewardBehaviour	targetUI, 
	                         RewardData				data)
	{
		if (targetUI is CardRewardBehaviour)
		{
			// A CardRewardBehaviour child is expected to receive a RewardData_Card; any other data
			// leaves cardData null.
			RewardData_Card cardData = (data as RewardData_Card);

			CardRewardBehaviour targetCardUI = (targetUI as  CardRewardBehaviour);

			targetCardUI.CardInfo = new InvenCard(0,cardData.ID,cardData.Lv,0,0,cardData.POWPlusCnt,cardData.TECPlusCnt,cardData.PHYPlusCnt,cardData.SPDPlusCnt);
			targetCardUI.IsNew = cardData.IsNew;
		}
		else
		{
			targetUI.SetData(data.Val);
		}
	}
	#endregion
}
