/*
 * On every load, runs a queued one-shot OpenFunc with the purchase package message box. It does no
 * MenuMain wiring.
 */
using UnityEngine;

public class SubScene_PurchasePackage : SubScene 
{
	public MsgBoxPurchasePackage m_MsgBoxPurchasePackage;

	public static System.Action<MsgBoxPurchasePackage> OpenFunc { get; set; }

	public override eSUBSCENE eSubScne { get { return eSUBSCENE.PURCHASE_PACKAGE; } }

	public override void OnLoad (GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(OpenFunc != null)
		{
			// Cleared before invoking, so the callback can queue another one for a later load.
			System.Action<MsgBoxPurchasePackage> openFunc = OpenFunc;
			OpenFunc = null;

			openFunc(m_MsgBoxPurchasePackage);
		}
	}
}
