/*
 * Sets up one content button in the match menu. init saves the lock flag and content type, forces
 * a lock when the home level is too low (colosseum below 8, league below 10, special below 5), and
 * shows only the group named "Group" plus the content type. For example, home level 7 with
 * COLOSSEUM shows that group's "Lock" child.
 */
using UnityEngine;
using System.Collections;

public class MenuContent : MonoBehaviour {
	public GameObject lockObj;
	
	public GameObject UnlockGroup;
	public GameObject GroupNormal;
	public GameObject GroupSpecial;
	public GameObject GroupStory;
	public GameObject GroupLeague;
	public GameObject GroupColosseum;
	
	public eCONTENT ContentType{ get; private set; }
	
	public bool isLock = false;
	
	void Start () {
	
	}
	
	public void init( bool bLock, eCONTENT content ){
		isLock = bLock;
		ContentType = content;
		
		// Set only by the home-level checks, so the group's Lock/UnLock children reflect the level
		// gate and not the bLock argument.
		bool bCheckAndLock = false;
		int HomeLv = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv;
		
		if (content == eCONTENT.COLOSSEUM && HomeLv < 8) {
			isLock = true;
			bCheckAndLock = true;
		}
		else if (content == eCONTENT.LEAGUE && HomeLv < 10) {
			isLock = true;
			bCheckAndLock = true;
		}
		else if (content == eCONTENT.SPECIAL && HomeLv < 5) {
			isLock = true;
			bCheckAndLock = true;
		}
		
		lockObj.SetActive( isLock );
		
		
		string strName = string.Format("Group{0}", content);
		
		// Throws if UnlockGroup has no child with that name.
		GameObject unLockTarget = UnlockGroup.transform.Find( strName ).gameObject;
		
		for( int i = 0 ; i < UnlockGroup.transform.GetChildCount() ; i++ ){
			GameObject temp = UnlockGroup.transform.GetChild(i).gameObject;
			
			if( temp == unLockTarget ){
				temp.SetActive( true );				
			}
			else{
				temp.SetActive( false );
			}
		}
		
		SetShowLockByRank (strName, bCheckAndLock);
	}
	
	private System.Collections.IEnumerator StartLeagueEffectRoutine() {
		yield return null;
	}
	
	private void SetShowLockByRank(string childName, bool bLock){
		GameObject lockTarget = UnlockGroup.transform.Find(childName).gameObject;
		lockTarget.transform.Find("Lock").gameObject.SetActive( bLock );
		lockTarget.transform.Find("UnLock").gameObject.SetActive( !bLock );
	}
}
