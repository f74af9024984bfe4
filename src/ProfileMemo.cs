/*
 * Shows a profile's memo and its edit button. SetMemo decodes the memo bytes with
 * Util.GetStringTrimNull, and the caller sets the button's visibility separately.
 */
using UnityEngine;

public class ProfileMemo : MonoBehaviour
{
    public UILabel LabelMemo;
    public UILabel LabelEdit;

    public GameObject EditMemoBtnObject;

    //----------------------------------------
    // Public Function
    //----------------------------------------

    public void SetMemo(byte[] szMemo)
    {
        LabelEdit.text =  SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_modify");

        string szTmp = Util.GetStringTrimNull(szMemo, 0, 0);

        // An empty decoded memo shows the default memo text instead.
        if (szTmp == string.Empty)
        {
            LabelMemo.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_memo_basic");
        }
        else
        {
            LabelMemo.text = szTmp;
        }
    }

    public void MemoUpdate(string Memo)
    {
        LabelMemo.text = Memo;
    }

    public void EnableEditMemoBtnObject(bool bEnable)
    {
        EditMemoBtnObject.SetActive(bEnable);
    }
}
