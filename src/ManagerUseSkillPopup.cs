/*
 * Plays a two-stage popup for a manager's skill. Open runs the in tweens on the main and bottom
 * objects, the main in tween's finish starts the out tweens, and the main out tween's finish hides
 * the popup. While enabled, the popup is registered with AppBackButtonManager, and a back press
 * jumps straight to the finishing step. When the popup closes for a CT-position character and a
 * GachaBySkill message is pending, the gacha sub-scene is loaded.
 */
using UnityEngine;

public class ManagerUseSkillPopup : MonoBehaviour
{
	public UITexture m_CharacterImg;
	public SkillBarInfoPopup m_SkillBarInfoPopup;

	public GameObject m_MainObj;
	public GameObject m_BottomObj;

	private bool m_IsInit = false;
    private int m_CharID;
	private TweenPosition[] m_InTweens = new TweenPosition[2];
	private TweenPosition[] m_OutTweens = new TweenPosition[2];

	void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    void Awake()
	{
		Init();
	}

	private void Init()
	{
		// Open calls this before activating the object, when Awake may not have run yet; the flag
		// keeps the callbacks from being set twice.
		if (m_IsInit) return;

		// Each of the two objects needs at least two TweenPosition components, ordered with the in
		// tween first and the out tween second.
		TweenPosition[] tweens = m_MainObj.GetComponents<TweenPosition>();
		m_InTweens[0] = tweens[0];
		m_OutTweens[0] = tweens[1];

		tweens = m_BottomObj.GetComponents<TweenPosition>();
		m_InTweens[1] = tweens[0];
		m_OutTweens[1] = tweens[1];

		// Only the main object's tweens drive the chain; the bottom tweens just run alongside.
		m_InTweens[0].onFinished = (tween) =>
		{
			StartOutTween();
		};

		m_OutTweens[0].onFinished = (tween) =>
		{
			OnFinishOutTween();
		};

		m_IsInit = true;
	}

	private void StartOutTween()
	{
		foreach(TweenPosition tween in m_OutTweens)
		{
			tween.Play(true);
			tween.Reset();
		}
        CSoundManager.Instance.PlayCharActionSound(m_CharID);
	}

	private void OnFinishOutTween()
	{
		gameObject.SetActive(false);

		Character charac = SingletonBehaviour<DBManager>.Instance.GetCharacter(m_CharID);
		if (charac == null || charac.Ch_Position != eChPosition.CT)
			return; 

		if (Singleton<MsgOverScenesManager>.Instance.HasMsg("GachaBySkill"))
			SubSceneManager.Instance.LoadSubScene(eSUBSCENE.GACHA, MenuMain.instance.AnchorTrans, null, MenuMain.instance.MainSceneRootTrans.gameObject);
	}

	public void Open(int charID, int charLv, int skID, int skLv)
	{
        m_CharID = charID;
		Init();

		// Out tweens are stopped so one left over from an earlier open does not run together with
		// the new in tweens.
		foreach(TweenPosition tween in m_OutTweens)
		{
			tween.enabled = false;
		}

		foreach(TweenPosition tween in m_InTweens)
		{
			tween.Play(true);
			tween.Reset();
		}

		gameObject.SetActive(true);

        Character _charInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(charID);
		string resKey = Singleton<ResourceManager>.Instance.GetCardImageCSName(_charInfo);
		// The character image is loaded into the texture through the asset bundle manager, using
		// the card image key.
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_CharacterImg.gameObject, resKey, typeof(UITexture), false);
		m_SkillBarInfoPopup.SetSkillInfoPopup(skID, charLv, skLv);
	}

    public void AppBackButtonClick()
    {
        OnFinishOutTween();
    }
}
