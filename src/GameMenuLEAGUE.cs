/*
 * Opens the league menu only when the PvP formation is complete, then requests galaxy info for the
 * league GameList.
 */
using UnityEngine;

public class GameMenuLEAGUE : GameMenu
{
	public GameMenuLEAGUE()
        :
        base()
    { }

    public override bool SetGameMenu(Chapter ChapterData = null)
    {
		TeamFormation formationInfo 	= Singleton<TeamFormationManager>.Instance.GetFormation(5);
		InvenCard[] Cards           	= formationInfo.GetLineInfo(eChPosition.PVP);
		// Entry needs a first PvP card and exactly 11 valid cards in formation 5. Otherwise, a
		// notice offers to open card management and false is returned.
		if (Cards[0] == null)
		{
			MsgBoxManager.Instance.MsgBoxPVPEnterNotice.Open( OKOpenCardManage );
			return false;
		}
		
		{
			if(formationInfo.GetValidCardsCount() != 11){
				MsgBoxManager.Instance.MsgBoxPVPEnterNotice.Open( OKOpenCardManage );
				return false;
			}
		}
		
        // The receiver is registered before the request is sent.
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver( MSG_COMMAND.SC_GALAXY_INFO, GetGameList( eCONTENT.LEAGUE ) );

        CS_GalaxyInfo kMsg = new CS_GalaxyInfo();
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(kMsg);
        return true;
    }
    
	private void OKOpenCardManage()
	{
		Singleton<MsgOverScenesManager>.Instance.PutMsg("SelectFormation", null);
		// Loads the card-management subscene after posting SelectFormation; CompleteLoadCardManage
		// then calls SetPVPTeamFormatiton on it.
		SubSceneManager.Instance.LoadSubScene( eSUBSCENE.CARDMANAGE, MenuMain.instance.AnchorTrans, CompleteLoadCardManage, MenuMain.instance.MainSceneRootTrans.gameObject );
	}

	// 카드매니지먼트 씬 로딩 완료시 이벤트 입니다.
	private void CompleteLoadCardManage( SubScene SubSceneMono )
	{
		SubScene_CardManage cardManage = (SubScene_CardManage)SubSceneMono;

		cardManage.SetPVPTeamFormatiton ();
	}
}
