/*
 * Loops the title sprite animation and places the star effect at a position chosen by language.
 */
using UnityEngine;

public class TitleStarEff : MonoBehaviour
{
	public UISpriteAnimationInstant m_TitleEff;
	public UISpriteAnimationInstant m_StarEff;
	
	//표지판
	//0일본
	//1중국
	//2센트럴
	public Transform[] starPos = new Transform[7];
	public eLanguage language;

	void Awake()
	{
		language = Singleton<OptionManager>.Instance.Language;
		m_TitleEff.OnFinished = 
		()=>
		{
			// After each title run, the star effect restarts at once and the title restarts one
			// second later.
			m_TitleEff.Invoke("Reset",1f);
			m_StarEff.Reset();
		};
	}
	
	void OnEnable()
	{	
		language = Singleton<OptionManager>.Instance.Language;
		// (int)language indexes starPos, so every language value needs a slot.
		m_StarEff.transform.parent.localPosition = starPos[(int)language].localPosition;
		
		m_StarEff.enabled = false;
		m_StarEff.gameObject.SetActive(false);
		m_TitleEff.enabled = true;
		
		m_TitleEff.CancelInvoke();
		m_TitleEff.Reset();
	}

	//Scene Changed 및 Animation 종료 시 Invoke를 취소한다.
	void OnDisable()
	{
		m_TitleEff.CancelInvoke();
		m_TitleEff.enabled = false;
		m_TitleEff.gameObject.SetActive(false);
	}
}
