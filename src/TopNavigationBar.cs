/*
 * Switches the top bar's title and back-button sprites between ace-selection and main
 * team-information modes, and routes the navigation button click by MainView's current stage.
 */
using UnityEngine;

public class TopNavigationBar : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void onNaviButtonClick()
    {
        MainView.TeamInformationState state = MainView.instance.curStage;

        // Only the ace-selection stage reacts, ending ace selection; other stages ignore the
        // click.
        switch (state)
        {
            case MainView.TeamInformationState.aceSelect:
                {
                    MainView.instance.onEndAceSelect();
                    break;
                }
        }
    }

    public void setAceSelectMode()
    {
        // Each mode sets the first sliced sprite found as the title, and sets one sprite for the
        // button's normal, hover and pressed states plus its child sprite, so the button looks the
        // same in every state.
        UISlicedSprite titleSp = GetComponentInChildren<UISlicedSprite>();
        titleSp.spriteName = "topTitle_ace";

        UIImageButton backButt = GetComponentInChildren<UIImageButton>();
        backButt.normalSprite = "topNavi_back";
        backButt.hoverSprite = "topNavi_back";
        backButt.pressedSprite = "topNavi_back";

        UISprite backButtSp = backButt.GetComponentInChildren<UISprite>();
        backButtSp.spriteName = "topNavi_back";

    }

    public void setMainMode()
    {
        UISlicedSprite titleSp = GetComponentInChildren<UISlicedSprite>();
        titleSp.spriteName = "topTitle_teaminfoM";

        UIImageButton backButt = GetComponentInChildren<UIImageButton>();
        backButt.normalSprite = "topNavi_home";
        backButt.hoverSprite = "topNavi_home";
        backButt.pressedSprite = "topNavi_home";

        UISprite backButtSp = backButt.GetComponentInChildren<UISprite>();
        backButtSp.spriteName = "topNavi_home";
    }

}
