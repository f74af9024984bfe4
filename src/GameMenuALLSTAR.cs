/*
 * Opens the all-star menu by requesting the all-star list from the network manager.
 */
using UnityEngine;


public class GameMenuALLSTAR : GameMenu
{
    public GameMenuALLSTAR()
        :
        base()
    { }

    public override bool SetGameMenu(Chapter ChapterData = null)
    {
        SingletonBehaviour<NetworkManager>.Instance.ReqAllStarList();

        return true;
    }
}
