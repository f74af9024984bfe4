/*
 * Base for content menus: SetGameMenu returns false unless overridden, and GetGameList finds a
 * content's GameList under MenuMain's gameList by the enum name.
 */
using UnityEngine;


public class GameMenu : MonoBehaviour 
{
    public GameMenu()
    { }

    public virtual bool SetGameMenu  (Chapter ChapterData = null)    { return false; }

    public GameList GetGameList(eCONTENT eType)
    {
        return MenuMain.instance.gameList.transform.Find(eType.ToString()).GetComponent<GameList>();
    }
}
