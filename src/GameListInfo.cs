/*
 * Shows this content list for the given content type, starts its menu content for that type, and
 * resets the match button under the UnLockGroup child.
 */
using UnityEngine;

public class GameListInfo : MonoBehaviour 
{
	public MenuContent m_Content;

	public void SetGameListInfo(eCONTENT ContentType)
	{
		switch(ContentType)
		{
		case eCONTENT.NORMAL:
			SetNormalInfo();
			break;
		case eCONTENT.SPECIAL:
			SetSpecialInfo();
			break;
		case eCONTENT.ALLSTAR:
			SetAllstarInfo();
			break;
		case eCONTENT.LEAGUE:
			SetLeagueInfo();
			break;
		}
		// The object is activated before m_Content.init runs, and the UnLockGroup lookup throws if
		// that child is missing.
		gameObject.SetActive(true);
		m_Content.init(false, ContentType);
		m_Content.transform.Find("UnLockGroup").GetComponentInChildren<MatchButtonInfo>().Reset();
	}
	
	private void SetNormalInfo(){}
	private void SetSpecialInfo(){}
	private void SetAllstarInfo(){}
	private void SetLeagueInfo(){}
}
