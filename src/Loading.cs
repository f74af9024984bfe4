/*
 * Runs the screen shown while a scene loads. Start frees memory and bundles, then picks a tip
 * layout or, on battle loads only, a character layout, and points the current label and bar at
 * that layout's widgets. The LoadScene coroutine then loads the scene with activation held back,
 * showing stepped fake progress rather than real progress.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
	public const int LOADING_TIP_COUNT = 30;

	public GameObject m_TipTypeObj;
	public UILabel m_TipTypeTipLabel;
	public UILabel m_TipTypeLoadingPercentLabel;
	
	public GameObject m_CharacterTypeObj;
	public UITexture m_CharacterTypeCharImg;
	public GameObject m_CharacterTypeRarityStarObj;
	public UILabel m_CharacterTypeCharNameLabel;
	public UILabel m_CharacterTypeCharDialogueLabel;
	public UISlider m_CharacterTypeLoadingProgressBar;
	public UILabel m_CharacterTypeLoadingPercentLabel;
	
	private UILabel CurLoadingPercentLabel { get; set; }
	private UISlider CurLoadingProgressBar { get; set; }
	private float FakeProgress { get; set; }
	
	private AsyncOperation m_AsyncLoad;
	private bool EndLoad;

	/// <summary>
	/// Back-button handling stays off while this loading screen is enabled, and OnDisable restores
	/// it.
	/// </summary>
	void OnEnable()
	{
		AppBackButtonManager.Instance.enabled = false;
	}
	
	void OnDisable()
	{
		AppBackButtonManager.Instance.enabled = true;
	}

	void Start()
	{
		Resources.UnloadUnusedAssets();
		// Bundles are destroyed only for BATTLE or MAIN loads; the second UnloadUnusedAssets runs
		// after that teardown.
		if( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene==eSCENE.BATTLE ||
		   SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene==eSCENE.MAIN  )
		{
			SingletonBehaviour<AssetBundleManager>.Instance.DestroyAllBundles();
		}
		Resources.UnloadUnusedAssets();
		pumpkin.swf.MovieClipPlayer.clearContextCache();
		System.GC.Collect();

		Application.backgroundLoadingPriority = ThreadPriority.High;

		m_TipTypeObj.SetActive(false);
		m_CharacterTypeObj.SetActive(false);

		System.DateTime now = System.DateTime.Now;
		// The seed ranges from 0 to 1058 (milliseconds 0–999 plus seconds 0–59), so different
		// times can give the same seed.
		UnityEngine.Random.seed = now.Millisecond + now.Second;
		bool characterType = false;

		//배틀로드일때는 50% 확률로 캐릭터 타입으로 출력한다.
		if(SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE
			&& UnityEngine.Random.value > 0.5f)
		{
			characterType = true;
		}
		
		if(characterType)
			InitCharacterType();
		else
			InitTipType();

		
		// 로딩진행도를 0에서 시작한다.
		SetLoadingPercent(0.0f);
		
		// 게이지바의 부드러운 움직임을 위한 변수
		FakeProgress = 0.0f;
		
		// 코루틴으로 씬로딩을 시작한다.

		StartCoroutine(LoadScene());
	}
	
	// 팁 타입의 로딩 화면을 초기화.
	private void InitTipType()
	{
		m_TipTypeObj.SetActive(true);
		CurLoadingPercentLabel = m_TipTypeLoadingPercentLabel;
		CurLoadingProgressBar = null;
		// Random.Range with int bounds excludes the upper bound, so the tip index is 1 to 30.
		m_TipTypeTipLabel.text = Singleton<ResourceManager>.Instance.GetLoadingTip( UnityEngine.Random.Range(1, LOADING_TIP_COUNT + 1 ));
	}
	
	// 캐릭터 타입의 로딩 화면을 초기화.
	private void InitCharacterType()
	{
		m_CharacterTypeObj.SetActive(true);
		CurLoadingPercentLabel = m_CharacterTypeLoadingPercentLabel;
		CurLoadingProgressBar = m_CharacterTypeLoadingProgressBar;
		
		// 로덤으로 캐릭터를 하나 고른다.
		LtCharacter ltChar = SingletonBehaviour<DBManager>.Instance.GetRandomLtCharacter();
		Character charData = SingletonBehaviour<DBManager>.Instance.GetCharacter(ltChar.Lt_character_id);
		
		// 캐릭터 이미지를 로켄한다.
		m_CharacterTypeCharImg.enabled = false;
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_CharacterTypeCharImg.gameObject
			, Singleton<ResourceManager>.Instance.GetCardImageCSName(charData)
			, typeof(UITexture), false);
		
		// 등급에 맞는 별을 띄운다.
		Transform transform = m_CharacterTypeRarityStarObj.transform;
		for(int i=0; i<transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			// Star children must be named by integers (int.Parse throws otherwise); those below
			// Ch_Value are shown, e.g. Ch_Value 3 shows 0, 1 and 2.
			child.gameObject.SetActive(int.Parse(child.name) < charData.Ch_Value);
		}
		
		// 별 배치도 맞춰준다.
		if(charData.Ch_Value > 0)
		{
			Vector3 pos = transform.localPosition;
			// This centres the visible stars: a cellWidth of 40 with Ch_Value 3 gives x = -20 * 2
			// = -40.
			pos.x = m_CharacterTypeRarityStarObj.GetComponent<UIGrid>().cellWidth / -2 * (charData.Ch_Value - 1);
			transform.localPosition = pos;
		}
		
		m_CharacterTypeCharNameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(charData.Ch_Name_ID_Symbol);
		m_CharacterTypeCharDialogueLabel.text = string.Format("\"{0}\"", SingletonBehaviour<DBManager>.Instance.GetText(ltChar.Lt_character_text_id_Symbol));
	}
	
	// 로딩 퍼센티지를 조절한다.
	private void SetLoadingPercent(float progress)
	{
		// 100% 이상으로는 표시하지 않는다.
		if( progress > 1.0f )
			progress = 1.0f;
		
		// 로딩 진행도를 표시한다.
		if(CurLoadingPercentLabel != null)
			CurLoadingPercentLabel.text = string.Format("{0:d}%", (int)(progress * 100));
		
		// 로딩 진행도를 게이지바에 표시한다.
		if(CurLoadingProgressBar != null)
			CurLoadingProgressBar.sliderValue = progress;
	}
	
	// 로딩 퍼센티지를 분할해서 표시한다.
	private float AdjustFakeProgress()
	{
		// Successive calls climb by 0.1 up to about 0.7, then by 0.01, and stop changing at 0.9,
		// so the bar stalls near 90% until LoadScene forces 100%.
		if( FakeProgress < 0.9f )
		{
			if( FakeProgress >= 0.7f )
				FakeProgress += 0.01f; // 70%이상은 1%씩 진행된다.
			else
				FakeProgress += 0.1f; // 70%이하는 10%씩 진행된다.
		}
		
		return FakeProgress;
	}

	private IEnumerator LoadScene()
	{
		// After a one-frame wait, this holds until the character image is enabled again;
		// InitCharacterType disables it before requesting its texture.
		yield return null;
		while( !m_CharacterTypeCharImg.enabled ) yield return null;

		if(LoadSceneManager.Instance.eLoadScene == eSCENE.BATTLE)
		{
			// Battle loads also wait for the thumbnail atlas before the scene load starts.
			ThumbnailAtlasManager.Instance.StartLoadAtlas();
			while(!ThumbnailAtlasManager.Instance.IsLoaded)
			{
				yield return null;
			}
		}

        m_AsyncLoad = Application.LoadLevelAsync( LoadSceneManager.Instance.GetCurLoadSceneName( ) );
        
        // With activation held back, AsyncOperation.progress stops at 0.9, which is why the loop
        // exits there.
        m_AsyncLoad.allowSceneActivation = false;
        while(m_AsyncLoad.progress < 0.9f)
        {
            yield return null;
            SetLoadingPercent( AdjustFakeProgress() );
        }
        
        SetLoadingPercent( 1.0f );
        SingletonBehaviourChildList.DetachParent();
        m_AsyncLoad.allowSceneActivation = true;
	}
}
