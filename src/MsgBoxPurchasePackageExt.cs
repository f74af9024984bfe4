/// <summary>
/// Opens the package popup if the instance exists; otherwise it stores the open call for the
/// sub-scene and loads that sub-scene under the main scene root.
/// </summary>
public static class MsgBoxPurchasePackageExt
{
	// Extension
	public static void OpenSafe(this MsgBoxPurchasePackage msgBox, int packageID)
	{
		if(msgBox != null)
		{
			msgBox.Open(packageID);
		}
		else
		{
			SubScene_PurchasePackage.OpenFunc = delegate (MsgBoxPurchasePackage m){ m.Open(packageID); };
			SubSceneManager.Instance.LoadSubScene(eSUBSCENE.PURCHASE_PACKAGE, MenuMain.instance.MainSceneRootTrans, null, null);
		}
	}
}
