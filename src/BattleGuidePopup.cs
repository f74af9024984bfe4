/*
 * Pages through a fixed set of battle guide images, registers with the back button manager while
 * enabled, and saves a "don't show again" choice to PlayerPrefs.
 */
using UnityEngine;

public class BattleGuidePopup : MonoBehaviour
{
    public UICheckbox m_DontShowBtn;
    public UILabel m_LabelCurPage;
    public UILabel m_LabelTotalPage;
    public UITexture m_TexGuide;

    private int m_nCurPage;
    private int m_nTotalPage;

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
        m_DontShowBtn.isChecked = false;
		m_nCurPage = 0;
		// Pages are indexed from 0 to m_nTotalPage, so 4 means five images and the total label
		// shows 5.
		m_nTotalPage = 4;	// 그림개수 - 1

		m_LabelTotalPage.text = (m_nTotalPage + 1).ToString();
        UpdateSprGuide();
        UpdatePageLabel();
    }

    void UpdateSprGuide()
    {
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_TexGuide.gameObject, GetGuideSprName(m_nCurPage), typeof(UITexture), false);
    }
    void UpdatePageLabel()
    {
        m_LabelCurPage.text = (m_nCurPage + 1).ToString();
    }
    string GetGuideSprName(int nCurPage)
    {
        // Page index 0 becomes "GuidePopup_01" (one-based, two digits) before the sprite name is
        // localized.
        string strSprName = string.Format("GuidePopup_{0:d2}", nCurPage + 1);
        return UIUtil.ConvertToLocalizeSpriteName(strSprName, true);
    }

    void OnActivate()
    {
        // Stores 1 under the "BattleGuide" key when the checkbox is checked, and 0 otherwise.
        int nGuideCheck = m_DontShowBtn.isChecked ? 1 : 0;
        PlayerPrefs.SetInt("BattleGuide", nGuideCheck);
    }
    void LeftPageBtnClick()
    {
        --m_nCurPage;
        // Clamps at the first page, but the image and the label are reloaded even if the page did
        // not change.
        if (m_nCurPage <= 0)
            m_nCurPage = 0;

        UpdateSprGuide();
        UpdatePageLabel();
    }
    void RightPageBtnClick()
    {
        ++m_nCurPage;
        if (m_nCurPage > m_nTotalPage)
            m_nCurPage = m_nTotalPage;

        UpdateSprGuide();
        UpdatePageLabel();
    }
    void CloseBtnClick()
    {
        gameObject.SetActive(false);

        // 가이드 다시 보지 않기 체크됬으면 숨김
        if (m_DontShowBtn.isChecked == true)
            BackBarPanelManager.Instance.HideGuide();

        // The manager's reference is cleared after the popup destroys itself, so it does not keep
        // the destroyed object.
        GameObject.Destroy(this.gameObject);
        PopupPanelManager.Instance.BattleGuidePopup = null;
    }
}
