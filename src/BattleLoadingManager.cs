/*
 * Runs the loading screen shown before the Battle scene. Awake stops the background music, resets
 * both players' positions and fills the player and rival bars from each side's ace card. Start
 * plays the loading movie clip, voices the two ace cards in turn and loads "Battle" in the
 * background with activation held back. The scene switches only when the clip reaches its "Loop_E"
 * frame and LoopEnd releases activation, so the switch waits for that frame even if loading
 * finished earlier.
 */
using System.Collections;
using UnityEngine;

public class BattleLoadingManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instance is null before this object wakes and
	/// after it is destroyed.
	/// </summary>
	private static BattleLoadingManager s_Instance;
	private AsyncOperation m_LoadAsync;

	public Transform m_PanelBackGround;
	public Transform m_PanelPlayerBar;

	private GameObject m_FlashUserObject;

	private GameObject m_FlashRivalObject;

	public AudioSource m_AudioSourceUser;

	public AudioSource m_AudioSourceRival;

	private AudioClip m_SoundUserPlayer;

	private AudioClip m_SoundRivalPlayer;

	public GameObject m_MCLoading;
	public BasePumpkinBehaviour m_MCLeftWin;
	public BasePumpkinBehaviour m_MCRightWin;
    private Card UserPlayerAceCard;
    private Card RivalPlayerAceCard;

	public static BattleLoadingManager Instance
	{
		get
		{
			return s_Instance;
		}
	}

	private void OnDestroy()
	{
		s_Instance = null;
	}

	private void Awake()
	{
		s_Instance = this;
		CSoundManager.Instance.StopBGM();
        Singleton<BattleInfo>.Instance.UserPlayer.InitUserPosition();
        Singleton<BattleInfo>.Instance.RivalPlayer.InitUserPosition();
		Transform playerInfo = m_PanelPlayerBar.Find("PlayerBar");
		Transform rivalInfo = m_PanelPlayerBar.Find("RivalBar");
        // Kept for ProcLoadingSound, which picks each side's voice by the ace card's data ID.
        UserPlayerAceCard = Singleton<BattleInfo>.Instance.UserPlayer.GetAceCard();
        RivalPlayerAceCard = Singleton<BattleInfo>.Instance.RivalPlayer.GetAceCard();

		SetPlayerObject(playerInfo, UserPlayerAceCard);
		SetPlayerObject(rivalInfo, RivalPlayerAceCard);
	}

	private void Start()
	{
		m_MCLoading.gameObject.SetActive(true);
		((pumpkin.swf.MovieClipPlayer)m_MCLoading.GetComponent<MovieClipBehaviour>().movieClip).addFrameScript("Loop_E", LoopEnd);
		StartCoroutine(ProcLoadingSound());
		StartCoroutine(ProcNextSceneLoad());
	}

	private void SetPlayerObject(Transform PlayerParent, Card PlayerCardInfo)
	{
		SetName(PlayerParent, PlayerCardInfo);
		SetIcon(PlayerParent, PlayerCardInfo);
		SetMainTexture(PlayerParent, PlayerCardInfo);
		SetMainFlashTexture(PlayerParent, PlayerCardInfo);
	}

	private void SetName(Transform Parent, Card CardInfo)
	{
		UILabel component = Parent.Find("LabelName").GetComponent<UILabel>();
		component.text = SingletonBehaviour<DBManager>.Instance.GetText(CardInfo.data.CharInfo.Ch_Name_ID_Symbol);
	}

	private void SetIcon(Transform Parent, Card CardInfo)
	{
		UISprite component = Parent.Find("TextureIcon").GetComponent<UISprite>();
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(component, CardInfo.data.CharInfo, true);
	}

	private void SetMainTexture(Transform Parent, Card CardInfo)
	{
		UITexture component = Parent.Find("TextureMain").GetComponent<UITexture>();
		string cardImageCSName = Singleton<ResourceManager>.Instance.GetCardImageCSName(CardInfo.data.CharInfo);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(component.gameObject, cardImageCSName, typeof(UITexture), false);
	}

	private void SetMainFlashTexture(Transform Parent, Card CardInfo)
	{
		UITexture component = Parent.Find("TextureMain_Flash").GetComponent<UITexture>();
		string cardImageCSName = Singleton<ResourceManager>.Instance.GetCardImageCSName(CardInfo.data.CharInfo);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(component.gameObject, cardImageCSName, typeof(UITexture), false);
		// The flash copy gets the same card image but starts hidden; FuncFlash shows it and
		// attaches CFlashActive to blink it.
		component.gameObject.SetActive(false);
	}

	public IEnumerator ProcLoadingSound()
	{
		// Waits one frame, then plays the user's ace voice, waits three seconds, and does the same
		// for the rival; a side with no AudioSource is skipped along with its wait.
		yield return null;
		if (m_AudioSourceUser != null)
		{
			CSoundManager.Instance.PlayBattleRandomCharSound(m_AudioSourceUser, UserPlayerAceCard.data.ID, 1, 3);
			yield return new WaitForSeconds(3f);
		}
		if (m_AudioSourceRival != null)
		{
			CSoundManager.Instance.PlayBattleRandomCharSound(m_AudioSourceRival, RivalPlayerAceCard.data.ID, 1, 3);
			yield return new WaitForSeconds(3f);
		}
	}

	public IEnumerator ProcNextSceneLoad()
	{
		yield return new WaitForSeconds(0.3f);
		// With allowSceneActivation false, Unity holds the load's progress at 0.9 until activation
		// is allowed, so the loop below waits for that point rather than for isDone.
		m_LoadAsync = Application.LoadLevelAsync("Battle");
		m_LoadAsync.allowSceneActivation = false;
		while (m_LoadAsync.progress < 0.9f)
		{
			Debug.Log(m_LoadAsync.progress);
			Debug.Log(m_LoadAsync.isDone);
			yield return null;
		}
		// Reached once the scene is loaded but not yet active; records BATTLE as the scene being
		// loaded.
		SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene = eSCENE.BATTLE;
	}

	private void LoopEnd(pumpkin.events.CEvent e)
	{
		// Depends on ProcNextSceneLoad having created m_LoadAsync, which happens 0.3 seconds after
		// Start.
		m_LoadAsync.allowSceneActivation = true;
	}

	private void FuncIllustFlash(pumpkin.events.CEvent e)
	{
		Debug.Log("FuncIllustFlash");
	}

	private void FuncFlash(pumpkin.events.CEvent e, Transform Parent)
	{
		GameObject gameObject = Parent.Find("TextureMain_Flash").gameObject;
		gameObject.SetActive(true);
		gameObject.AddComponent("CFlashActive");
	}

	private void FuncEndWin(pumpkin.events.CEvent e)
	{
		Debug.Log("FuncEndWin");
		m_LoadAsync.allowSceneActivation = true;
	}
}
