/*
 * Marks its own GameObject in Awake so it survives later scene loads.
 */
using UnityEngine;

public class NetworkWaitUI : MonoBehaviour
{
    public GameObject m_SpinObject;
    protected void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
