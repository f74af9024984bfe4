/*
 * Holds the player's sound, push, vibration, speech-bubble, language and server settings and
 * persists them in PlayerPrefs. On/off options are saved as strings that IsOn reads back, while
 * language and server are saved as enum integers. Initialize must run InitializeLang before the
 * sound setup, because the first-run voice default depends on Language, and it ends by replacing
 * the saved push setting with the state reported by the push manager. Language and server fall
 * back to detected or fixed defaults when nothing has been saved.
 */
using UnityEngine;

public class OptionManager : Singleton<OptionManager>
{
	const string c_CommunityURL = "http://community.example/home";
	const string c_CommunityURL_global = "https://community.example/global";
	const string c_CommunityURL_global_cn = "https://community.example/global-cn";

	const string c_DontShowPopupLastSee = "MentPopupLastSee";
	const string c_SaveBGMOn = "OptionBgm";
	const string c_SaveEffOn = "OptionEff";
	const string c_SaveMentOn = "OptionMent";
	const string c_SavePushOn = "OptionPush";
    const string c_SaveVibration = "OptionVibration";
    const string c_SaveSpeechBubble = "OptionSpeechBubble";
    const string c_SaveLang = "OptionLang";
	const string c_SaveServer = "OptionServer";
	const string c_SaveOn = "on";
	const string c_SaveOff = "off";
	const string c_SaveFirstLogin = "FirstLogin";

	public bool SndBGMOn { get; set; }
	public bool SndEffOn { get; set; }
	
	bool m_bSndMentOn;
	/// <summary>
	/// Setting this also switches voice playback in the sound manager, so every assignment,
	/// including the one made at start-up, takes effect at once.
	/// </summary>
	public bool SndMentOn { get { return m_bSndMentOn; } set { m_bSndMentOn = value; CSoundManager.Instance.MentSoundOnOff(SndMentOn); } }

	public bool SandBox { get; set; }		// 샌드박스 통신 사용
	public bool PushOn { get; set; }        // 푸시      
	public bool Vibration { get; set; }     // 진동
	public bool SpeechBubble { get; set; }  // 말풍선 연출
	public eLanguage Language { get; set; }	// 언어
	public eServer Server { get; set; }     // 서버 (국내, 해외, 개발자)
	public int SpecServer { get; set; } // 런타임에서만 바뀌는 서버정보 (ex: TEST_ONLY_SERVER)
	/// <summary>
	/// Both global variants count, so GetCommunityURL treats the dev global server like the live
	/// one.
	/// </summary>
	public bool IsGlobalServer { get { return (Server == eServer.live_global || Server == eServer.dev_global) ? true : false; } }

	public string InquireAddress;

	public bool IsDontShowMentSoundPopupLastSee { 
		// Stored as an integer flag; a key that was never written reads as 0 and so as false.
		get { return (PlayerPrefs.GetInt(c_DontShowPopupLastSee) == 1) ? true : false;}
		set { int nValue = (value == true) ? 1 : 0; PlayerPrefs.SetInt(c_DontShowPopupLastSee, nValue); }
	}

	public string GetCommunityURL() {
		if(IsGlobalServer) {
			// Uses KnownLanguage rather than Language so that an xu setting is first resolved to
			// the detected language before picking the _cn address.
			if(KnownLanguage == eLanguage.zh_TW) { return c_CommunityURL_global_cn; }
			return c_CommunityURL_global;
		}
		return c_CommunityURL;
	}

	// 해외 계정 언어 Detection
	public eLanguage DefaultLanguage {
		get {
			eLanguage eResult = eLanguage.en;
			SystemLanguage eSysLang = Application.systemLanguage;

			// 안드로이드 중국어 로케일 조사
			AndroidJavaClass localeJavaClass	= new AndroidJavaClass("java/util/Locale");
			AndroidJavaObject localeJavaObject	= localeJavaClass.CallStatic<AndroidJavaObject>("getDefault");
			string strLocaleStr					= localeJavaObject.Call<string>("toString");

			switch(eSysLang) {
				case SystemLanguage.Korean:		eResult = eLanguage.ko; break;
				
				case SystemLanguage.English:	eResult = eLanguage.en; break;
				
				case SystemLanguage.French:		eResult = eLanguage.fr; break;
				
				case SystemLanguage.German:		eResult = eLanguage.de; break;

				// Chinese is split by the Android default locale string: zh_CN and zh_TW map
				// directly, a missing locale falls back to zh_CN, and any other Chinese locale
				// keeps the English default.
				case SystemLanguage.Chinese:
					if(strLocaleStr != null) {
						if(strLocaleStr.Equals("zh_CN")) { eResult = eLanguage.zh_CN; }
						else if(strLocaleStr.Equals("zh_TW")) { eResult = eLanguage.zh_TW; }
					}
					else { eResult = eLanguage.zh_CN; }
					break;

				// For other system languages the locale prefix decides, and anything unmatched
				// stays English.
				default:		// 알 수 없는 언어의 경우
					if(strLocaleStr == null) { break; }
					if(strLocaleStr.StartsWith("ko")) { eResult = eLanguage.ko; }
					else if(strLocaleStr.StartsWith("en")) { eResult = eLanguage.en; }
					else if(strLocaleStr.StartsWith("fr")) { eResult = eLanguage.fr; }
					else if(strLocaleStr.StartsWith("de")) { eResult = eLanguage.de; }
					else if(strLocaleStr.Equals("zh_CN")) { eResult = eLanguage.zh_CN; }
					else if(strLocaleStr.Equals("zh_TW")) { eResult = eLanguage.zh_TW; }
					break;
			}
			
			return eResult;
		}
	}

	// 현재 언어 설정이 xu(마유지역)으로 잡혀있을 때 마유지역에 뿌려질 언어 체크를 위함
	public eLanguage KnownLanguage {
		get {
			// Only xu is replaced; every other setting is returned as saved.
			if(Language != eLanguage.xu) { return Language; }
			
			return DefaultLanguage;
		}
	}

	// 국내 계정 서버 Detection
	public eServer DefaultServer { get { return eServer.live_ko; } }

	public bool IsLanguageSaved() {
		if(PlayerPrefs.GetInt(c_SaveLang , -1 ) == -1) {
			return false;
		} else {
			return true;
		}
	}
	public bool IsServerSaved() {
		// A runtime server value of 0 or more counts as saved even if PlayerPrefs holds nothing.
		if( SpecServer >= 0 ) // 실행타임에만 사용되는 서버 설정은 무조건 저장되어있는 것이다. 
		{
			return true;
		}
		if(PlayerPrefs.GetInt(c_SaveServer, -1) == -1) {
			return false;
		} else {
			return true;
		}
	}

	public void InitializeLang() {
		Language = (eLanguage)PlayerPrefs.GetInt(c_SaveLang, (int)DefaultLanguage);

		// A language that fell back to the default is written back only when the first-login flag
		// is set, so from then on it is stored.
		if (Language == DefaultLanguage && PlayerPrefs.GetInt(c_SaveFirstLogin, 0) != 0) 
		{
			SaveLanguageValue(Language);
		}
	}

	public void InitializeSoundMent() {
		string strSoundDefaultValue = "-";
		string strSave = PlayerPrefs.GetString(c_SaveMentOn, strSoundDefaultValue);
		// The dash marks a missing key; on first load the voice option defaults to on for Korean
		// and off otherwise, and that choice is saved.
		if( strSave.Equals(strSoundDefaultValue) )
		{ // 최초 로딩에선 다국어에 따라서 사운드 기본 설정을 다르게 해준다. 
			strSave = GetSave( (Language==eLanguage.ko) );
			PlayerPrefs.SetString(c_SaveMentOn, strSave);
		}
		SndMentOn = IsOn(strSave);
	}

	public void InitializeServer() {
		Server = (eServer)PlayerPrefs.GetInt(c_SaveServer, (int)DefaultServer);

		// Mirrors InitializeLang: the default server is persisted only once the first-login flag
		// is set.
		if (Server == DefaultServer && PlayerPrefs.GetInt(c_SaveFirstLogin, 0) != 0) 
		{
			SaveServerValue(Server);
		}
	}

	public void Initialize() {
		InitializeLang();
		InitializeServer();

		InitializeSound();

		PushOn = IsOn(PlayerPrefs.GetString(c_SavePushOn));
        Vibration = IsOn(PlayerPrefs.GetString(c_SaveVibration));
        SpeechBubble = IsOn(PlayerPrefs.GetString(c_SaveSpeechBubble));

        // 빌드되어있는 푸시 설정 값을 pref 에 저장된 값보다 우선시하도록
        bool bPushState = DRATADEXPushManager.Instance.GetOnOffState();
        // The push state from DRATADEXPushManager overwrites whatever was saved for push.
        PlayerPrefs.SetString(c_SavePushOn, GetSave(bPushState));
        PushOn = IsOn(PlayerPrefs.GetString(c_SavePushOn));
	}

    public void InitializeSound() {
        SndBGMOn = IsOn(PlayerPrefs.GetString(c_SaveBGMOn));
        SndEffOn = IsOn(PlayerPrefs.GetString(c_SaveEffOn));
		
        InitializeSoundMent();
    }

	bool IsOn(string strSave) {
		// An empty string, which GetString returns for an unset key, counts as on, so options
		// never saved start enabled.
		if(strSave == string.Empty) { return true; }
		else { return strSave.Equals(c_SaveOn); }
	}

	string GetSave(bool bOn) { return (bOn == true)? c_SaveOn : c_SaveOff; }

	public void SetOptionData() {
		InquireAddress = DBManager.Instance.GetText(string.Empty);
	}
	
	public void SaveOptionValue(eOPTION opt, bool bOn) {
		string keyName = GetOptionSave(opt);
		PlayerPrefs.SetString(keyName, GetSave(bOn));
	}
	
	string GetOptionSave(eOPTION opt) {
		switch(opt) {
			case eOPTION.BGM:			return c_SaveBGMOn;
			case eOPTION.EFF:			return c_SaveEffOn;
			case eOPTION.MENT:			return c_SaveMentOn;
			case eOPTION.PUSH:			return c_SavePushOn;
		    case eOPTION.VIBRATION:     return c_SaveVibration;
		    case eOPTION.SPEECHBUBBLE:  return c_SaveSpeechBubble;
        }
		
		return string.Empty;
	}
	
	public void OpenUserAgreeTerms() {
	}
	
	public void SaveLanguageValue(eLanguage opt)
	{
		if(opt != Language) { Language = opt; }

		PlayerPrefs.SetInt(c_SaveLang, (int)opt);
		// Broadcasts OnLocalize through UIRoot so listening UI elements can refresh their text
		// after the change.
		UIRoot.Broadcast("OnLocalize");
	}

	public void SaveServerValue(eServer opt) {
		if(opt != Server) { Server = opt; }

		Debug.Log ("SaveServerValue " + opt);

		PlayerPrefs.SetInt(c_SaveServer, (int)opt);
	}
}
