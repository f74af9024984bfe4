using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game installed on a new device folder and started as the player starts it, once for all tests: it runs
// against the CDN and the game server that stubs/services.sh starts.
public class GameFixture
{
	public GameFixture()
	{
		Program.Boot(Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
		UpdatePatchManager patch = UnityEngine.Object.FindObjectOfType<UpdatePatchManager>();
		// A new device asks before it downloads the resources (the box is hidden at Start, then opened).
		Until(() => !patch.m_MsgBoxNotice.gameObject.activeSelf);
		Until(() => patch.m_MsgBoxNotice.gameObject.activeSelf);
		patch.m_MsgBoxNotice.SendMessage("OnClickYesBtn");
		Until(() => Application.loadedLevelName == "Login");
		float shown = Time.time;
		Until(() => Time.time > shown + 3f);
	}

	// Runs frames, paced so that the network keeps up, until the condition holds.
	public static void Until(Func<bool> condition, float seconds = 30f)
	{
		for (int frame = 0; !condition(); frame++)
		{
			if (frame > seconds * 30)
				throw new TimeoutException("the game stayed in scene " + Application.loadedLevelName);
			PlayerLoop.Frame();
			Thread.Sleep(5);
		}
	}
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
