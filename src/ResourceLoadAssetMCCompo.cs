/*
 * Loads an asset bundle for a Pumpkin MovieClip from bytes held by AssetBundleManager.
 * CreateLoadCompo must be called before Start, which launches the loading coroutine. Once the
 * bundle is created and registered, it goes to the caller's end-load action if one was given.
 * Otherwise it goes to the default handler, which applies an atlas material to the clip and then
 * removes this component.
 */
using UnityEngine;
using System.Collections;
using System;
using pumpkin.display;
using pumpkin.text;
using pumpkin.external;

public class ResourceLoadAssetMCCompo : MonoBehaviour
{
	Transform	m_transform = null;//MovieClip Texture 설정에 사용
	public MovieClip m_MCTexture = null;
	public string m_LoadName = string.Empty;
	public bool m_bAlpha = false;

	public Action<MovieClip, AssetBundle, bool> m_EndLoadAction = null;
	
	void Start()
	{
		StartCoroutine( AssetLoadCoroutine() );
	}
	
	//세팅정보 생성
	public void CreateLoadCompo(MovieClip MCTexture, string FileName, Action<MovieClip, AssetBundle, bool> EndLoadAction = null, bool Alpha = false)
	{
		m_transform = transform;
		m_MCTexture = MCTexture;
		m_LoadName = FileName;
		m_bAlpha = Alpha;
		
		m_EndLoadAction = EndLoadAction;
	}	
	
	private IEnumerator AssetLoadCoroutine()
	{
		byte[] AssetBytes = SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundleBytes(m_LoadName);
	
		// Missing bytes only end the coroutine and leave the object in place, whereas a failed
		// bundle creation destroys the object.
		if (null == AssetBytes)
		{
			yield break;
		}

		AssetBundleCreateRequest CreateAsset = AssetBundle.CreateFromMemory(AssetBytes);
		while (false == CreateAsset.isDone)
		{
			yield return null;
		}

		if (null == CreateAsset.assetBundle)
		{
			Destroy(gameObject);
			yield break;
		}

		int key = m_LoadName.GetHashCode();
		if (SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundle(key) == null)
		{
			SingletonBehaviour<AssetBundleManager>.Instance.AddBundle(key, m_LoadName, CreateAsset.assetBundle, null);
		}
	
		SingletonBehaviour<AssetBundleManager>.Instance.RemoveCreatingAssetBundle(m_LoadName, m_bAlpha);
		// When an end-load action is given, it replaces the default handler, and this component is
		// not removed here.
		if(m_EndLoadAction != null) //LoadUp이후 처리
		{
			m_EndLoadAction(m_MCTexture, CreateAsset.assetBundle, m_bAlpha);
		}
		else
		{
			ExecuteLoadAsset(m_MCTexture, CreateAsset.assetBundle, m_bAlpha);
		}
	}
	
	void ExecuteLoadAsset(MovieClip MCTexture, AssetBundle assetbundle, bool Alpha)
	{
		GameObject go = assetbundle.mainAsset as GameObject;
		if(go != null)
		{
			UIAtlas atlas = go.GetComponent<UIAtlas>();
		
			if(atlas!=null) {
				// The atlas material gets the combined RGB-and-alpha shader and trilinear
				// filtering. It is then handed to the BasePumpkinBehaviour on this object, if one
				// is present.
				atlas.spriteMaterial.shader = Shader.Find("Custom/Combine RGB and Alpha");
				atlas.spriteMaterial.mainTexture.filterMode = FilterMode.Trilinear;
			
				if(m_transform.GetComponent<BasePumpkinBehaviour>() != null)
				{
					m_transform.GetComponent<BasePumpkinBehaviour>().SetMaterial( MCTexture, atlas.spriteMaterial, 380, 159);
				}
			}
		}
		Destroy(this);
	}
}
