/*
 * Sets up the ten-pull button for the tab type that GachaSceneTab assigns before activation. It
 * shows either the cash or the friend icon and title, and writes the ten-pull cost into the shared
 * label in the matching color.
 */
using UnityEngine;

public class RareGacha10Layout : MonoBehaviour
{
	#region Private Fields
	public GameObject m_CashIconObj;
	public GameObject m_FriendIconObj;
	public GameObject m_NormalTitleObj;
	public GameObject m_FriendTitleObj;
	public UILabel m_ValueLabel;

	private static readonly Color CashColor = new Color((float)0x70 / (float)0xff, (float)0xa5 / (float)0xff, (float)0xfe / (float)0xff);
	private static readonly Color FriendColor = new Color((float)0xcb / (float)0xff, (float)0xfe / (float)0xff, (float)0x00 / (float)0xff);
	#endregion

	#region Public Field
	public GachaSceneTab.eTabType m_TabType;
	#endregion

	#region Private Method
	void OnEnable()
	{
		if(m_TabType == GachaSceneTab.eTabType.RARE)
		{
			// Off comes before on, so the shared label ends with the active type's value: 300 on
			// the rare tab, 2000 on the friend tab.
			FriendOnOff(false);
			NormalCashOnOff(true);
		}
		else
		{
			NormalCashOnOff(false);
			FriendOnOff(true);
		}
	}

	#region Image On/Off
	/// <summary>
	/// Text and color are written only when turning on, so turning off leaves the shared label for
	/// the other method to fill.
	/// </summary>
	private void FriendOnOff(bool flag)
	{
		if(flag)
		{
			m_FriendIconObj.SetActive(true);
			m_FriendTitleObj.SetActive(true);
			m_ValueLabel.text = (GachaSceneTab.GachaFPCost * 10).ToString();
			m_ValueLabel.color = FriendColor;
		}
		else
		{
			m_FriendIconObj.SetActive(false);
			m_FriendTitleObj.SetActive(false);
		}
	}
	private void NormalCashOnOff(bool flag)
	{
		if(flag)
		{
			m_CashIconObj.SetActive(true);
			m_NormalTitleObj.SetActive(true);
			m_ValueLabel.text = (GachaSceneTab.GachaCashCost * 10).ToString();
			m_ValueLabel.color = CashColor;
		}
		else
		{
			m_CashIconObj.SetActive(false);
			m_NormalTitleObj.SetActive(false);
		}
	}
	#endregion

	#endregion
}
