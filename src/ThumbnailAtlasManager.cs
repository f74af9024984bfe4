/*
 * Loads thumbnail atlases from bundles named ThumbnailSeason1, ThumbnailSeason2 and so on,
 * stopping at the first season with no bundle bytes, and returns them by season number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThumbnailAtlasManager : SingletonBehaviour<ThumbnailAtlasManager>
{
    public bool IsLoaded { get; private set; }
    List<UIAtlas> m_ThumbnailAtlasList = new List<UIAtlas>();

    public void StartLoadAtlas()
    {
        if (!IsLoaded)
        {
            StartCoroutine(LoadAtlasRoutine());
        }
    }

    IEnumerator LoadAtlasRoutine()
    {
        m_ThumbnailAtlasList.Clear();

        int idx = 1;
        byte[] bytes = null;
        while (true)
        {
            // AssetBundle을 로컬에서 가져옴
            bytes = SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundleBytes(string.Format("ThumbnailSeason{0}", idx));
            if (bytes == null)
            {
                break;
            }

            AssetBundleCreateRequest assetReq = AssetBundle.CreateFromMemory(bytes);
            yield return assetReq;


            // A failed bundle or missing main asset ends the coroutine without setting IsLoaded,
            // so StartLoadAtlas can run it again; each run clears the list first.
            if (assetReq.assetBundle == null)
            {
                yield break;
            }
            var atlasPrefab = assetReq.assetBundle.mainAsset;
            if (atlasPrefab == null)
            {
                yield break;
            }
            var atlas = ((GameObject)atlasPrefab).GetComponent<UIAtlas>();
            atlas.spriteMaterial.shader = Shader.Find("Custom/Combine RGB and Alpha");
            m_ThumbnailAtlasList.Add(atlas);
            ++idx;
        }

        IsLoaded = true;
    }

    public UIAtlas GetThumbnailAtlas(int season)
    {
        // Season is 1-based: season 2 reads element 1, and a season past the loaded count returns
        // null.
        return m_ThumbnailAtlasList.Count >= season ? m_ThumbnailAtlasList[season - 1] : null;
    }
}
