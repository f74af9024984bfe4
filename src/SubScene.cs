/*
 * Base for sub scene roots. On its first effective Awake it moves under the load data's parent,
 * reports to SubSceneManager, and shows itself while hiding the given object; OnUnload hides it
 * again and shows that object.
 */
using UnityEngine;

public class SubScene : MonoBehaviour
{
    protected bool m_IsAwaked;
    protected GameObject m_HideSceneObj;

    public virtual eSUBSCENE eSubScne { get { return eSUBSCENE.NONE; } }

    protected virtual void Awake()
    {
        // m_IsAwaked makes this run once; with no manager instance nothing happens, and a later
        // OnLoad call retries.
        if(m_IsAwaked == false && SubSceneManager.Instance != null)
        {
            m_IsAwaked = true;

            var loadData = SubSceneManager.Instance.GetSubSceneLoadData(eSubScne);
            if (loadData != null)
            {
                transform.parent = loadData.Parent;
                transform.localPosition = Vector3.zero;
                transform.localScale = Vector3.one;
            }

            SubSceneManager.Instance.OnLoadCompleteSubScene(eSubScne, this);
            OnLoad(loadData == null ? null : loadData.HideSceneObj);
        }
    }

    public virtual void OnLoad(GameObject hideSceneObj = null)
    {
        if(m_IsAwaked == false)
        {
            // Until Awake has done its work, OnLoad defers to it, and Awake then calls OnLoad with
            // the load data's hide object rather than this call's argument.
            Awake();
            return;
        }

        // Kept so OnUnload can show the hidden object again.
        m_HideSceneObj = hideSceneObj;
        if(hideSceneObj != null)
        {
            hideSceneObj.SetActive(false);
        }
     
        gameObject.SetActive(true);
    }

    public virtual void OnUnload()
    {
        gameObject.SetActive(false);
        if(m_HideSceneObj != null)
        {
            m_HideSceneObj.SetActive(true);
        }
    }
}
