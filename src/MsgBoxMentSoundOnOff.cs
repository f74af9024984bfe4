/*
 * Popup asking to turn voice sounds on, with a "don't show again" checkbox. Every way out ends in
 * CloseBtnClick, which destroys the object, so each showing is a new instance.
 */
using UnityEngine;

public class MsgBoxMentSoundOnOff : MonoBehaviour
{
    public UICheckbox DontShowCheckBox;

    #region AppBackButton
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
        CloseBtnClick();
    }
    #endregion
    void CloseBtnClick()
    {
        this.gameObject.SetActive(false);
        // Destroying rather than only hiding means Start runs again on the next instance and
        // clears the checkbox.
        Destroy(this.gameObject);
    }

    void CancelBtnClick()
    {
        CloseBtnClick();
    }

    void OkBtnClick()
    {
        // Only OK turns the sound on; cancel and back leave the setting as it is.
        OptionManager.Instance.SndMentOn = true;
        CloseBtnClick();
    }

    void OnActivateSound()
    {
        // 팝업 안보이기 체크 여부에 따라 true false 넣어줌.
        OptionManager.Instance.IsDontShowMentSoundPopupLastSee = DontShowCheckBox.isChecked;
    }

    void Start()
    {
        DontShowCheckBox.isChecked = false; // 프리팹이 인스턴스가 될 때마다 체크 초기화
    }
}
