using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class JobTests
{
	// J01: the boot scene downloaded the patch from the CDN and loaded the master data from its bundles.
	[Fact]
	public void BootLoadsTheMasterDataFromThePatch()
	{
		Assert.Equal(1f, PlayerPrefs.GetFloat(UpdatePatchManager.c_strSavePatchVersion));
		Character kai = SingletonBehaviour<DBManager>.Instance.GetCharacter(10101);
		Assert.Equal("카이", SingletonBehaviour<DBManager>.Instance.GetText(kai.Ch_Name_ID));
		Assert.Equal(eChElement.fire, kai.Ch_Element);
		Assert.Equal(192, kai.Ch_MaxPOW);
		Assert.Equal("함께할 팀을 고르세요", SingletonBehaviour<DBManager>.Instance.GetText("ui_tutorial_select_title"));
	}

	// J01: each text id that the game's code names as a literal (one given to GetText, or one of the UI's "ui_" ids)
	// is in the texts that the boot loads (Texts, and UpdateTexts of the patch scene), in each language column of
	// its table.
	[Fact]
	public void EveryTextIdTheCodeNamesIsInTheTexts()
	{
		string db = GameServerStandIn.MasterData.FindDefaultDir();
		var complete = new[] { "Texts", "UpdateTexts" }.SelectMany(table =>
		{
			XElement[] rows = XDocument.Load(Path.Combine(db, table + ".xml")).Root.Elements().ToArray();
			string[] columns = rows.SelectMany(row => row.Attributes()).Select(a => a.Name.LocalName).Distinct().ToArray();
			return rows.Where(row => columns.All(c => !string.IsNullOrEmpty((string)row.Attribute(c)))).Select(row => (string)row.Attribute("Text_ID"));
		}).ToHashSet();
		string code = string.Concat(Directory.GetFiles(Path.Combine(db, "..", ".."), "*.cs", SearchOption.AllDirectories).Select(File.ReadAllText));
		// The code without its comments (a literal read as one token, so that "//" in it starts none).
		code = Regex.Replace(code, @"//[^\n]*|/\*.*?\*/|@""(?:[^""]|"""")*""|""(?:\\.|[^""\\\n])*""|'(?:\\.|[^'\\])+'",
			m => m.Value.StartsWith("/") ? " " : m.Value, RegexOptions.Singleline);
		string[] ids = Regex.Matches(code, @"""(ui_\w*[^\W_])""|GetText\s*\(\s*""(\w+)""\s*\)").Select(m => m.Groups[1].Value + m.Groups[2].Value).Distinct().ToArray();
		Assert.Contains("ui_trade_action", ids);
		Assert.Empty(ids.Where(id => !complete.Contains(id)));
	}

	// J03, J04, J06: a new guest logs in, gets the nickname prompt, refuses an empty name and one of 1 or 9
	// characters (the prompt says 2-8), sets one and reaches the main scene; a resume refreshes the stamina from
	// the server; logging in again keeps the nickname.
	[Fact]
	public void NewGuestLogsInAndSetsANickname()
	{
		GameFixture.NewAccount();
		LoginManager login = UnityEngine.Object.FindObjectOfType<LoginManager>();
		login.SendMessage("OnClickGuest");
		// The hub asks to confirm a guest only when this device makes its first one.
		GameFixture.Until(() => login.m_hubBtnBox.m_TitleLabel.text != "" || login.m_InputBox.m_TitleLabel.text != "");
		if (login.m_InputBox.m_TitleLabel.text == "")
			login.m_hubBtnBox.SendMessage("OnClick1stBtn");
		GameFixture.Until(() => login.m_InputBox.m_TitleLabel.text != "");

		PlayerAssetManager asset = SingletonBehaviour<PlayerAssetManager>.Instance;
		Assert.Equal("", asset.NickName);
		Assert.Equal(0, asset.AssetInfo.Tutorial);
		Assert.Empty(Singleton<Inventory>.Instance.Cards);

		login.m_InputBox.SendMessage("OnClickYesBtn");
		Assert.True(login.m_ErrorBox.gameObject.activeSelf);
		login.m_ErrorBox.SendMessage("OnClickYesBtn");
		GameFixture.Until(() => login.m_InputBox.gameObject.activeSelf);
		foreach (string wrong in new[] { "a", "abcdefghi" })
		{
			login.m_NickNameInput.Type(wrong);
			login.m_InputBox.SendMessage("OnClickYesBtn");
			GameFixture.Until(() => login.m_2BtnBox.gameObject.activeSelf && login.m_2BtnBox.m_TitleLabel.text != "");
			login.m_2BtnBox.SendMessage("OnClick1stBtn");
			GameFixture.Until(() => login.m_ErrorBox.gameObject.activeSelf);
			Assert.Equal(SingletonBehaviour<DBManager>.Instance.GetText("ui_nickname_error2"), login.m_ErrorBox.m_DescLabel.text);
			login.m_ErrorBox.SendMessage("OnClickYesBtn");
			GameFixture.Until(() => login.m_InputBox.gameObject.activeSelf);
		}

		string name = "t" + new System.Random().Next(1000000);
		login.m_NickNameInput.Type(name);
		login.m_InputBox.SendMessage("OnClickYesBtn");
		GameFixture.Until(() => login.m_2BtnBox.gameObject.activeSelf && login.m_2BtnBox.m_TitleLabel.text != "");
		login.m_2BtnBox.SendMessage("OnClick1stBtn");
		GameFixture.Until(() => Application.loadedLevelName == "main");
		Assert.Equal(name, asset.NickName);

		// J06: back from a pause, the client asks the server for its stamina and spirit again.
		asset.AssetInfo.Stamina = 3;
		PlayerLoop.Pause(true);
		PlayerLoop.Pause(false);
		GameFixture.Until(() => asset.ST == asset.AssetInfo.MaxStamina);

		SingletonBehaviour<NetworkManager>.Instance.Initialize();
		asset.AssetInfo.NickName = new byte[0];
		SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.LOGIN);
		LoginManager first = login;
		GameFixture.Until(() => (login = UnityEngine.Object.FindObjectOfType<LoginManager>()) != null && login != first);
		float shown = Time.time;
		GameFixture.Until(() => Time.time > shown + 3f);
		login.SendMessage("OnClickGuest");
		GameFixture.Until(() => Application.loadedLevelName == "main");
		Assert.Equal(name, asset.NickName);
	}
}
