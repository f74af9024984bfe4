// Stand-in for the Java side of the publisher SDK's Android plugins (billing, push, ads) that the game's
// DRATADEX*Plugin wrappers reach through AndroidJavaObject; not the SDK. Answers go, as UnitySendMessage would,
// next frame to the GameObject named by the wrapper. Billing reports "not paid" unless a test sets BillingPays;
// the licence check always refuses. Push and ads log what they do (Debug.Log) while the caller has turned their
// log on.
using System.Collections.Generic;
using UnityEngine;

public static class DRATADEXStandIns
{
	/// <summary>Only a test's own call sets this: purchases then succeed. Otherwise each purchase fails.</summary>
	public static bool BillingPays;
	/// <summary>The local pushes registered and not unregistered: the arguments of each registerLocalpush call.</summary>
	public static readonly List<object[]> LocalPushes = new List<object[]>();

	const string Version = "1.0.0";
	const int GooglePlayBilling = 15;
	const int MAX_SUCCESS_STATE_VALUE = 39;
	const int CB_LOAD_FAILED = 4;
	private static int s_LastOrder;
	private static Dictionary<string, int> s_PushSettings;
	private static string s_AdsObject, s_AdsMethod;
	private static bool s_AdsEnabled = true;
	private static readonly HashSet<AndroidJavaObject> s_Logged = new HashSet<AndroidJavaObject>();

	public static void Register()
	{
		AndroidJavaObject.Register("com.galrarex.module.inapp.unityplugin.InAppUnityPlugin", Billing);
		AndroidJavaObject.Register("com.galrarex.module.push.unityplugin.PushUnityPlugin", Push);
		AndroidJavaObject.Register("com.galrarex.cpi.chartboost.plugin.ChartboostUnityPlugin", Ads);
	}

	/// <summary>InAppUnityPlugin(activity, gameObjectName): answers through the wrapper's setXxx and sendCallback methods.</summary>
	private static object Billing(AndroidJavaObject self, string method, object[] args)
	{
		string target = (string)self.ConstructorArgs[1];
		switch (method)
		{
			case "iapSelectTarget":
				Send(target, "setTARGETING_SUCCESS", GooglePlayBilling.ToString());
				break;
			case "iapInitialize":
				// The store's item list: id, formatted price, title, description for each product id.
				List<string> items = new List<string>();
				foreach (string pid in (string[])args[1])
					items.Add(pid + "\t\t" + pid + "\t");
				Send(target, "setOrderKey", "order" + ++s_LastOrder, "setStateValue", string.Join("\t", items), "sendCallback", "GET_ITEM_LIST");
				return 0;
			case "iapBuyItem":
				string product = "" + args[0], orderKey = "" + args[3];
				string[] state = { "-1", "0", "not paid" };   // BUY_FAILED: error code, error value, message
				if (BillingPays)
				{
					// BUY_SUCCESS: market number, market name, ... receipt (35) and signature (36).
					state = new string[MAX_SUCCESS_STATE_VALUE];
					for (int i = 0; i < state.Length; i++)
						state[i] = string.Empty;
					state[0] = GooglePlayBilling.ToString();
					state[1] = "GooglePlay";
					state[35] = "{\"orderId\":\"" + orderKey + "\",\"productId\":\"" + product + "\"}";
					state[36] = "unsigned";
				}
				Send(target, "setPid", product, "setQuantity", "" + args[1], "setUid", "" + args[2], "setOrderKey", orderKey,
					"setStateValue", string.Join("\t", state), "sendCallback", BillingPays ? "BUY_SUCCESS" : "BUY_FAILED");
				break;
			case "iapAuthorizeLicense":
				Send(target, "setAUTHORIZE_LICENSE_FAILED", "licence not granted");
				break;
			case "iapRequestBalance":
				return 0;
			case "getVersion":
				return Version;
		}
		return null;
	}

	/// <summary>
	/// PushUnityPlugin(activity): keeps the settings across starts, as the plugin's own preferences do (file
	/// push.json in the app's files), and the registered local pushes; no push is delivered.
	/// </summary>
	private static object Push(AndroidJavaObject self, string method, object[] args)
	{
		string file = System.IO.Path.Combine(Application.persistentDataPath, "push.json");
		s_PushSettings ??= System.IO.File.Exists(file)
			? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, int>>(System.IO.File.ReadAllText(file)) : new Dictionary<string, int>();
		switch (method)
		{
			case "setPush":
			case "setSound":
			case "setVib":
				s_PushSettings[method.Substring(3)] = (int)args[0];
				System.IO.Directory.CreateDirectory(Application.persistentDataPath);
				System.IO.File.WriteAllText(file, System.Text.Json.JsonSerializer.Serialize(s_PushSettings));
				break;
			case "getPush":
			case "getSound":
			case "getVib":
				int value;
				return s_PushSettings.TryGetValue(method.Substring(3), out value) ? value : 1;   // DEFAULT_TRUE
			case "registerLocalpush":
			case "unRegisterLocalpush":
				LocalPushes.RemoveAll(p => Equals(p[0], args[0]));
				if (method == "registerLocalpush")
					LocalPushes.Add(args);
				Log(self, "local pushes: " + (LocalPushes.Count == 0 ? "none" : string.Join(", ", LocalPushes.ConvertAll(p => p[0] + " " + p[1]))));
				break;
			case "setLogged":
				SetLogged(self, (bool)args[0]);
				break;
			case "getVersion":
				return Version;
		}
		return null;
	}

	/// <summary>ChartboostUnityPlugin(activity): no ad is ever loaded, so load and show report CB_LOAD_FAILED while
	/// ads are enabled; disabled, they ask for nothing.</summary>
	private static object Ads(AndroidJavaObject self, string method, object[] args)
	{
		switch (method)
		{
			case "setNotifier":
				s_AdsObject = (string)args[0];
				s_AdsMethod = (string)args[1];
				break;
			case "setEnable":
				s_AdsEnabled = (bool)args[0];
				Log(self, "ads " + (s_AdsEnabled ? "enabled" : "disabled"));
				break;
			case "loadInterstitial":
			case "showInterstitial":
				Log(self, method + (s_AdsEnabled ? ": no ad" : ": ads disabled"));
				if (s_AdsObject != null && s_AdsEnabled)
					Send(s_AdsObject, s_AdsMethod, CB_LOAD_FAILED.ToString());
				break;
			case "setLog":
				SetLogged(self, (bool)args[0]);
				break;
			case "getVersion":
				return 1;
		}
		return null;
	}

	private static void SetLogged(AndroidJavaObject plugin, bool logged)
	{
		if (logged)
			s_Logged.Add(plugin);
		else
			s_Logged.Remove(plugin);
	}

	private static void Log(AndroidJavaObject plugin, string text)
	{
		if (s_Logged.Contains(plugin))
			Debug.Log(plugin.ClassName.Substring(plugin.ClassName.LastIndexOf('.') + 1) + ": " + text);
	}

	/// <summary>Next frame, sends each (method, value) pair in turn to the active GameObject of that name.</summary>
	internal static void Send(string objectName, params string[] methodsAndValues)
	{
		PlayerLoop.Post(() =>
		{
			GameObject target = GameObject.Find(objectName);
			for (int i = 0; target != null && i < methodsAndValues.Length; i += 2)
				target.SendMessage(methodsAndValues[i], methodsAndValues[i + 1]);
		});
	}

	/// <summary>Calls a callback interface's method on an object of the game's (the interfaces live in its assembly).</summary>
	internal static void Invoke(object callback, string interfaceName, string method, object argument)
	{
		callback.GetType().GetInterface(interfaceName).GetMethod(method).Invoke(callback, new object[] { argument });
	}
}
