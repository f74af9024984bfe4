/*
 * Opens the special menu by asking the network manager to refresh special matches.
 */
using UnityEngine;


public class GameMenuSPECIAL : GameMenu
{
    public GameMenuSPECIAL()
        :
        base()
    { }

	public override bool SetGameMenu(Chapter ChapterData = null)
	{
		SingletonBehaviour<NetworkManager>.Instance.ReqRefreshSpecialMatch();

		return true;
	}
}
