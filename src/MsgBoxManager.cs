/*
 * Scene-wide holder for the popup instances, which are assigned as inspector fields and reached
 * through the static Instance. Awake sets Instance, so the last one to wake wins. OnDestroy clears
 * it, so callers may find it null after teardown.
 */
using UnityEngine;

public class MsgBoxManager : MonoBehaviour 
{
    public CardInfoPopup CardInfoPopup;
    public CheatBoxManager MsgBoxCheat;
    public MsgBoxLodgeLimitOver MsgBoxLodgeLimitOver;
    public MsgBoxOpenMail MsgBoxOpenMail;
    public MsgBoxRewardBehaviour MsgBoxReward;
    public MsgBoxWriteMail MsgBoxWriteMail;
    public MsgBoxWriteMemo MsgBoxWriteMemo;


    public MsgBoxYNBehaviour MsgBoxYN;
    public MsgBoxYNBehaviour MsgBoxYN_AllStar;
    public MsgBoxYN_ReqFriendBehaviour MsgBoxAlreadyFriend;
    public MsgBoxYN_ChangeManagerBehaviour MsgBoxChangeManager;
    public MsgBoxYNBehaviour MsgBoxNotice;
    public MsgBoxYN_ReqFriendBehaviour MsgBoxReqFriend;
    public MsgBoxYN_ShopBehaviour MsgBoxYN_Shop;
    public MsgBoxYN_UseManagerSkillBehaviour MsgBoxUseManagerSkill;
    public MsgBox2BtnBehaviour MsgBox2Btn;
    public MsgBoxIncResultBehaviour MsgBoxIncResult;
    public MsgBoxFP MsgBoxFP;
    public MsgBoxPVPEnter MsgBoxPVPEnterNotice;
    public MsgBoxSpiritStoneLimitOver MsgBoxSpiritStoneLimitOver;

    #region Custom Properties
    public MsgBox2BtnBehaviour MsgBox2Btn_hub;
    #endregion Custom Properties

    public MsgBoxYN_BuyGiftBoxBehaviour MsgBoxBuyGiftBox;
    public MsgBoxOpenGiftBoxBehaviour MsgBoxOpenGiftBox;
    public MsgBoxYN_BuyBeginnerPackage MsgBoxBuyBeginnerPackage;

    public MsgBoxBuff MsgBoxBuffPopup;

	/// <summary>
	/// Valid between Awake and OnDestroy of the registered object.
	/// </summary>
	static public MsgBoxManager Instance { get; private set; }

    void Awake()
    {
            Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Code outside the class cannot call new on it; Unity still creates the component from the
    /// scene.
    /// </summary>
    private MsgBoxManager()
    {

	}
}
