/*
 * Downloads an asset bundle by file name and shows its main texture on the UITexture on the same
 * object, through a new material. SetDownLoad builds the address, stores the success and failure
 * callbacks and starts StartDownload. If the request fails or the bundle does not load, the
 * failure callback runs and this component removes itself. OnDestroy unloads the bundle.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UITexture))]
public class CDownloadTexture: MonoBehaviour 
{
    const string UpdateURL = "http://cdn.example/game19/soccerspirits";
    const string DeviceURL = "/Android/HighTextures";

    public string FileName;

    string m_URL;
    Material m_Mat;
    Texture2D m_Tex;
    System.Action m_ActDownLoad;
    System.Action m_ActException;

    AssetBundleCreateRequest CreateAsset;

    public void SetDownLoad(string filename, System.Action EndActionDownload, System.Action ActionException)
    {
        // The address joins the fixed base, the device path, "/", the name and ".scab", so the
        // name "abc" ends in "/abc.scab".
        m_URL = UpdateURL + DeviceURL + "/" + filename + ".scab";
        m_ActDownLoad = EndActionDownload;
        m_ActException = ActionException;
        FileName = filename;
        StartCoroutine(StartDownload());
    }

    IEnumerator StartDownload()
    {
        WWW www = new WWW(m_URL);

        yield return www;

        if (www.error != null)
        {
            if (m_ActException != null) m_ActException();
            Debug.Log(www.error);
            www.Dispose();
            DestroyImmediate(this);
            yield break;
        }

        // Bundle creation is asynchronous, so the loop below waits one frame at a time until it is
        // done.
        CreateAsset = AssetBundle.CreateFromMemory(www.bytes);
        
        while (!CreateAsset.isDone)
        {
            yield return null;
        }

        if(CreateAsset.assetBundle == null)
        {
            if (m_ActException != null) m_ActException();
            DestroyImmediate(this);
            Debug.Log("m_ActException");
            yield break;
        }

        // If the main asset is not a Texture2D this is null, and neither the material nor the
        // success callback is touched.
        m_Tex = CreateAsset.assetBundle.mainAsset as Texture2D;

        if (m_Tex != null)
        {
            m_Tex.filterMode = FilterMode.Bilinear;

            UITexture TexCompo = GetComponent<UITexture>();

            // A new material is made in both branches, so other widgets that share the existing
            // material keep their own texture.
            if (TexCompo.material == null)
            {
                m_Mat = new Material(Shader.Find("Unlit/Transparent Colored"));
            }
            else
            {
                m_Mat = new Material(TexCompo.material);
            }

            TexCompo.material = m_Mat;
            m_Mat.mainTexture = m_Tex;

            if(m_ActDownLoad != null) m_ActDownLoad();
            Debug.Log("Complete m_ActDownLoad");
        }

        www.Dispose();
    }

    void OnDestroy()
    {
        if (CreateAsset != null && CreateAsset.assetBundle != null)
        {
            // Unload(true) also frees objects loaded from the bundle, including the texture set on
            // the material.
            CreateAsset.assetBundle.Unload(true);
        }
        else
        {
            CreateAsset = null;
        }

        if (m_Mat != null)
        {
            m_Mat = null;
        }
        if (m_Tex != null)
        {
            m_Tex = null;
        }
    }
}
