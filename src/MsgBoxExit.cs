/*
 * Game-exit confirmation popup. Start fills the title, description and three button captions with
 * localized text. The handlers quit the app, open the more-games dialog, or hide the popup.
 */
using UnityEngine;

public class MsgBoxExit : MonoBehaviour 
{
    public UIButtonMessage BtnExit;
    public UIButtonMessage BtnCancel;
    public UIButtonMessage BtnMore;

    public UILabel LabelTitle;
    public UILabel LabelDesc;

    // Use this for initialization
	void Start () 
    {
        LabelTitle.text = DBManager.Instance.GetText("game_end_title");
        LabelDesc.text = DBManager.Instance.GetText("game_end_confirm");

        BtnExit.transform.Find("Label").GetComponent<UILabel>().text = DBManager.Instance.GetText("game_end_exit");
        BtnCancel.transform.Find("Label").GetComponent<UILabel>().text = DBManager.Instance.GetText("ui_ch_button_cancel");
        BtnMore.transform.Find("Label").GetComponent<UILabel>().text = DBManager.Instance.GetText("game_end_other_game");
	}

    void ExitBtnClick()
    {
        Application.Quit();
    }

    void MoreBtnClick()
    {
        DRATADEXHubManager.Instance.OpenDialogMoreGame();
    }

    void CancelBtnClick()
    {
        this.gameObject.SetActive(false);
    }

    void CloseBtnClick()
    {
        this.gameObject.SetActive(false);
    }

}
