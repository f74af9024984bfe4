/*
 * Opens the normal game list with the given chapter and no chapter type.
 */
using UnityEngine;


public class GameMenuNORMAL : GameMenu
{
    public GameMenuNORMAL()
        :
        base()
    { }

    public override bool SetGameMenu(Chapter ChapterData = null)
    {
        MenuMain.instance.SetGameList(eCONTENT.NORMAL, ChapterData, eCHAPTER.NOTHING);
        return true;
    }
}
