/*
 * Loads an asset bundle from bytes held by AssetBundleManager, applies it and then removes itself.
 * CreateLoadCompo, and SetAudioSource for audio, must be called before Start, because the
 * coroutine started there reads the name and the type. Once created, the bundle is registered with
 * the manager, and audio bundles are played through CSoundManager. A flag then defers teardown to
 * the next FixedUpdate.
 */
using UnityEngine;
using System.Collections;
using System;

public class ResourceLoadAssetCompo : MonoBehaviour
{
	Transform m_transform = null;	//캐릭터
	public Type m_Type = null;
	public string m_LoadName = string.Empty;
	AudioSource m_AudioSource = null;//캐릭터 음성
	public bool m_bAlpha = false;
	bool m_bDestroy = false;
	
	void Start()
	{
		m_bDestroy = false;
		StartCoroutine( AssetLoadCoroutine() );
	}

	void FixedUpdate()
	{
		// For a texture, teardown removes only this component when the object holds a UITexture,
		// and otherwise the whole object. For audio, the object is always destroyed.
		if(m_bDestroy)
		{
			m_bDestroy = false;
			if(m_Type.Equals(typeof(UITexture)))
			{
				Destroy(this);
				if(m_transform.GetComponent<UITexture>() == null)
				{
					Destroy(gameObject);
				}
			}
			else if(m_Type.Equals(typeof(AudioClip)))
			{
				Destroy(this);
				Destroy(gameObject);
			}
		}
	}
	
	//세팅정보 생성
	public void CreateLoadCompo(Type type, string FileName, bool Alpha)
	{
		m_transform = transform;
		
		m_Type = type;
		m_LoadName = FileName;
		m_bAlpha = Alpha;
	}	
	
	public void SetAudioSource(AudioSource AudioSrc)
	{
		m_AudioSource = AudioSrc;
	}
	
	private IEnumerator AssetLoadCoroutine()
	{
		byte[] AssetBytes = SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundleBytes(m_LoadName);
	
		// Missing bytes or a failed bundle creation destroy the whole object.
		if (null == AssetBytes)
		{
			Destroy(gameObject);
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
		// Bundles are keyed by the hash of their name. An existing entry is kept, and the new
		// bundle is still passed on to be applied.
		if (SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundle(key) == null)
		{
			SingletonBehaviour<AssetBundleManager>.Instance.AddBundle(key, m_LoadName, CreateAsset.assetBundle, null);
		}
	
		SingletonBehaviour<AssetBundleManager>.Instance.RemoveCreatingAssetBundle(m_LoadName, m_bAlpha);

		ExecuteLoadAsset(CreateAsset.assetBundle);
	}

	void ExecuteLoadAsset(AssetBundle assetbundle)
	{
		if(m_Type.Equals(typeof(UITexture)))
		{
			if(m_transform.GetComponent<UITexture>() != null)
			{
				GameObject go = assetbundle.mainAsset as GameObject;
			}
			m_bDestroy = true;
		}
		else if(m_Type.Equals(typeof(AudioClip)))
		{
			CSoundManager.Instance.PlaySoundAssetBundle( m_AudioSource, assetbundle );
			m_bDestroy = true;
		}
	}
}
