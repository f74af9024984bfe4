/*
 * Registers the collection panel with MenuMain when present and opens it on every load, whether
 * the sub-scene is new or reused.
 */
using UnityEngine;

public class SubScene_Collection : SubScene 
{
	public CollectionPanel m_CollectionPanel;

	public override eSUBSCENE eSubScne { get { return eSUBSCENE.COLLECTION; } }

	public override void OnLoad (GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			MenuMain.instance.CollectionPanel = m_CollectionPanel;
		}

		m_CollectionPanel.Open(true);
	}
}
