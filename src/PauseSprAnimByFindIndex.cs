using UnityEngine;

/// <summary>
/// Stores a frame index to pause at; only the setter and the stored field are used here, and Update
/// is empty.
/// </summary>
public class PauseSprAnimByFindIndex : MonoBehaviour {

	private Transform m_transform;
	public int		 m_PauseIndex;
	
	void Awake () {
		m_transform = transform;
	}
	
	public void SetPauseIndex(int index)
	{
		m_PauseIndex =  index;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
