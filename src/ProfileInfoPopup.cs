/*
 * Shows another user's profile in a sliding popup. While enabled it is registered with
 * AppBackButtonManager, so the back button closes it through AppBackButtonClick. SetProfileInfo
 * translates the title, plays the slide-in tween and hands the account, memo, history and play
 * values to the child components. Closing plays the tween backwards and deactivates m_ParentPopup
 * when it finishes. OpenSafe either fills an existing popup or loads the profile subscene and runs
 * the same steps through SubScene_Profile.OpenFunc.
 */
using System;
using UnityEngine;

public class ProfileInfoPopup : MonoBehaviour 
{
    private Transform m_transform;

    public GameObject m_ParentPopup;            // 프로필 action으로 활성화/비활성화 할 게임 오브젝트   

    //----------------------------------------
    // Serialize Field

    public UILabel LabelTitle;
    public MenuFriendListItem ProfileItemInfo;  // 유저 정보

    public ProfileMemo m_CMemo;                 // 메모 정보
    public ProfileHistory m_CHistory;           // 이력 정보
    public ProfilePlay m_CPlay;                 // 플레이 정보

    //----------------------------------------
    // Non-Serialize Field

    public BasicProfile m_ProfileInfo;          // 상대방의 정보

    // 메모 수정에 사용된다.
    public string m_TempMemo = String.Empty;
    long m_OrderSid;                            // 내가 타겟팅한 유저의 식별자  

    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
        ProfileItemInfo.ShowProfile = true;
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
        ProfileItemInfo.ShowProfile = false;
    }

    //----------------------------------------
    // Public Function
    //----------------------------------------

    public void SetProfileInfo(BasicProfile ProfileInfo, long OrderSid)
    {
        // CloseBtnClick uses this cached transform, so SetProfileInfo must run before the popup
        // can be closed.
        m_transform = transform;

        m_OrderSid = OrderSid;

        // 타이틀
        m_transform.Find("Popup").Find("LabelTitle").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_main");

        // PopupMotion
        m_transform.Find("Popup").GetComponent<TweenPosition>().Play(true);
        m_transform.Find("Popup").GetComponent<TweenPosition>().Reset();
        // Clearing onFinished stops a handler left by an earlier close from deactivating the popup
        // as soon as the opening slide ends.
        m_transform.Find("Popup").GetComponent<TweenPosition>().onFinished = null;

        
        m_ProfileInfo = ProfileInfo;

        // 닉네임; (쓰고 있는거라서 이렇게 한다;)
        ProfileItemInfo.InitTransferUserProfile(m_ProfileInfo.accountinfo);

        // 메모
        m_CMemo.SetMemo(m_ProfileInfo.memo);
        // The memo edit button is shown only when the targeted user is the local player.
        m_CMemo.EnableEditMemoBtnObject(m_OrderSid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle);    // orderSid와 비교

        // 이력
        m_CHistory.SetHistory(m_ProfileInfo.history);

        // 플레이
        m_CPlay.SetPlayInfo(m_ProfileInfo.value, m_ProfileInfo.accountinfo.collection);
    }

    //----------------------------------------
    // Delegate, Callback
    //----------------------------------------

    private void CloseBtnClick()
    {
        m_transform.Find("Popup").GetComponent<TweenPosition>().Play(false);
        m_transform.Find("Popup").GetComponent<TweenPosition>().Reset();
        // The parent object is deactivated only once the slide-out tween finishes, not at the
        // moment the close is requested.
        m_transform.Find("Popup").GetComponent<TweenPosition>().onFinished = EndMoveProfilePopup;
    }

    private void EditMemoBtnClick()
    {
        // This is the same ownership check that sets the button's visibility; for another user's
        // profile the memo writer does not open.
        if(m_OrderSid != SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
        {
            return;
        }

        MsgBoxManager.Instance.MsgBoxWriteMemo.Open();
    }

    //----------------------------------------
    // Tween 콜백

    void EndMoveProfilePopup(UITweener tween)
    {
        m_ParentPopup.SetActive(false);
    }

    //----------------------------------------
    // Util &  Interface
    //----------------------------------------
    public void MemoUpdate()
    {
        // Shows whatever was last stored in m_TempMemo; this class only passes it on.
        m_CMemo.MemoUpdate(m_TempMemo);

    }

    public void AppBackButtonClick()
    {
        CloseBtnClick();
    }
}


public static class ProfileInfoPopupExt
{
    public static void OpenSafe(this ProfileInfoPopup popup, BasicProfile ProfileInfo, long OrderSid)
    {
        if (popup != null)
        {
            popup.m_ParentPopup.SetActive(true);
            popup.SetProfileInfo(ProfileInfo, OrderSid);
        }
        else
        {
            // With no popup instance, the fill steps are kept as a callback that takes the popup,
            // and the profile subscene is loaded under the main scene root.
            SubScene_Profile.OpenFunc = (p) =>
            {
                p.m_ParentPopup.SetActive(true);
                p.SetProfileInfo(ProfileInfo, OrderSid);
            };
            SubSceneManager.Instance.LoadSubScene(eSUBSCENE.PROFILE, MenuMain.instance.MainSceneRootTrans, null, null);
        }
    }
}
