/*
 * Caches loaded asset bundles in a singleton that persists across scenes, keyed by the hash code
 * of each bundle's file name, and sends texture, sound and movie-clip requests either to a cached
 * bundle or to a loader component. When a file is not cached, the first texture or movie-clip
 * request registers a pending entry and starts a loader; later requests for the same file are
 * queued on that entry, and movie-clip requests are also stored as deferred callbacks. When
 * loading finishes, RemoveCreatingAssetBundle applies the atlas material to each waiting object,
 * drops the entry and replays the deferred movie-clip requests. White requests use one cached
 * material copy per bundle, which DestroyAllBundles destroys.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetBundleManager : SingletonBehaviour<AssetBundleManager> {
	/// <summary>
	/// hashから探す用のdictionary
	/// </summary>
	private Dictionary<int, AssetBundleBase> assetBundles = new Dictionary<int, AssetBundleBase>();

	//読み込みが終わってないアセットの情報
	private List<WaitTextureAssetBundleObject> CreatingAssetBundles = new List<WaitTextureAssetBundleObject>();

	//アルファ付きのテクスチャをRGBと合成する用の再メモリー
	private Dictionary<int, Material> CopyAlphaMaterials = new Dictionary<int, Material>();

	//読み込み中のファイルを待っているムービークリップの要求
	private Dictionary<string, System.Action> WaitingMovieClips = new Dictionary<string, System.Action>();

	public AssetBundleManager() {
	}

	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
		// Keeps the caches and pending lists alive when scenes change.
		DontDestroyOnLoad(gameObject);
	}

	// Use this for initialization
	void Start () {	}

	#region アセットバンドル共通関数
	/// <summary>
	/// アセットバンドルを追加
	/// </summary>
	public void AddBundle(int bundleKey, string bundleName, AssetBundle assetBundle, GameObject instantiatedObject) {
		// Duplicate keys are ignored, so the first registered bundle stays.
		if (false == assetBundles.ContainsKey(bundleKey)) {
			var assetBundleBase = new AssetBundleBase(){ThisAssetBundle = assetBundle, BundleName = bundleName};
			assetBundles.Add(bundleKey, assetBundleBase);
		}
	}
	
	/// <summary>
	/// アセットバンドルを取得(bundle名)
	/// </summary>
	public AssetBundleBase GetAssetBundle(string bundleName) {
		AssetBundleBase assetBundle = null;

		// Returns null when no bundle is registered under the name's hash.
		int nKey = bundleName.GetHashCode();
		this.assetBundles.TryGetValue(nKey, out assetBundle);
		
		return assetBundle;
	}
	
	/// <summary>
	/// アセットバンドルを取得(bundleキー)
	/// </summary>
	public AssetBundleBase GetAssetBundle(int nBundleKey) {
		AssetBundleBase assetBundle = null;
		this.assetBundles.TryGetValue(nBundleKey, out assetBundle);
		return assetBundle;
	}		
	
	/// <summary>
	/// AssetBundleを破棄
	/// </summary>
	/// <param name="bundleName"></param>
	public void DestroyAssetBundle(string bundleName) {
		AssetBundleBase bundle = null;
		
		int nKey = bundleName.GetHashCode();
		this.assetBundles.TryGetValue(nKey, out bundle);
		// An unknown name does nothing.
		if (null != bundle) {
			bundle.Unload();
			this.assetBundles.Remove(nKey);
		}
	}	
	/// <summary>
	/// 保存しているアセットバンドルを全て破棄
	/// </summary>
	public void DestroyAllBundles() {
		foreach(KeyValuePair<int, AssetBundleBase> assetBundlePair in this.assetBundles) {
			assetBundlePair.Value.Unload();
		}
		
		this.assetBundles.Clear();
		// The White material copies share the bundles' name hashes, so they are destroyed together
		// with the bundles.
		foreach(KeyValuePair<int, Material> assetBundlePair in CopyAlphaMaterials) {
			Destroy(assetBundlePair.Value);
		}
		CopyAlphaMaterials.Clear();
	}

	//アルファを合成するテクスチャをKeyを使用して、参照を行う
	public Material GetCopyAlphaMaterial(int nKey) {
		Material material = null;
		CopyAlphaMaterials.TryGetValue(nKey, out material);
		return material;
	}

	//Assetからのテクスチャ再生処理を行う
	public void ExecutePlayTextureAssetLoad(GameObject LoadObject, string FileName, System.Type type, bool White = false) {

		AssetBundleBase ExistData =  GetAssetBundle(FileName);

		if(ExistData == null) {
			LoadTextureAssetObject(FileName, type, LoadObject, White);
		}
		else {
			ExecuteTextureAsset(ExistData, type, LoadObject, White);
		}
	}

	void ExecuteTextureAsset(AssetBundleBase assetbundleBase, System.Type type, GameObject LoadObject, bool White) {
		// Does nothing outside play mode.
		if(Application.isPlaying == false) {
			return;
		}

		// Only UITexture requests are applied. The bundle's main asset must be a GameObject that
		// has a UIAtlas, and other types or shapes are skipped without error.
		if(type.Equals(typeof(UITexture))) {
			GameObject MainObject = assetbundleBase.ThisAssetBundle.mainAsset as GameObject;
			if(MainObject != null) {
				UIAtlas MainAtlas = MainObject.GetComponent<UIAtlas>();
				if(MainAtlas != null) {
					MainAtlas.spriteMaterial.shader = Shader.Find("Custom/Combine RGB and Alpha");
					ApplyAssetBundle(assetbundleBase.ThisAssetBundle.mainAsset.name, LoadObject, MainAtlas, White);
				}
			}
		}
	}

	//Assetからのサウンド再生処理を行う
	public void ExecutePlaySoundAssetLoad(AudioSource AudioSrc, string FileName, System.Type type) {

		if(Application.isPlaying == false) {
			return;
		}

		AssetBundleBase ExistData =  GetAssetBundle(FileName);
		
		if(ExistData == null) {
			LoadSoundAssetObject(AudioSrc, FileName, type);
		}
		else {
			ExecuteSoundAsset(AudioSrc, ExistData, type);
		}
	}

	void ExecuteSoundAsset(AudioSource AudioSrc, AssetBundleBase assetbundleBase, System.Type type) {

		if(type.Equals(typeof(AudioClip))) {
			// Only AudioClip requests are played, and other types are ignored.
			CSoundManager.Instance.PlaySoundAssetBundle(AudioSrc, assetbundleBase.ThisAssetBundle);
		}
	}

	//Assetからのムービークリップテクスチャ再生処理を行う
	public void SetMovieClipAsset(GameObject LoadObject, pumpkin.display.MovieClip MCTexture, string FileName, System.Action<pumpkin.display.MovieClip, AssetBundle, bool> EndLoadAction = null, bool White = false) {

		if(Application.isPlaying == false) {
			return;
		}

		AssetBundleBase ExistData =  GetAssetBundle(FileName);
		
		if(ExistData == null) {

			// There are three cases: a cached bundle is used at once, a file that is already
			// loading gets the request queued, and otherwise a new load starts.
			WaitTextureAssetBundleObject CreateSearch = GetCreateingAssetBundle(FileName);

			if(CreateSearch == null) {
				// Here the loader is attached to the requesting object itself, while texture loads
				// use a separate persistent object.
				ResourceLoadAssetMCCompo ThisCo = LoadObject.AddComponent<ResourceLoadAssetMCCompo>();

				ThisCo.CreateLoadCompo(MCTexture, FileName, EndLoadAction, White);

				//実際には作成されていなくても、作成中に登録
				WaitTextureAssetBundleObject SetData = new WaitTextureAssetBundleObject(FileName, White);
				// The entry is registered before the load finishes, so a second request that
				// arrives meanwhile is queued instead of starting another load.
				SingletonBehaviour<AssetBundleManager>.Instance.AddCreatingAssetBundle(SetData);
			}
			else {

				//すでに作成中だったら待機リストへ追加
				WaitTextureAssetBundleChildObject SetData = new WaitTextureAssetBundleChildObject(LoadObject, White);
				CreateSearch.WaitList.Add(SetData);
				System.Action waiting = null;
				WaitingMovieClips.TryGetValue(FileName, out waiting);
				// Combining with a null delegate yields just the new lambda, so the first waiter
				// needs no special case. The lambda skips destroyed objects and calls this method
				// again, which then finds the bundle cached.
				WaitingMovieClips[FileName] = waiting + (System.Action)(() => { if (LoadObject != null) SetMovieClipAsset(LoadObject, MCTexture, FileName, EndLoadAction, White); });
			}
		}
		else {
			// If a callback is given, the caller handles the bundle. Otherwise the atlas material
			// is applied directly through SetMaterial.
			if(EndLoadAction != null) {
				EndLoadAction(MCTexture, ExistData.ThisAssetBundle, White);
			}
			else {
				GameObject MainObject = ExistData.ThisAssetBundle.mainAsset as GameObject;
				if(MainObject != null) {
					UIAtlas MainAtlas = MainObject.GetComponent<UIAtlas>();
					MainAtlas.spriteMaterial.shader = Shader.Find("Custom/Combine RGB and Alpha");
					MainAtlas.spriteMaterial.mainTexture.filterMode = FilterMode.Trilinear;

					LoadObject.GetComponent<BasePumpkinBehaviour>().SetMaterial(MCTexture, MainAtlas.spriteMaterial, 380, 159);
				}
			}
		}
	}

	//Assetからのテクスチャファイルを読み込んでくる処理。読み込むまでの処理を待つ必要がある
	public void LoadTextureAssetObject(string FileName, System.Type type, GameObject LoadObject, bool White) {

		WaitTextureAssetBundleObject CreateSearch = GetCreateingAssetBundle(FileName);

		//すでに一度も同一ファイルのアクセスが無かった物
		if(CreateSearch == null) {
			//実際には作成されていなくても、作成中に登録
			WaitTextureAssetBundleObject SetData = new WaitTextureAssetBundleObject(FileName, White);
			SingletonBehaviour<AssetBundleManager>.Instance.AddCreatingAssetBundle(SetData);
			
			// The loader lives on its own GameObject named after the file and survives scene
			// loads, so the load can finish even if the requester's scene is gone.
			GameObject LoadDataObject = new GameObject("TextureLoadObject" + FileName);
			DontDestroyOnLoad(LoadDataObject);
			ResourceLoadAssetCompo ThisCo = LoadDataObject.AddComponent<ResourceLoadAssetCompo>();

			//データ読み込みコンポーネントを作成
			ThisCo.CreateLoadCompo(type, FileName, White);
			
			WaitTextureAssetBundleChildObject ChildSetData = new WaitTextureAssetBundleChildObject(LoadObject, White);

			//この処理が終わるまで待つデータ
			SetData.WaitList.Add(ChildSetData);
		}
		else {

			WaitTextureAssetBundleChildObject ChildSetData = new WaitTextureAssetBundleChildObject(LoadObject, White);

			//すでに作成中だったら待機リストへ追加
			CreateSearch.WaitList.Add(ChildSetData);
		}
		
	}

	//Assetからのサウンドファイルを読み込んでくる処理。
	public void LoadSoundAssetObject(AudioSource AudioSrc, string FileName, System.Type type) {
		
		// If an entry for this file is already pending, the call does nothing. Otherwise the
		// AudioSource is handed straight to the loader, with no waiting entry.
		WaitTextureAssetBundleObject CreateSearch = GetCreateingAssetBundle(FileName);

		//すでに一度も同一ファイルのアクセスが無かった物
		if(CreateSearch == null) {
			
			GameObject LoadDataObject = new GameObject("SoundLoadObject" + FileName);
			DontDestroyOnLoad(LoadDataObject);
			ResourceLoadAssetCompo ThisCo = LoadDataObject.AddComponent<ResourceLoadAssetCompo>();
			
			//データ読み込みコンポーネントを作成
			ThisCo.CreateLoadCompo(type, FileName, false);
			ThisCo.SetAudioSource(AudioSrc);
		}
	}

	//Assetから保存されているアセットバンドルのバイナリを取得する
	public byte[] GetAssetBundleBytes(string FileName) {
		return NGUITools.Load(FileName);
	}

	//作成中のアセットを追加する
	public void AddCreatingAssetBundle(WaitTextureAssetBundleObject CreatingAsset) {
		CreatingAssetBundles.Add(CreatingAsset);
	}
	
	#endregion
	
	#region 作成中のアセットバンドルアクセス関数
	//作成中のアセットバンドルのアクセスを行う
	public WaitTextureAssetBundleObject GetCreateingAssetBundle(string FileName) {
		
		// Returns the first entry whose FileName matches by ordinal equality, or null if none
		// matches.
		foreach(WaitTextureAssetBundleObject Search in CreatingAssetBundles) {

			if(Search.FileName.Equals(FileName)) {
				return Search;
			}
		}

		return null;
	}
	
	// 作成中のアセットバンドルを作成完了し、登録する
	public void RemoveCreatingAssetBundle(string CreateCompleteName, bool White) {
		
		// An unknown name does nothing.
		WaitTextureAssetBundleObject removeData = GetCreateingAssetBundle(CreateCompleteName);
		
		//待っていた物を動作させる
		if(removeData != null) {
			
			int nKeyHash = CreateCompleteName.GetHashCode();
			
			// The bundle is read back by its name hash, so the loader must have added it with
			// AddBundle before calling this method.
			AssetBundleBase CompleteBundle = GetAssetBundle(nKeyHash);
			
			foreach(WaitTextureAssetBundleChildObject waitObject in removeData.WaitList) {
				
				// Skips waiters whose object was destroyed while the file was loading.
				if(waitObject == null || waitObject.WaitObject == null) {
					continue;
				}

				GameObject MainObject = CompleteBundle.ThisAssetBundle.mainAsset as GameObject;
				if(MainObject != null) {
					UIAtlas MainAtlas = MainObject.GetComponent<UIAtlas>();
					if(MainAtlas != null) {
						MainAtlas.spriteMaterial.shader = Shader.Find("Custom/Combine RGB and Alpha");
						// Each waiter uses its own White flag. For example, one White waiter and
						// one plain waiter produce one cached copy and one shared atlas material.
						ApplyAssetBundle(CreateCompleteName, waitObject.WaitObject, MainAtlas, waitObject.White);
					}
				}
			}
			
			removeData.WaitList.Clear();
			// The entry is removed before the deferred movie-clip calls run, so those calls see no
			// pending load and take the cached path.
			CreatingAssetBundles.Remove(removeData);
			System.Action waitingClips = null;
			if (WaitingMovieClips.TryGetValue(CreateCompleteName, out waitingClips)) {
				// The callbacks are removed before they are invoked, so any request queued during
				// the invocation starts a fresh list.
				WaitingMovieClips.Remove(CreateCompleteName);
				waitingClips();
			}
		}
	}
	
	//ダウンロードしたアセットバンドルを実行する
	void ApplyAssetBundle(string name, GameObject TargetObject, UIAtlas SrcAtlas, bool White) {

		if(White) {

			int nKeyHash = name.GetHashCode();
			Material ExistingCopyMaterial = GetCopyAlphaMaterial(nKeyHash);
	
			if(ExistingCopyMaterial == null) {
				// The copy is made only once per name. The properties are copied again after
				// switching to the White shader, and DontSave keeps the runtime material out of
				// saved scenes.
				ExistingCopyMaterial = new Material(SrcAtlas.spriteMaterial);
				ExistingCopyMaterial.hideFlags = HideFlags.DontSave;
				ExistingCopyMaterial.shader = Shader.Find("Custom/Combine RGB and Alpha (White)");
				ExistingCopyMaterial.mainTexture.filterMode = FilterMode.Trilinear;
				ExistingCopyMaterial.CopyPropertiesFromMaterial(SrcAtlas.spriteMaterial);
				CopyAlphaMaterials.Add(nKeyHash, ExistingCopyMaterial);
			}
			
			{
				UITexture TextureData = TargetObject.GetComponent<UITexture>();
				
				if(TextureData != null) {
					TextureData.enabled = true;
					TextureData.material = ExistingCopyMaterial;
					TextureData.material.mainTexture.filterMode = FilterMode.Trilinear;
				}
			}
		}
		else {
			UITexture TextureData = TargetObject.GetComponent<UITexture>();
			if(TextureData != null) {
				TextureData.enabled = true;
				// Non-White objects share the atlas's own material, so a change made through one
				// object affects every user.
				TextureData.material = SrcAtlas.spriteMaterial;
				TextureData.material.mainTexture.filterMode = FilterMode.Trilinear;
			}
		}
	}
	#endregion
}
