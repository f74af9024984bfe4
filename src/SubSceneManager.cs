/*
 * Loads additive Unity scenes on demand, keyed by eSUBSCENE, and keeps each loaded SubScene for
 * reuse. A static table built once in Awake gives each key a scene name and an async flag.
 * LoadSubScene records the caller's parent and hide object, then either reuses a cached SubScene
 * through its OnLoad or starts a level load. OnLoadCompleteSubScene fills the cache and turns the
 * spinner off for async entries, while CheckLoadCompleteRoutine polls that cache each frame to
 * deliver the caller's callback. UnloadSubScene always calls OnUnload, but drops the cache entries
 * and destroys the object only when asked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SubSceneManager : MonoBehaviour 
{
	/// <summary>
	/// Static, so the table outlives manager instances and only the first Awake fills it. A key
	/// missing here makes LoadSubScene and OnLoadCompleteSubScene throw KeyNotFoundException.
	/// </summary>
	private static Dictionary<eSUBSCENE, SubSceneData> m_SubSceneDataDic = null;

	/// <summary>
	/// An entry appears only through OnLoadCompleteSubScene and leaves only on a destroying unload.
	/// While it is present, LoadSubScene reuses the object instead of loading the scene again.
	/// </summary>
	private Dictionary<eSUBSCENE, SubScene> m_LoadedSubSceneDic = new Dictionary<eSUBSCENE, SubScene>();
	/// <summary>
	/// Holds the latest parent and hide object requested for each key, overwritten on every
	/// LoadSubScene call.
	/// </summary>
	private Dictionary<eSUBSCENE, SubSceneLoadData> m_SubSceneLoadDataDic = new Dictionary<eSUBSCENE, SubSceneLoadData>();

	public GameObject m_LoadingSpinObject;

	/// <summary>
	/// Reads false when no spinner is assigned, and setting it does nothing in that case.
	/// </summary>
	public bool IsLoadingSpinObjOn
	{
		get { return (m_LoadingSpinObject != null && m_LoadingSpinObject.activeSelf); }
		set 
		{
			if(m_LoadingSpinObject != null)
				m_LoadingSpinObject.SetActive(value); 
		}
	}

	public static SubSceneManager Instance { get; private set; }

	void Awake()
	{
		if(m_SubSceneDataDic == null)
		{
			m_SubSceneDataDic = new Dictionary<eSUBSCENE, SubSceneData>();
			m_SubSceneDataDic.Add(eSUBSCENE.MAIL, new SubSceneData(eSUBSCENE.MAIL, "mail", typeof(SubScene_Mail), isAsync:false));
			m_SubSceneDataDic.Add(eSUBSCENE.COLLECTION, new SubSceneData(eSUBSCENE.COLLECTION, "collection", typeof(SubScene_Collection), isAsync:false));
			m_SubSceneDataDic.Add(eSUBSCENE.TRANSFER_MARKET, new SubSceneData(eSUBSCENE.TRANSFER_MARKET, "transfer_market", typeof(SubScene_TransferMarket), isAsync:false));
			m_SubSceneDataDic.Add(eSUBSCENE.FRIEND, new SubSceneData(eSUBSCENE.FRIEND, "friend", typeof(SubScene_Friend), isAsync:false));
			m_SubSceneDataDic.Add(eSUBSCENE.PROFILE, new SubSceneData(eSUBSCENE.PROFILE, "profile", typeof(SubScene_Profile), isAsync:false));
			m_SubSceneDataDic.Add(eSUBSCENE.SPONSOR, new SubSceneData(eSUBSCENE.SPONSOR, "sponsor", typeof(SubScene_Sponsor), isAsync:false));
			m_SubSceneDataDic.Add(eSUBSCENE.MANAGEMENT, new SubSceneData(eSUBSCENE.MANAGEMENT, "management", typeof(SubScene_Management), isAsync:false));
			m_SubSceneDataDic.Add(eSUBSCENE.MANAGEMENT_SELECTION, new SubSceneData(eSUBSCENE.MANAGEMENT_SELECTION, "management_selection", typeof(SubScene_ManagementSelection), isAsync:true));
			m_SubSceneDataDic.Add(eSUBSCENE.ALLSTAR, new SubSceneData(eSUBSCENE.ALLSTAR, "allstar", typeof(SubScene_AllStar), isAsync:false));
			m_SubSceneDataDic.Add(eSUBSCENE.CARDMANAGE, new SubSceneData(eSUBSCENE.CARDMANAGE, "CardManage", typeof(SubScene_CardManage), isAsync:true));
			m_SubSceneDataDic.Add(eSUBSCENE.GACHA, new SubSceneData(eSUBSCENE.GACHA, "Gacha", typeof(SubScene_Gacha), isAsync:false));
			m_SubSceneDataDic.Add(eSUBSCENE.TEAM_PREVIEW, new SubSceneData(eSUBSCENE.TEAM_PREVIEW, "team_preview", typeof(SubScene_TeamPreview), isAsync:false));
			m_SubSceneDataDic.Add(eSUBSCENE.PURCHASE_PACKAGE, new SubSceneData(eSUBSCENE.PURCHASE_PACKAGE, "purchase_package", typeof(SubScene_PurchasePackage), isAsync:false));
			m_SubSceneDataDic.Add(eSUBSCENE.PVP, new SubSceneData(eSUBSCENE.PVP, "pvp", typeof(SubScene_PVP), isAsync:true));
		}

		// The most recently awakened manager becomes Instance, and OnDestroy clears it.
		Instance = this;
	}

	void OnDestroy()
	{
		m_LoadedSubSceneDic.Clear();
		m_SubSceneLoadDataDic.Clear();

		Instance = null;
	}

	public SubSceneLoadData GetSubSceneLoadData (eSUBSCENE eSubScene)
	{
		SubSceneLoadData loadData = null;
		// Null when the key was never requested or was removed by a destroying unload.
		m_SubSceneLoadDataDic.TryGetValue(eSubScene, out loadData);
		return loadData;
	}

	public void LoadSubScene (eSUBSCENE eSubScene, Transform parent, System.Action<SubScene> onLoadCompleteFunc = null, GameObject hideSceneObj = null)
	{
		SubSceneLoadData loadData = null;
		// Updates the existing record in place rather than replacing it, so holders of the old
		// object see the new parent and hide object.
		if(m_SubSceneLoadDataDic.TryGetValue(eSubScene, out loadData))
		{
			loadData.SetData(parent, hideSceneObj);
		}
		else
		{
			m_SubSceneLoadDataDic.Add(eSubScene, new SubSceneLoadData(parent, hideSceneObj));
		}


		SubScene subScene = null;
		// Cached path: the scene is already in memory, so OnLoad runs and the callback fires
		// before this call returns.
		if(m_LoadedSubSceneDic.TryGetValue(eSubScene, out subScene))
		{
			subScene.OnLoad(hideSceneObj);
			if(onLoadCompleteFunc != null)
				onLoadCompleteFunc(subScene);
		}
		else
		{
			// The indexer throws if the key has no table entry.
			SubSceneData subSceneData = m_SubSceneDataDic[eSubScene];
			bool bAsync = subSceneData.IsAsync;
			if(bAsync)
			{
				// The spinner stays on until OnLoadCompleteSubScene arrives for this key.
				IsLoadingSpinObjOn = true;
				Application.LoadLevelAdditiveAsync( subSceneData.Name );
			}
			else
			{
				Application.LoadLevelAdditive( subSceneData.Name );
			}

			// On both load paths the SubScene is not cached yet when this returns, so the callback
			// has to wait for it. Without a callback nothing polls.
			if(onLoadCompleteFunc != null) // 씬 로드 완료 체크
				StartCoroutine(CheckLoadCompleteRoutine(eSubScene, onLoadCompleteFunc));
		}
	}

	public void OnLoadCompleteSubScene (eSUBSCENE eSubScene, SubScene subSceneObj)
	{
		// Uses indexer assignment, so a repeated report replaces the entry instead of throwing.
		m_LoadedSubSceneDic[eSubScene] = subSceneObj;

		SubSceneData subSceneData = m_SubSceneDataDic[eSubScene];
		bool bAsync = subSceneData.IsAsync;
		if(bAsync)
		{
			IsLoadingSpinObjOn = false;
		}
	}

	public SubScene GetLoadedSubScene (eSUBSCENE eSubScene)
	{
		SubScene subScene = null;
		m_LoadedSubSceneDic.TryGetValue(eSubScene, out subScene);

		return subScene;
	}

	/// <summary>
	/// The first check happens one frame after the request, and the loop keeps waiting for as long
	/// as the key stays unregistered.
	/// </summary>
	IEnumerator CheckLoadCompleteRoutine (eSUBSCENE eSubScene, System.Action<SubScene> onLoadCompleteFunc) 
	{
		SubScene subScene = null;
		while(subScene == null) 
		{
			yield return null;
			subScene = GetLoadedSubScene(eSubScene);
		}

		if(onLoadCompleteFunc != null)
			onLoadCompleteFunc(subScene);
	}

	public void UnloadSubScene(eSUBSCENE eSubScene, bool bDestory = false)
	{
		SubScene subScene = null;
		if(m_LoadedSubSceneDic.TryGetValue(eSubScene, out subScene))
		{
			// Without bDestory the object stays cached, so a later LoadSubScene reuses it through
			// OnLoad.
			subScene.OnUnload();

			if(bDestory == true)
			{
				// Both entries go before Destroy, so the next LoadSubScene for this key loads the
				// scene afresh and records new load data.
				m_LoadedSubSceneDic.Remove(eSubScene);
				m_SubSceneLoadDataDic.Remove(eSubScene);

				Destroy(subScene.gameObject);
			}
		}
	}
}
