/*
 * Registers the cash purchase page with the app back-button handler while it is enabled, and sends
 * a back press to the shop submenu's back action.
 */
using UnityEngine;

public class BuyCashPage : MonoBehaviour
{
	public ShopSubMenu m_ShopSubMenu;

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	public void AppBackButtonClick()
	{
		m_ShopSubMenu.OnClickBackBtn();
	}
}
