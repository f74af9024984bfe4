using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class CardTests
{
	[Fact]
	public void Explore()
	{
		try { GameFixture.EnterMain(); } catch (Exception e) { Console.Error.WriteLine("XX " + e.Message + " " + Application.loadedLevelName); Dump(); throw; }
		Singleton<MsgOverScenesManager>.Instance.PutMsg("SelectFormation", null);
		SubSceneManager.Instance.LoadSubScene(eSUBSCENE.CARDMANAGE, MenuMain.instance.AnchorTrans, null, MenuMain.instance.MainSceneRootTrans.gameObject);
		GameFixture.Wait(3f);
		Dump();
	}

	static void Dump()
	{
		var w = new System.IO.StreamWriter("/tmp/cards/dump.txt");
		foreach (GameObject root in PlayerLoop.Roots) if (root != null) D(w, root.transform, root.name);
		w.Close();
	}
	static void D(System.IO.StreamWriter w, Transform t, string path)
	{
		w.WriteLine(path + (t.gameObject.activeSelf ? "" : " (off)") + " " + string.Join(",", t.GetComponents<Component>().Select(c => c.GetType().Name + (c is UILabel l ? "=\"" + l.text + "\"" : ""))));
		foreach (Transform c in t) D(w, c, path + "/" + c.name);
	}
}
