/*
 * Popup showing a value rising from one number to another, with icon, title and texts set by the
 * caller. The OK button runs the callback stored by Open before hiding. Close only hides.
 */
using UnityEngine;

public class MsgBoxIncResultBehaviour : MonoBehaviour
{
    public UISprite SprIcon;
    public UILabel LabelTitle;
    public UILabel LabelDesc;
    public UILabel LabelPrev;
    public UILabel LabelNext;
    public UILabel LabelSubDesc;

    /// <summary>
    /// Set on each Open; it may be null.
    /// </summary>
    System.Action ActionOkClick = null;

    public void Open(System.Action OkClickFunc, string SprName, string strTitle, string strDesc, int nPrev, int nNext, string strSubDesc)
    {
        this.gameObject.SetActive(true);

        ActionOkClick = OkClickFunc;

        SprIcon.spriteName = SprName;
        LabelTitle.text = strTitle;
        LabelDesc.text = strDesc;
        // Both numbers are shown with thousands separators.
        LabelPrev.text = UIUtil.ConvertToNumStrWithComma(nPrev);
        LabelNext.text = UIUtil.ConvertToNumStrWithComma(nNext);
        LabelSubDesc.text = strSubDesc;
    }

    void OnClickOkBtn()
    {
        if (ActionOkClick != null)
            ActionOkClick();

        this.gameObject.SetActive(false);
    }

    void OnClickCloseBtn()
    {
        this.gameObject.SetActive(false);
    }
}
