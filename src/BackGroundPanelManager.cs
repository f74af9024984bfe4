/*
 * Sets up and moves the battle field backdrop. Awake picks the ground sprite by match type,
 * LineMoveBackGround tweens the ground to one of three preset positions and scales as the line
 * shifts, and EnableCameraShake starts a shake that returns the camera to its origin when done.
 * Instance is valid between Awake and OnDestroy.
 */
using UnityEngine;

// 파일명/클래스명 바꾸지 마세요
public class BackGroundPanelManager : MonoBehaviour 
{
	Transform m_transform;
	
	public TweenPosition m_BackGroundTwPos;
	public TweenScale m_BackGroundTwScale;
	
	public UISprite m_BGLeft;
	public UISprite m_BGRight;
	
	public CCameraShake m_CameraShake;
	/// <summary>
	/// Both arrays are indexed by line position, and LineMoveBackGround reads the current position
	/// plus or minus one, so the result must stay within 0 to 2.
	/// </summary>
	public Vector3[] ar_GroundPos = new Vector3[3];
	public Vector3[] ar_GroundScale = new Vector3[3];
	
	
	private static BackGroundPanelManager s_Instance = null;
	public static BackGroundPanelManager Instance
	{
		get
		{
			return s_Instance;
		}
	}
	
	
	// Use this for initialization
	void Awake () 
	{
		s_Instance = this;
		
		if(Singleton<BattleInfo>.Instance.BattleMatch is CMatch || Singleton<BattleInfo>.Instance.BattleMatch is RMatch)
		{
			m_BGLeft.spriteName =  "soccerGround_colosseum";
			m_BGRight.spriteName = "soccerGround_colosseum";
		}
		else
		{
			m_BGLeft.spriteName =  "soccerGround_0116";
			m_BGRight.spriteName = "soccerGround_0116";
		}
	}
	
	void OnDestroy()
	{
		s_Instance = null;
	}
	
	public void SetZoomInGroundPosAndScale()
	{
	}
	
	
	public void LineMoveBackGround()
	{
		int npos = (int)BattleInfo.Instance.UserPlayer.m_CurrentPosition;
		// If the user won the line, the index drops by one; otherwise it rises. For example,
		// position 1 goes to 0 on a user win and to 2 otherwise.
		int nnewpos = (BattlePlayManager.Instance.LineWinner == BattleInfo.Instance.UserPlayer) ? npos - 1 : npos + 1;
		
		m_BackGroundTwPos.from = m_BackGroundTwPos.transform.localPosition;
		// The target X is offset by the negated x of the line-push card, so the ground shifts
		// opposite to that card.
		m_BackGroundTwPos.to = ar_GroundPos[nnewpos] + ( Vector3.right * -CardPanelManager.Instance.m_LinePushCard.transform.localPosition.x );
		m_BackGroundTwPos.Reset();
		m_BackGroundTwPos.enabled = true;
		m_BackGroundTwPos.onFinished = EndGroundMove;
		
		m_BackGroundTwScale.from = m_BackGroundTwScale.transform.localScale;
		m_BackGroundTwScale.to = ar_GroundScale[nnewpos];
		m_BackGroundTwScale.Reset();
		m_BackGroundTwScale.enabled = true;
	}
	
	void EndGroundMove(UITweener tween)
	{
	}

	
	
	// Cameras Shake
	public void EnableCameraShake()
	{
		m_CameraShake.enabled = true;
		m_CameraShake.Shake(false);
		// After the shake, the callback resets the camera's local position to zero.
		m_CameraShake.SetEndCameraShakeAction(SetOriginPosition);
	}
	
	void SetOriginPosition()
	{
		m_CameraShake.transform.localPosition = Vector3.zero;
	}
}
