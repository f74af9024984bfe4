/*
 * Registers the transfer market panel with MenuMain when present and opens it on every load,
 * cached or new.
 */
using UnityEngine;

public class SubScene_TransferMarket : SubScene 
{
	public TransferMarketPanel m_TransferMarketPanel;

	public override eSUBSCENE eSubScne { get { return eSUBSCENE.TRANSFER_MARKET; } }

	public override void OnLoad (GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			MenuMain.instance.TransferMarketPanel = m_TransferMarketPanel;
		}

		m_TransferMarketPanel.Open(true);
	}
}
