using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The SDK's sample screens (S1-S7), each run from its scene as the Player starts it; the buttons are pressed as
// the player's `gui` command presses them, and the answers are read where the sample shows them.
[Collection("game")]
public class SampleTests
{
	static void Press(string button)
	{
		GUI.Press(button);
		GameFixture.Wait(0.1f);
	}

	// Loads the sample's scene beside the game's, presses the buttons and removes the sample; returns its log.
	static string RunSample(string scene, params string[] buttons)
	{
		TextWriter error = Console.Error;
		var log = new StringWriter();
		Console.SetError(log);
		try
		{
			Application.LoadLevelAdditive(scene);
			GameFixture.Wait(0.2f);
			foreach (string button in buttons)
				Press(button);
		}
		finally
		{
			Console.SetError(error);
			UnityEngine.Object.Destroy(GameObject.Find("Main Camera"));
			GameFixture.Wait(0.1f);
		}
		return log.ToString();
	}

	// S1: the hub sample finds the device unregistered, makes a guest, binds it to a new account, logs out and in
	// again, and asks for the account's info on its request screen.
	[Fact]
	public void HubSampleBindsAGuestAndRequests()
	{
		string hubFile = Path.Combine(Application.persistentDataPath, "hub.json");
		string kept = File.Exists(hubFile) ? File.ReadAllText(hubFile) : "{\"last\":100000000,\"device\":null,\"guests\":[]}";
		string guest = PlayerPrefs.GetString("guestuid", "");
		File.WriteAllText(hubFile, Regex.Replace(kept, "\"device\":\"\\d+\"", "\"device\":null"));
		PlayerPrefs.SetString("guestuid", "");
		try
		{
			Application.LoadLevel("HubSample");
			GameFixture.Until(() => Application.loadedLevelName == "TitleGuestScene");
			Press("Guest Create");
			HubManager hub = HubManager.Instance;
			Assert.True(hub.loggedin && hub.IsGuest());
			Assert.Contains("GUEST_ID : " + PlayerPrefs.GetString("guestuid"), DebugWindow.debugString);
			Press("Acquire Uid");
			Press("Guest Bind");
			GameFixture.Until(() => Application.loadedLevelName == "TitleUserScene");
			Assert.False(hub.IsGuest());
			Assert.Equal("KR", hub.country);
			Press("Logout");
			Assert.False(hub.loggedin);
			Press("Login");
			Assert.True(hub.loggedin);

			Press("Play Game");
			Press("Async Request");
			Assert.Equal("RequestScene", Application.loadedLevelName);
			Press("My Info");
			Press("Request");
			Assert.StartsWith("{\"error_code\":0,\"uid\":\"" + hub.uid + "\"", DebugWindow.debugString);
		}
		finally
		{
			if (HubManager.Instance != null)
				UnityEngine.Object.Destroy(HubManager.Instance.gameObject);
			File.WriteAllText(hubFile, kept);
			DRATADEXHub2Plugin.DRATADEXHub.plugin.Initialize();
			PlayerPrefs.SetString("guestuid", guest);
			GameFixture.ToTitle();
		}
	}

	// S2: the billing sample's target is the store, the licence is refused, the store lists the items and the
	// purchase is not paid.
	[Fact]
	public void InAppSampleIsRefusedLicenceAndPayment()
	{
		string log = RunSample("InAppSample", "SelectTarget", "AuthorizeLicense", "initialize", "iapStoreStart", "iapBuyItem");
		Assert.Contains("TARGETING_SUCCESS 15", log);
		Assert.Contains("AUTHORIZE_LICENSE_FAILED licence not granted", log);
		Assert.Contains("pid      : c", log);
		Assert.Contains("BUY_FAILED", log);
		Assert.Contains("stateValue errorMsg : not paid", log);
		Assert.DoesNotContain("BUY_SUCCESS", log);
	}

	// S3: the push sample's local push is kept, then dropped.
	[Fact]
	public void PushSampleRegistersAndUnregistersALocalPush()
	{
		var kept = DRATADEXStandIns.LocalPushes.ToList();
		try
		{
			string log = RunSample("PushSample", "registerLocalpush", "unRegisterLocalpush");
			Assert.Contains("local pushes: 1 I'mTitle", log);
			Assert.Contains("local pushes: none", log);
		}
		finally
		{
			DRATADEXStandIns.LocalPushes.Clear();
			DRATADEXStandIns.LocalPushes.AddRange(kept);
		}
	}

	// S4: the offerwall shows (and closes, having no offers) once initialized, and not after it is destroyed.
	[Fact]
	public void OfferwallSampleShowsUntilDestroyed()
	{
		string log = RunSample("OfferwallSample", "initialize", "show", "destroy", "show");
		Assert.Single(Regex.Matches(log, "onOfferwallCallback result : OFFERWALL_CLOSE -12"));
		Assert.Contains("Offerwall: show: not initialized", log);
	}

	// S5: notices and events, forced or not, each report that there is nothing to show.
	[Fact]
	public void MercurySampleHasNoNoticeOrEvent()
	{
		string log = RunSample("MercurySample", "Show Notice Button", "Forced Show Event Button");
		Assert.Equal(2, Regex.Matches(log, "Result : -10").Count);
	}

	// S6: the active-user sample gets the device id after its start, and the terms answer.
	[Fact]
	public void ActiveUserSampleGetsTheDeviceAndTheTerms()
	{
		string log = RunSample("ActiveUserSample", "showUserAgreeTerms()");
		Assert.Matches("ActiveUser DID : \\d+", log);
		Assert.Contains("UserAgreeCallback msg : 0", log);
	}

	// S7: enabled, the ad loads nothing; disabled, a show asks for nothing.
	[Fact]
	public void ChartboostSampleShowsNoAd()
	{
		string log = RunSample("ChartboostSample", "Load Chartboost", "Enable or Disable", "Show Chartboost", "Enable or Disable");
		Assert.Single(Regex.Matches(log, "ChartboostCallback message : CB_LOAD_FAILED"));
		Assert.Contains("ChartboostUnityPlugin: ads enabled", log);
	}
}
