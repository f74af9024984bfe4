// Stand-in for the Unity player: builds the scenes' root objects, runs the frame loop on the engine stand-in
// and reads the player's commands (wait, tap, press, release, type, gui, screen, pause, resume, quit) from
// standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

public static partial class Program
{
	const float FrameTime = 1f / 30f;

	static int Main(string[] args)
	{
		Boot(args.Length > 0 ? args[0] : "persistent", args.Length > 1 ? args[1] : "boot");

		var commands = new System.Collections.Concurrent.BlockingCollection<string>();
		new Thread(() => { string line; while ((line = Console.In.ReadLine()) != null) commands.Add(line); commands.CompleteAdding(); }) { IsBackground = true }.Start();
		foreach (string line in commands.GetConsumingEnumerable())
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				continue;
			Console.WriteLine("> " + line.Trim());
			if (words[0] == "quit" || PlayerLoop.HasQuit)
				break;
			try
			{
				Run(words);
			}
			catch (Exception e)
			{
				Console.WriteLine("! " + e.Message);
			}
		}
		PlayerLoop.Quit();
		return 0;
	}

	// Installs the game on a device folder and loads its first scene: the game's boot scene, or a sample's.
	public static void Boot(string deviceFolder, string firstScene = "boot")
	{
		PlayerLoop.ResourcesPath = Path.Combine(FindProjectRoot(), "src", "Resources");
		// The device's folders: <dir>/Android/data/<package>/files, and the expansion file that the store installs
		// with the app (a blank one here: it holds art) in <dir>/Android/obb/<package>.
		string device = Path.GetFullPath(deviceFolder);
		PlayerLoop.PersistentDataPath = Path.Combine(device, "Android", "data", Util.GetAppName(), "files");
		string obb = Path.Combine(device, "Android", "obb", Util.GetAppName());
		Directory.CreateDirectory(PlayerLoop.PersistentDataPath);
		Directory.CreateDirectory(obb);
		if (Directory.GetFiles(obb).Length == 0)
			File.WriteAllBytes(Path.Combine(obb, "main." + Util.GetAppVersionCode() + "." + Util.GetAppName() + ".obb"), new byte[0]);
		DRATADEXStandIns.Register();
		RegisterSceneContent();
		RegisterMissionScenes();
		RegisterCardManageContent();
		PlayerLoop.RegisterScene("boot", BuildBootScene);
		RegisterScenes();
		RegisterModeContent();
		RegisterPrefabs();
		Application.LoadLevel(firstScene);
		PlayerLoop.Frame();
	}

	static void Run(string[] words)
	{
		switch (words[0])
		{
		case "wait":
			Frames(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
			return;
		case "screen":
			foreach (Transform t in Roots())
				Print(t, t.name);
			foreach (string shown in GUI.Drawn)
				Console.WriteLine("OnGUI  " + shown);
			return;
		case "gui":
			string text = string.Join(" ", words.Skip(1));
			if (!GUI.Drawn.Contains("[gui " + text + "]"))
				throw new Exception("no drawn button " + text);
			GUI.Press(text);
			Frames(FrameTime * 2);
			return;
		case "pause":
		case "resume":
			// The app goes to the background and comes back (OnApplicationPause).
			PlayerLoop.Pause(words[0] == "pause");
			Frames(FrameTime);
			return;
		}
		GameObject target = FindPath(words[1]);
		if (target == null && words[0] == "tap")
		{
			// A button that the scene wires to a method of a script on the object above it.
			int slash = words[1].LastIndexOf('/');
			GameObject owner = slash > 0 ? FindPath(words[1].Substring(0, slash)) : null;
			string method = words[1].Substring(slash + 1);
			if (owner == null || !Buttons(owner).Contains(method))
				throw new Exception("no active object " + words[1]);
			owner.SendMessage(method, SendMessageOptions.DontRequireReceiver);
			Frames(FrameTime);
			return;
		}
		if (target == null)
			throw new Exception("no active object " + words[1]);
		switch (words[0])
		{
		case "tap":
			UICamera.Tap(target);
			break;
		case "press":
			UICamera.Press(target);
			break;
		case "release":
			UICamera.Release();
			break;
		case "type":
			target.GetComponent<UIInput>().Type(words.Length > 2 ? words[2] : "");
			break;
		default:
			throw new Exception("unknown command " + words[0]);
		}
		Frames(FrameTime);
	}

	// Runs frames for the given game time, paced at real time so that the network and the CDN keep up.
	static void Frames(float seconds)
	{
		int count = Math.Max(1, (int)Math.Round(seconds / FrameTime));
		var clock = System.Diagnostics.Stopwatch.StartNew();
		for (int i = 0; i < count && !PlayerLoop.HasQuit; i++)
		{
			PlayerLoop.Frame();
			int ahead = (int)((i + 1) * FrameTime * 1000 - clock.ElapsedMilliseconds);
			if (ahead > 0)
				Thread.Sleep(ahead);
		}
	}

	static IEnumerable<Transform> Roots()
	{
		return PlayerLoop.Roots.Where(go => go != null && go.activeSelf).Select(go => go.transform);
	}

	static GameObject FindPath(string path)
	{
		string[] parts = path.Split(new[] { '/' }, 2);
		foreach (Transform t in Roots())
		{
			if (t.name != parts[0])
				continue;
			Transform found = parts.Length == 1 ? t : FindActive(t, parts[1]);
			if (found != null)
				return found.gameObject;
		}
		return null;
	}

	static Transform FindActive(Transform parent, string path)
	{
		string[] parts = path.Split(new[] { '/' }, 2);
		foreach (var (child, name) in Children(parent))
		{
			if (name != parts[0] && child.name != parts[0])
				continue;
			Transform found = parts.Length == 1 ? child : FindActive(child, parts[1]);
			if (found != null)
				return found;
		}
		return null;
	}

	// The renderer's stand-in: each active object that shows something or can be tapped, one a line.
	static void Print(Transform t, string path)
	{
		var shown = new List<string>();
		foreach (Component c in t.GetComponents<Component>())
		{
			if (c is UIInput)
				shown.Add("input=\"" + ((UIInput)c).text + "\"");
			else if (c is UILabel)
				shown.Add("label=\"" + ((UILabel)c).text + "\"");
			else if (c is UISprite)
				shown.Add("sprite=" + ((UISprite)c).spriteName);
			if (c is MonoBehaviour && (c.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null))
				shown.Add("[tap]");
		}
		foreach (string method in Buttons(t.gameObject))
			shown.Add("[tap /" + method + "]");
		if (shown.Count > 0)
			Console.WriteLine(path + "  " + string.Join(" ", shown.Distinct()));
		foreach (var (child, name) in Children(t))
			Print(child, path + "/" + name);
	}

	// The active children, each with the name that a path gives it: one that shares its name with active children
	// before it is named with its index among them (the second of two Item(Clone) is Item(Clone)[1]).
	static IEnumerable<(Transform, string)> Children(Transform parent)
	{
		var count = new Dictionary<string, int>();
		foreach (Transform child in parent)
		{
			if (!child.gameObject.activeSelf)
				continue;
			count.TryGetValue(child.name, out int n);
			count[child.name] = n + 1;
			yield return (child, n > 0 ? child.name + "[" + n + "]" : child.name);
		}
	}

	// The game's click handlers that take no argument or the button's object (a base class's private ones too, such
	// as a message box's OnClickYesBtn): the scenes' buttons call them.
	static IEnumerable<string> Buttons(GameObject go)
	{
		return go.GetComponents<MonoBehaviour>()
			.SelectMany(c => TypeChain(c.GetType()).SelectMany(t => t.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)))
			.Where(m => m.DeclaringType.Assembly == typeof(UpdatePatchManager).Assembly && m.Name.Contains("Click") && !m.Name.StartsWith("<")
				&& m.GetParameters().All(p => p.ParameterType == typeof(GameObject)) && m.GetParameters().Length <= 1)
			.Select(m => m.Name).Distinct();
	}

	static IEnumerable<Type> TypeChain(Type type)
	{
		for (; type != null; type = type.BaseType)
			yield return type;
	}

	static string FindProjectRoot()
	{
		string dir = AppContext.BaseDirectory;
		while (dir != null && !File.Exists(Path.Combine(dir, "Game.sln")))
			dir = Path.GetDirectoryName(dir);
		return dir ?? Directory.GetCurrentDirectory();
	}

	static T Root<T>(string name) where T : Component
	{
		return PlayerLoop.CreatePlaceholder(name).AddComponent<T>();
	}

	// The first scene: the boot roots, with the TextAssets that the scene gives UpdatePatchManager.
	static void BuildBootScene()
	{
		Root<AppBackButtonManager>("AppBackButtonManager");
		// The heroines' voice clips that the scene gives the sound manager (named as the Heroins tables' snd_voice).
		CSoundManager sound = Root<CSoundManager>("CSoundManager");
		for (int i = 0; i < sound.ManHeroinMentList.Length; i++)
		{
			sound.ManHeroinMentList[i] = Resources.Load(string.Format("Sound/snd_heroin_m_{0:00}", i + 1)) as AudioClip;
			sound.WomanHeroinMentList[i] = Resources.Load(string.Format("Sound/snd_heroin_w_{0:00}", i + 1)) as AudioClip;
		}
		UpdatePatchManager manager = Root<UpdatePatchManager>("UpdatePatchManager");
		manager.m_PreLoadXMLText = Resources.Load("DB/UpdateTexts") as TextAsset;
		manager.m_PreLoadXMLHeroin = Resources.Load("DB/Updateheroins") as TextAsset;
		manager.m_PreLoadXMLProhibit = Resources.Load("DB/Prohibits") as TextAsset;
		manager.m_MsgBoxOption.gameObject.SetActive(false);
		// A tap on the screen changes the heroine.
		manager.m_BtnScreen.target = manager.gameObject;
		manager.m_BtnScreen.functionName = "ExecuteTouchScreen";
		OptionSelectContent(manager.m_MsgBoxOption);
	}

	static void RegisterScenes()
	{
		PlayerLoop.RegisterScene("loading", () => Root<Loading>("Loading"));
		PlayerLoop.RegisterScene("Login", () => Root<LoginManager>("LoginManager").m_IsOnline = true);
		PlayerLoop.RegisterScene("main", () =>
		{
			// The managers come first: MenuMain's Awake opens their message boxes and sub-scenes (the project runs
			// them early).
			CardPopupContent(Root<MsgBoxManager>("MsgBoxManager"));
			Root<SubSceneManager>("SubSceneManager");
			MainSWFManager swf = Root<MainSWFManager>("MainSWFManager");
			MenuMain menu = Root<MenuMain>("MenuMain");
			// The anchor that the sub-scenes load into, holding the main pages' root (the tutorial attaches to it and
			// looks there for the sub-scene that its step is on): plain objects, where a sub-scene not loaded is not found.
			menu.AnchorTrans = new GameObject("Anchor").AddComponent<UIAnchor>().transform;
			menu.MainSceneRootTrans = new GameObject("MainSceneRoot").transform;
			menu.MainSceneRootTrans.parent = menu.AnchorTrans;
			OptionPopupContent(menu.OptionPopup);
			// The HUD's labels follow the account: the updater that PlayerAssetMgr refreshes.
			Transform top = menu.MainTopUserInfo.transform;
			PlayerAssetUpdater hud = new GameObject("PlayerAssetUpdater").AddComponent<PlayerAssetUpdater>();
			hud.transform.parent = top;
			hud.m_GoldLabel = top.Find("LabelCoin").GetComponent<UILabel>();
			hud.m_CashLabel = top.Find("LabelItem").GetComponent<UILabel>();
			hud.m_STLabel = top.Find("LabelST").GetComponent<UILabel>();
			hud.m_LPLabel = top.Find("LabelLP").GetComponent<UILabel>();
			hud.m_LevelLabel = top.Find("LabelRank").GetComponent<UILabel>();
			// The BATTLE page's lists: a child of gameList per content, named after it, with its GameList, hidden until
			// the page opens it.
			for (eCONTENT content = 0; content < eCONTENT.MAX; content++)
			{
				GameObject list = menu.gameList.transform.Find(content.ToString()).gameObject;
				list.AddComponent("GameList" + content);
				list.SetActive(false);
			}
			ColosseumContent(menu.gameList.transform.Find("COLOSSEUM").GetComponent<GameListCOLOSSEUM>());
			LeagueListContent(menu.gameList.transform.Find("NORMAL").GetComponent<GameList>());
			// The new-league clip moves the normal list.
			swf.m_MC_NewLeague.m_ParentNormal = menu.gameList.transform.Find("NORMAL").GetComponent<GameListNORMAL>();
			// The colosseum's round flag of each kind (eCOLOSSEUM), a picture while it is up.
			for (eCOLOSSEUM flag = 0; flag < eCOLOSSEUM.MAX; flag++)
				menu.gameList.transform.Find("COLOSSEUM/GameListObject/ParentBattleInfo/GroupFlag/" + flag).gameObject.AddComponent<UISprite>();
		});
		PlayerLoop.RegisterScene("Battle", BuildBattleScene);
		// Each sub-scene of SubSceneManager: a root holding its SubScene_* component.
		var subScenes = new Dictionary<string, Type>
		{
			{ "mail", typeof(SubScene_Mail) }, { "collection", typeof(SubScene_Collection) },
			{ "transfer_market", typeof(SubScene_TransferMarket) }, { "friend", typeof(SubScene_Friend) },
			{ "profile", typeof(SubScene_Profile) }, { "sponsor", typeof(SubScene_Sponsor) },
			{ "management", typeof(SubScene_Management) }, { "management_selection", typeof(SubScene_ManagementSelection) },
			{ "allstar", typeof(SubScene_AllStar) },
			{ "Gacha", typeof(SubScene_Gacha) }, { "team_preview", typeof(SubScene_TeamPreview) },
			{ "purchase_package", typeof(SubScene_PurchasePackage) }, { "pvp", typeof(SubScene_PVP) },
		};
		PlayerLoop.RegisterScene("CardManage", BuildCardManageScene);
		foreach (var scene in subScenes)
			PlayerLoop.RegisterScene(scene.Key, () =>
			{
				GameObject root = PlayerLoop.CreatePlaceholder(scene.Value.Name);
				if (SubSceneContent.TryGetValue(scene.Key, out Action<Transform> content))
					content(root.transform);
				root.AddComponent(scene.Value);
			});
		RegisterGachaScenes();
		// The SDK sample scenes: the hub sample's first scene (its singletons) and later ones, and each other
		// sample's script on the scene's camera (the plugins answer the samples at "Main Camera").
		PlayerLoop.RegisterScene("HubSample", () =>
		{
			GameObject hub = PlayerLoop.CreatePlaceholder("HubManager");
			hub.AddComponent<DebugWindow>();
			hub.AddComponent<ProgressView>();
			hub.AddComponent<HubManager>();
		});
		var samples = new Dictionary<string, Type>
		{
			{ "InAppSample", typeof(InAppSampleScript) }, { "PushSample", typeof(PushSampleScripts) },
			{ "OfferwallSample", typeof(OfferwallSampleScripts) }, { "MercurySample", typeof(MercurySample) },
			{ "ActiveUserSample", typeof(ActiveUserSampleScript) }, { "ChartboostSample", typeof(DRATADEXChartboostScript) },
		};
		foreach (var sample in samples)
			PlayerLoop.RegisterScene(sample.Key, () => PlayerLoop.CreatePlaceholder("Main Camera").AddComponent(sample.Value));
		PlayerLoop.RegisterScene("TitleGuestScene", () => Root<TitleGuest>("TitleGuest"));
		PlayerLoop.RegisterScene("TitleUserScene", () => Root<TitleUser>("TitleUser"));
		PlayerLoop.RegisterScene("GameScene", () => Root<Game>("Game"));
		PlayerLoop.RegisterScene("RequestScene", () => Root<Request>("Request"));
		PlayerLoop.RegisterScene("ShowDialogScene", () => Root<ShowDialog>("ShowDialog"));
		PlayerLoop.RegisterScene("SocialScene", () => Root<Social>("Social"));
	}
}
