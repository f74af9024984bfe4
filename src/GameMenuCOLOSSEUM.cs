/*
 * Opens the colosseum menu. The colosseum GameList is registered to receive SC_COLOSSEUM_INFO
 * before CS_ColosseumInfo is sent, and the colosseum list is then shown with no chapter.
 */
using UnityEngine;

public class GameMenuCOLOSSEUM : GameMenu
{
	public GameMenuCOLOSSEUM()
        :
        base()
    { }

    public override bool SetGameMenu(Chapter ChapterData = null)
    {
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_INFO, GetGameList(eCONTENT.COLOSSEUM));

        CS_ColosseumInfo kMsg   = new CS_ColosseumInfo();
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(kMsg);

        MenuMain.instance.SetGameList(eCONTENT.COLOSSEUM, null, eCHAPTER.NOTHING, false);
        return true;
    }
}
