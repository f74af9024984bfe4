using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServerStandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game installed on a new device folder and started as the player starts it, once for all tests: it runs
// against the CDN that `stubs/services.sh cdn` starts and the game server stand-in, run here in the tests' own
// process so that a test can look at or change an account (under Server.Sync).
public class GameFixture
{
	public static Server Server;

	public GameFixture()
	{
		Server.Log = line => { };
		Server = new Server(MasterData.FindDefaultDir());
		Server.Start();
		Program.Boot(Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
		UpdatePatchManager patch = UnityEngine.Object.FindObjectOfType<UpdatePatchManager>();
		// A new device asks before it downloads the resources (the box is hidden at Start, then opened).
		Until(() => !patch.m_MsgBoxNotice.gameObject.activeSelf);
		Until(() => patch.m_MsgBoxNotice.gameObject.activeSelf);
		patch.m_MsgBoxNotice.SendMessage("OnClickYesBtn");
		// Then it picks its server (the Korean one, checked).
		Until(() => patch.m_MsgBoxOption.gameObject.activeSelf);
		patch.m_MsgBoxOption.SendMessage("OnClickYesBtn");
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

	// Runs frames for the given game time.
	public static void Wait(float seconds)
	{
		float end = Time.time + seconds;
		Until(() => Time.time >= end);
	}

	// The account that the game is logged in as.
	public static GameServerStandIn.User Player
	{
		get { lock (Server.Sync) return Server.Accounts.All.First(user => user.Session != null); }
	}

	// The game in the main scene, logged in as a player who has a nickname, picked the starter team and finished
	// the tutorial (as a returning player); logs in (a new guest on the first call) where needed.
	public static void EnterMain()
	{
		if (Application.loadedLevelName != "main" && SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle != 0)
			Until(() => Application.loadedLevelName == "main");
		else if (Application.loadedLevelName != "main")
			LogIn();
		GameServerStandIn.User user = Player;
		if (user.Tutorial == TutorialManager.c_nCompleteStep)
			return;
		lock (Server.Sync)
		{
			// The tutorial's starter pick (CS_DefaultCard) and its end, as the server keeps them.
			if (user.DefaultCard == 0)
				Login.GiveStarter(Server.Accounts, user, user.DefaultCard = 1);
			user.Tutorial = TutorialManager.c_nCompleteStep;
		}
		// The client's side of the tutorial's end: the title clears a tutorial under way (LoginManager.Start), once the
		// scene change has put its step away.
		Relogin();
	}

	// Back to the title, which logs the player in again by itself, so that the client reads the account afresh.
	public static void Relogin()
	{
		// Once the scene has started (a main scene that starts after the reset sends its notice request, which
		// reconnects without a login) and the requests on the way are answered, as a player who goes back to the
		// title waits for them.
		Wait(0.1f);
		Until(() => SingletonBehaviour<NetworkManager>.Instance.GetWaitResponseMsgListCount() == 0);
		SingletonBehaviour<NetworkManager>.Instance.Initialize();
		MenuMain first = MenuMain.instance;
		SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.LOGIN);
		Until(() => Application.loadedLevelName == "main" && MenuMain.instance != first);
		Wait(2f);
	}

	// Back to the title scene, as a server or language change does; a player who was logged in is logged in again
	// by the title itself.
	public static void ToTitle()
	{
		// Once the scene has started and the requests on the way are answered (see Relogin).
		Wait(0.1f);
		Until(() => SingletonBehaviour<NetworkManager>.Instance.GetWaitResponseMsgListCount() == 0);
		SingletonBehaviour<NetworkManager>.Instance.Initialize();
		SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.LOGIN);
		Until(() => UnityEngine.Object.FindObjectOfType<LoginManager>() != null);
		Wait(3f);
	}

	// The title as after a new start of the app, where the next login of this device's guest id makes a new
	// account (the server forgets the current one).
	public static void NewAccount()
	{
		if (Application.loadedLevelName == "Login")
			return;
		lock (Server.Sync)
			Server.Accounts.Remove(Player.Id);
		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle = 0;
		ToTitle();
	}

	// From the title: the guest button, the hub's guest confirmation and the nickname prompt where they come.
	public static void LogIn()
	{
		LoginManager login = UnityEngine.Object.FindObjectOfType<LoginManager>();
		login.SendMessage("OnClickGuest");
		Until(() => Application.loadedLevelName == "main" || login.m_hubBtnBox.gameObject.activeSelf && login.m_hubBtnBox.m_TitleLabel.text != ""
			|| login.m_InputBox.gameObject.activeSelf && login.m_InputBox.m_TitleLabel.text != "");
		if (login.m_hubBtnBox.gameObject.activeSelf && login.m_hubBtnBox.m_TitleLabel.text != "")
		{
			login.m_hubBtnBox.SendMessage("OnClick1stBtn");
			Until(() => Application.loadedLevelName == "main" || login.m_InputBox.gameObject.activeSelf && login.m_InputBox.m_TitleLabel.text != "");
		}
		if (Application.loadedLevelName != "main")
		{
			login.m_NickNameInput.Type("p" + new System.Random().Next(1000000));
			login.m_InputBox.SendMessage("OnClickYesBtn");
			Until(() => login.m_2BtnBox.gameObject.activeSelf && login.m_2BtnBox.m_TitleLabel.text != "");
			login.m_2BtnBox.SendMessage("OnClick1stBtn");
		}
		Until(() => Application.loadedLevelName == "main");
		Wait(2f);
	}
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
