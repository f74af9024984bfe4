/*
 * Slides the draggable child items of this object in or out with their TweenPosition components.
 */
using UnityEngine;

public class GridExpansion : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Places each UIDragPanelContents child at x = 660, keeping its y and z.
	/// </summary>
	public void init()
	{
		UIDragPanelContents[] dcs = gameObject.GetComponentsInChildren<UIDragPanelContents>();

		for(int i= 0 ; i < dcs.Length; i++)
		{
			float y = dcs[i].gameObject.transform.localPosition.y;
			float z = dcs[i].gameObject.transform.localPosition.z;
			dcs[i].gameObject.transform.localPosition = new Vector3(660, y, z);
		}
	}

	public void setOpen()
	{
		opens(true);
	}

	/// <summary>
	/// Plays each child's TweenPosition forward to open or in reverse to close, then calls Reset;
	/// every such child needs a TweenPosition.
	/// </summary>
	private void opens(bool flag)
	{
		UIDragPanelContents[] dcs = gameObject.GetComponentsInChildren<UIDragPanelContents>();
		foreach (UIDragPanelContents dc in dcs)
		{
			TweenPosition tp = dc.GetComponent<TweenPosition>();
			tp.Play(flag);
			tp.Reset();
		}
	}

	
	public void setClose()
	{
		opens(false);
	}
}
