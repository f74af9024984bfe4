/*
 * Popup reporting FP earned from joined matches. Open reads the pending FP and match count from
 * FriendListManager, shows the balance before and after, then zeroes both counters so the same
 * reward is not shown twice. While it is enabled, the back button closes it. Closing it, or
 * opening it with no pending FP, goes on to the daily event popup.
 */
using UnityEngine;

public class MsgBoxFP : MonoBehaviour
{
    public UILabel m_DescLabel;
    public FPRewardBehaviour m_FP;
    public UILabel m_PrevLabel;
    public UILabel m_NextLabel;

    private void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    private void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }
    #region 뒤로가기
    public void AppBackButtonClick()
    {
        OnClickCloseBtn();
    }
    #endregion

    private void OnClickCloseBtn()
    {
        this.gameObject.SetActive(false);
        // Also runs when Open finds no pending FP, so the popup chain continues.
        if (MenuMain.instance != null)
        {
            MenuMain.instance.OpenDailyEventPopup();
        }
    }

    public void Open()
    {
        int fp = FriendListManager.Instance.JoinFP;

        if (fp > 0)
        {
            m_DescLabel.text = string.Format(DBManager.Instance.GetText("ui_party_matching_number"), FriendListManager.Instance.JoinCount);
            m_FP.SetData(fp);

            long curFP = PlayerAssetManager.Instance.FP;

            // Current FP already includes the reward. With curFP 500 and fp 30, it shows 470
            // before and 500 after.
            m_PrevLabel.text = (curFP - fp).ToString();
            m_NextLabel.text = curFP.ToString();

            FriendListManager.Instance.JoinFP = 0;
            FriendListManager.Instance.JoinCount = 0;

            this.gameObject.SetActive(true);
        }
        else
        {
            OnClickCloseBtn();
        }
    }
}
