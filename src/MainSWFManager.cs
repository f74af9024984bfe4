/*
 * Plays a full-screen movie clip and, after it stops, may ask the player once for a review. Awake
 * publishes the instance through a static accessor that OnDestroy clears. PlayMCNewLeague starts
 * the clip from frame 0, registers the caller's callback on its last frame and covers the screen.
 * StopMCNewLeague rewinds and hides the clip, removes the cover and opens the review prompt.
 */
using UnityEngine;

public class MainSWFManager : MonoBehaviour 
{
	private static MainSWFManager s_Instance = null;
	public static MainSWFManager Instance
	{
		get{ return s_Instance;}
	}
	
	private const string c_strSaveReview = "ReviewReward";
	
	private Transform m_transform;
	
	public CMCNewLeague m_MC_NewLeague;
	
	void OnDestroy()
	{
		s_Instance = null;
	}
	
	void Awake () 
	{
		s_Instance = this;
		m_transform = transform;
	}
	
	private int m_NewChapterId=0;
	public void PlayMCNewLeague(pumpkin.swf.MovieClipPlayer.FrameCallback EndFunc, int NewChapterId)
	{
		m_NewChapterId = NewChapterId;
		m_MC_NewLeague.gameObject.SetActive(true);
		MovieClipBehaviour mc = m_MC_NewLeague.GetComponent<MovieClipBehaviour>();
		mc.movieClip.gotoAndPlay(0);
		mc.movieClip.addFrameScript(mc.movieClip.totalFrames, EndFunc);
		
		MenuMain.instance.SetScreenCover(true);
	}
	
	public void StopMCNewLeague()
	{
		MovieClipBehaviour mc = m_MC_NewLeague.GetComponent<MovieClipBehaviour>();
		mc.movieClip.gotoAndStop(0);
		m_MC_NewLeague.gameObject.SetActive(false);
		
		
		MenuMain.instance.SetScreenCover(false);
		
		if(MenuMain.instance != null)
		{
			// PlayerPrefs returns 0 for a missing key, so the prompt keeps showing until
			// OkMsgBoxYN stores 1; it also requires the play-start chapter id to equal 1003.
			int iReview = PlayerPrefs.GetInt(c_strSaveReview);
			if(iReview == 0 && Singleton<MatchManager>.Instance.m_PlayStartChapterId == 1003)
			{
				MsgBoxManager.Instance.MsgBoxYN.Open(OkMsgBoxYN,string.Empty,
													"ui_review_contents",
													"ui_ch_array_confirm",
													"ui_ch_button_cancel",false);
			}
		}
		
		MenuMain.instance.LimitOverBoxCheckInventory();
	}
    
    void OkMsgBoxYN()
    {
    	PlayerPrefs.SetInt(c_strSaveReview,1);
    	CS_Review csMsg = new CS_Review();
		NetworkManager.Instance.ReqSendMsg(csMsg);
		Application.OpenURL("http://m.game-review.example/r?c=7325");
    }
}
