/*
 * Confirmation popup for a globe shop purchase. OK registers NetworkReceiver for the SC_SHOP_GLOBE
 * reply if one is set, sends a CS_ShopGlobe request and destroys the popup, while Cancel only
 * destroys it.
 */
using UnityEngine;

public class CPVPGlobeShopPopup : MonoBehaviour {

    public UILabel LabelDesc;

	void Awake () {
        LabelDesc.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_battleball_charge_cash"),10,4);
	}

    void CancelBtnClick()
    {
        gameObject.SetActive(false);
        
        GameObject.Destroy(gameObject);
    }

    void OkBtnClick()
    {
        if (NetworkReceiver != null)
        {
            // Registration comes before the send so the reply has a receiver; with no receiver
            // set, the request still goes out.
            SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_SHOP_GLOBE, NetworkReceiver);            
        }

        CS_ShopGlobe reqMsg = new CS_ShopGlobe();
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(reqMsg);

        gameObject.SetActive(false);
        
        GameObject.Destroy(gameObject);
    }

    public Object NetworkReceiver = null;
}
