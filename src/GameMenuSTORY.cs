/*
 * Story menu; SetGameMenu does nothing and returns true.
 */
using UnityEngine;


public class GameMenuSTORY : GameMenu
{
	public GameMenuSTORY()
        :
        base()
    { }

    public override bool SetGameMenu(Chapter ChapterData = null)
    {
        return true;
    }
}
