/*
 * Runs the startup patch sequence. It reads an app-info XML that decides between a server-stop
 * notice, a new-app prompt, an OBB download, zip archive downloads, or a per-file patch list
 * check. It then downloads the listed asset files, loads the game XML data and opens the login
 * scene. Coroutines do the network and disk work and set completion flags that FixedUpdate polls,
 * clears and turns into the next stage, so each stage starts on the fixed tick after the previous
 * one ends. OBB version, zip count and patch version persist in PlayerPrefs, and most failures
 * show a notice whose confirm button retries that stage or quits.
 */
#pragma warning disable 0618

using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode;
using System.Linq;

public class UpdatePatchManager : MonoBehaviour
{
	const string UpdateURL = "http://cdn.patch-cdn.example/game19/soccerspirits";		
	
	const string ServicePath = "/Live";
	
	const string DeviceURL = "/Android";
	const string DownloadNotice = "ui_updatesys_download_ad";

	/// <summary>
	/// The parts are joined at compile time in the order base, device, service. Zip archive URLs in
	/// DownLoadZipFile leave out ServicePath.
	/// </summary>
	const string AppInfoURL = UpdateURL + DeviceURL + ServicePath + "/AppInfo.xml";
	const string UpdateInfoURL = UpdateURL + DeviceURL + ServicePath + "/UpdatePatchXml.xml";
	/// <summary>
	/// {0} is filled with the app version code and {1} with the plugin's APP_ID in DownLoadOBBFile.
	/// </summary>
	const string OBBFileURL = UpdateURL + DeviceURL + ServicePath + "/main.{0}.{1}.obb";
	/// <summary>
	/// {0} is the 1-based archive index, from 1 up to c_ZipFileCount.
	/// </summary>
	const string strZipFileName = "NewZipFiles_{0}.zip";
	
	/// <summary>
	/// FixedUpdate compares LocalVer with this threshold after an OBB download. Below it, the zip
	/// archives are fetched before the patch list.
	/// </summary>
	const float c_fZipFileVersion = 0.473f;
	/// <summary>
	/// m_ClientZipCount equal to this value means every archive has been unpacked.
	/// </summary>
	const int c_ZipFileCount = 10;

	const float c_fLogoShowTime = 2.5f;
	const float c_fWifiChkCycle = 1f;
	public const string c_strSaveAppVersion = "AppVer";
	public const string c_strSaveOBBVersion = "OBBVer";
	public const string c_strSaveZipCount   = "NewZipCount";

    public const string c_strSavePatchVersion = "patchver";
	/// <summary>
	/// Filled by CheckServerInfo with the newest server entry above LocalVer for each file name.
	/// UpdateNewAssetBundles consumes it and then clears it.
	/// </summary>
	public Dictionary<string, PatchFile> m_DicNewUpdateServerInfo;

	string m_ServerAppVersion = string.Empty;
	int m_ClientObbVersion;
	int m_ServerObbVersion;

	/// <summary>
	/// Highest archive index unpacked so far. It reads as 0 when the key was never saved, because
	/// PlayerPrefs.GetInt defaults to 0.
	/// </summary>
	int m_ClientZipCount; // save : zipfile count
	/// <summary>
	/// Archive number shown in the download progress text.
	/// </summary>
	int m_DownloadingZipFile;
	float LocalVer { get; set; }
	int LocalZipFile { get; set; }
	/// <summary>
	/// Count of patch files saved so far. UpdateInfo divides it by the dictionary size to get the
	/// progress percent.
	/// </summary>
	int UpdateCount { get; set; }

	/// <summary>
	/// Highest version among the patch files saved in this run. It is written back to PlayerPrefs
	/// only when the whole batch succeeds.
	/// </summary>
	float m_fMaxPatchVersion;

	/// <summary>
	/// Completion flags are set by coroutines and consumed once by FixedUpdate.
	/// </summary>
	bool m_bCompleteOBBFile;
	bool m_bCompleteServerXmlDownload;
	bool m_bCompleteUnZipFile;
	bool m_bCompleteNewUpdate;
	bool m_bStopSaveUnZip;
	/// <summary>
	/// True while DownLoadZipFile is held back waiting for unzips to catch up. FixedUpdate blinks
	/// the per-file slider during that time.
	/// </summary>
	bool m_bWaitUnZip;

	public GameObject m_LogoObject;
	float m_fLocalTime;
	float m_fWifiChkTime;
	bool m_EndLogoShow;

	public MsgBox2BtnBehaviour		m_MsgBoxYN;
	public MsgBoxYNBehaviour		m_MsgBoxNotice;
	public MsgBoxOptionSelect		m_MsgBoxOption;
	public UISlider 				m_SliderTotal;
	public UISlider 				m_SliderOneFile;
	public UILabel					m_SliderDesc;
	public UISprite					m_SprHeroin;
	public UILabel					m_LabelHeroin;
	public UIButtonMessage			m_BtnScreen;
	public GameObject 				m_WifiOn;
	public GameObject 				m_WifiOff;

	public TextAsset				m_PreLoadXMLText;
	public TextAsset				m_PreLoadXMLHeroin;
	public TextAsset				m_PreLoadXMLProhibit;
	public UILabel					m_DownloadNotice;

	/// <summary>
	/// Selects the character entry and the loading tip. (count % 30) + 1 keeps the tip index in
	/// 1..30.
	/// </summary>
	int m_nTouchCount;

    /// <summary>
    /// Returns 0 when no patch version has been saved yet.
    /// </summary>
    public static float LocalSavePatchVersion
    {
        get
        {
            return PlayerPrefs.GetFloat(c_strSavePatchVersion);
        }
    }

    /// <summary>
    /// The saved version's text is cut to at most three digits after the last '.'. For example,
    /// 0.47312 becomes "0.473" and 0.5 stays "0.5". Text with no '.' is returned whole.
    /// </summary>
    public static string SendLocalSavePatchVersion
    {
        get
        {
            string strPatchVer = LocalSavePatchVersion.ToString();
            int nIndex = strPatchVer.LastIndexOf(".");
            if (nIndex < 0)
            {
                return strPatchVer;
            }
            return strPatchVer.Substring(0, Math.Min(strPatchVer.Length, nIndex + 1 + 3)); // + 3 is minor 3 char
        }
    }
    

	void Awake()
	{

        Debug.Log("Application.targetFrameRate " + Application.targetFrameRate);
        Application.targetFrameRate = 60;

		// Set to false here, replacing the field's initializer of true, so XmlLoadCoroutine uses
		// LoadAllXml unless something changes it later.
		DontLoadPatchServerXml = false;
		m_fLocalTime	= 0;
		m_EndLogoShow	= false;

		m_bStopSaveUnZip = false;
		m_bWaitUnZip = false;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;	// Slow SD  잠금화면 방지
		m_DicNewUpdateServerInfo = new Dictionary<string, PatchFile>();
		m_bCompleteServerXmlDownload = false;
		m_bCompleteNewUpdate = false;

		// The preloaded text, character and prohibit tables must be in place before any GetText or
		// GetUpdateHeroinIndex call below and in Start.
		SingletonBehaviour<DBManager>.Instance.LoadUpdateSceneTextXML(m_PreLoadXMLText);
		SingletonBehaviour<DBManager>.Instance.LoadUpdateSceneHeroinXML(m_PreLoadXMLHeroin);
		SingletonBehaviour<DBManager>.Instance.LoadUpdateSceneProhibitXML(m_PreLoadXMLProhibit);
		Singleton<OptionManager>.Instance.InitializeLang();
		Singleton<OptionManager>.Instance.InitializeServer();
		Singleton<OptionManager>.Instance.InitializeSound();
		
		m_SliderTotal.sliderValue  = 0;
		m_SliderDesc.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_read");

		m_DownloadNotice.text       = string.Empty;
		m_ClientObbVersion          = PlayerPrefs.GetInt(c_strSaveOBBVersion);
		LocalVer                    = PlayerPrefs.GetFloat(c_strSavePatchVersion);
		m_ClientZipCount            = PlayerPrefs.GetInt(c_strSaveZipCount);

		// Starting the maximum at the local version means a patch run with nothing newer saves the
		// same version back.
		m_fMaxPatchVersion = LocalVer;


		AppBackButtonManager.Instance.Initialize();

		Debug.Log(Util.GetAppVersion());
		Debug.Log(Util.GetAppVersionCode());


	}

	void Start()
	{
		// m_nTouchCount is 0 here, so the first character entry and tip 1 are shown.
		Updateheroin heroin = SingletonBehaviour<DBManager>.Instance.GetUpdateHeroinIndex(m_nTouchCount);
		m_SprHeroin.spriteName = heroin.mc_illust_face;
		m_LabelHeroin.text = SingletonBehaviour<DBManager>.Instance.GetText(heroin.mc_script);

		m_GameTip.text = Singleton<ResourceManager>.Instance.GetLoadingTip((m_nTouchCount % 30) + 1);

		// 2BtnBehav
		m_MsgBoxYN.gameObject.SetActive(false);

		// YNBehav
		m_MsgBoxNotice.gameObject.SetActive(false);

		// 해킹 앱 감지 로직
		using (AndroidJavaClass unity_player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject current_activity = unity_player.GetStatic<AndroidJavaObject>("currentActivity");
			// When the activity's FindHackingApp returns true, only a quit notice is shown. The
			// return skips Init and the app info check, so no update stage ever starts.
			if (current_activity.Call<bool>("FindHackingApp") == true)
			{
				NoticePopup(
						delegate()
						{
							// 종료
							Application.Quit();
						},
						"ui_hacking_sensing_title",
						"ui_hacking_sensing",
						"ui_button_confirm");					
				return;
			}
		}

    // HUB 초기화
		SingletonBehaviour<DRATADEXChartboostManager>.Instance.Init();
		// 앱버전 체크
		StartServerAppInfoCheck();
	}

	//--------------------Wifi CallBack
	void OkMsgBoxAllFiles()
	{
		// Format arguments are the next archive number (saved count + 1), the total count and a
		// starting percent of 0.
		m_SliderDesc.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_compress_download"), (m_ClientZipCount+1),c_ZipFileCount, 0);
		StartCoroutine(DownLoadOBBFile());				
	}

	void OkMsgBoxOBBFiles()
	{		
		StartCoroutine(DownLoadOBBFile());
	}

	void StartServerAppInfoCheck()
	{
		m_SliderDesc.text   = SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_read");
		StartCoroutine(CheckServerAppInfo());
	}

	void StartServerInfoCheck()
	{
		m_SliderDesc.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_read");
		StartCoroutine(CheckServerInfo());		
	}

	void StartDownloadZipFiles()
	{
		m_SliderDesc.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_read");
		StartCoroutine(DownLoadZipFile());
	}

	void NoMsgBoxWifi()
	{
		Application.Quit();
	}

	/// <summary>
	/// Frame counters for Update and FixedUpdate, logged when GoLogin begins.
	/// </summary>
	int cntUpdate = 0;
	int cntFUpdate = 0;

	void Update()
	{
		cntUpdate++;
	}

	/// <summary>
	/// Time.deltaTime inside FixedUpdate returns the fixed step, so the logo and wifi timers
	/// advance per physics tick rather than per frame.
	/// </summary>
	void FixedUpdate()
	{
		cntFUpdate++;

		float deltaTime = Time.deltaTime;

		m_fLocalTime   += deltaTime;
		// The logo hides after 2.5 seconds, or sooner when LogoTouch sets the flag.
		if (m_fLocalTime > c_fLogoShowTime)
		{
			m_EndLogoShow = true;
		}
		m_LogoObject.SetActive(!m_EndLogoShow);

		// wifi show : off : release off
		m_fWifiChkTime += deltaTime;
		// The wifi indicator is refreshed roughly once per second, not every tick.
		if (m_fWifiChkTime > c_fWifiChkCycle)
		{
			m_fWifiChkTime = 0f;

			bool b = IsEnableWifi();
			m_WifiOn.SetActive(b);
			m_WifiOff.SetActive(!b);
		}

		// operation ---------------------
		if (m_bCompleteOBBFile)
		{
			// Each flag is cleared before its next stage starts, so that stage launches only once.
			m_bCompleteOBBFile = false;
			m_DownloadNotice.text = string.Empty;

			// 특정 버전 이하면 진행률을 위해 압축파일 다운
			if (LocalVer < c_fZipFileVersion)
			{
				StartCoroutine(DownLoadZipFile());
			}
			else
			{
				StartServerInfoCheck();
			}
		}

		if (m_bCompleteUnZipFile)
		{
			// Re-reads the saved patch version so CheckServerInfo compares against the stored
			// value rather than the one read at Awake.
			LocalVer = PlayerPrefs.GetFloat(c_strSavePatchVersion);
			m_fMaxPatchVersion = LocalVer;

			m_SliderTotal.sliderValue   = 1.0f;
			m_SliderOneFile.sliderValue = 1.0f;

			m_bCompleteUnZipFile      = false;
			m_DownloadNotice.text     = string.Empty;

			StartServerInfoCheck();
		}
		
		if (m_bCompleteServerXmlDownload)
		{
			m_bCompleteServerXmlDownload = false;
			m_SliderDesc.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_update"), 0);
			m_DownloadNotice.text     = string.Empty;
			StartCoroutine(UpdateNewAssetBundles());																			
		}

		if (m_bCompleteNewUpdate)
		{
			m_bCompleteNewUpdate = false;
			m_DownloadNotice.text     = string.Empty;
			StartCoroutine(XmlLoadCoroutine());
		}
		
		// While a download is running, the total slider follows its progress and the per-file
		// slider flips between 0 and 1 on alternate frames.
		if (m_OBBFileWWW != null && !m_OBBFileWWW.isDone)
        {
            m_SliderTotal.sliderValue   = m_OBBFileWWW.progress;
            m_SliderOneFile.sliderValue = (Time.frameCount % 2 == 0) ? 0 : 1;
            m_SliderDesc.text           = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_compress_action"), (int)(m_OBBFileWWW.progress * 100));
        }

		if (m_ZipFileWWW != null && !m_ZipFileWWW.isDone)
		{
			m_SliderTotal.sliderValue   = m_ZipFileWWW.progress;
			m_SliderOneFile.sliderValue = (Time.frameCount % 2 == 0) ? 0 : 1;
			m_SliderDesc.text           = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_compress_download"), m_DownloadingZipFile, c_ZipFileCount, (int)(m_ZipFileWWW.progress * 100));

		}

		if (m_bWaitUnZip)
		{
			m_SliderOneFile.sliderValue = (Time.frameCount % 2 == 0) ? 0 : 1;
		}
	}

	/// <summary>
	/// Waits briefly so the screen can draw, then fetches the app info. Its result picks one
	/// branch: server stop, new app, OBB prompt, zip prompt or patch list check.
	/// </summary>
	IEnumerator CheckServerAppInfo()
	{
		// 화면 대기할것
		yield return new WaitForSeconds(0.1f);

		Debug.Log("CheckServerAppInfo");
		
		string strServerAppVer	= string.Empty;
		int nServerStop			= 0;
		float fLocalTime		= 0f;
		float fTimeOut			= 3f;
		bool bTimeOut			= false;
		// The nocache value is the seconds elapsed since DateTime's minimum value, so each request
		// URL differs.
		string url = string.Format("{0}?nocache={1}", AppInfoURL, (DateTime.Now - new DateTime()).TotalSeconds);

		using (WWW AssetApp = new WWW(url))
		{
			// Accumulated frame time gives a 3-second timeout. A timeout shows a retry notice and
			// ends the coroutine. A reported error only exits the loop and is handled by the error
			// check that follows.
			while (!AssetApp.isDone)
			{
				fLocalTime += Time.deltaTime;
				if ( fLocalTime >= fTimeOut )
				{
					Debug.Log("WWW Time Out");
					NoticePopup(StartServerAppInfoCheck,"error_network_1_title", "error_network_1", "ui_ch_button_confirm");
					bTimeOut = true;
					yield return null;					
					break;
				}

				if (!string.IsNullOrEmpty(AssetApp.error))
				{
					break;
				}

				Debug.Log(fLocalTime);
				yield return null;
			}

			if ( bTimeOut )
			{
				AssetApp.Dispose();
				yield break;
			}

			// response
			yield return AssetApp;

			if (AssetApp.error != null)
			{
				Debug.Log(AssetApp.error);

				// 리트라이 팝업
				NoticePopup(StartServerAppInfoCheck,"error_network_1_title", "error_network_1", "ui_ch_button_confirm");

				AssetApp.Dispose();
				yield break;
			}

			using (Stream memStream = new MemoryStream(AssetApp.bytes))
			{
				XmlSerializer xs = new XmlSerializer(typeof(AppInfoFiles));
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.XmlResolver = null;
				AppInfoFiles dataList = (AppInfoFiles)xs.Deserialize(XmlReader.Create(memStream, settings));

				if (dataList != null)
				{
					// With several entries, the last one's values overwrite the earlier ones.
					foreach (AppInfoFile data in dataList.DataList)
					{
						strServerAppVer = data.AppVersion;
						m_ServerObbVersion = data.ObbVersion;
						nServerStop = data.ServerStop;
						// SpecServer takes the listed server only when SpecServerOnly is 1, and -1
						// otherwise.
						Singleton<OptionManager>.Instance.SpecServer = (data.SpecServerOnly == 1) ? data.SpecServer : -1;
						
					}
				}
			}

			// server stop : 팝업
			if ( nServerStop == 1 )
			{
				ShowServerStopPopup();
				yield break;
			}

			// Versions are compared as integers after removing the dots, so "1.2.3" becomes 123.
			int nLocalAppVersion   = int.Parse(DRATADEXHub2Plugin.DRATADEXHub.BUNDLE_VERSION.Replace(".", string.Empty)) ;
			int nServerAppVersion = int.Parse(strServerAppVer.Replace(".", string.Empty));

			if (nServerAppVersion > nLocalAppVersion)
			{
				// 기존 OBB 파일 삭제
				DeleteOBBFiles();

				ShowNewAppPopup();
				yield break;
			}

			// check OBB File Download or Not - DownLoad Returm
			bool bDownLoadObb = false;
			// An OBB download is needed when the OBB folder is missing, when it is empty, or when
			// the saved OBB version is older than the server's.
			if (!Directory.Exists(Util.GetOBBPath()) || (m_ClientObbVersion < m_ServerObbVersion))
			{
				bDownLoadObb = true;
			}

			if (Directory.Exists(Util.GetOBBPath()))
			{
				if (Directory.GetFiles(Util.GetOBBPath()).Length == 0)
				{
					bDownLoadObb = true;
				}
			}

			// Both "no" and close quit the app. Only "yes" starts DownLoadOBBFile.
			if (bDownLoadObb)
			{
				// Yes No (wifi) : No - Exit
				m_MsgBoxYN.Open(
						SingletonBehaviour<DBManager>.Instance.GetText("ui_wifi_title"),
						SingletonBehaviour<DBManager>.Instance.GetText("ui_wifi_contents"),
						SingletonBehaviour<DBManager>.Instance.GetText("ui_wifi_yes"),
						SingletonBehaviour<DBManager>.Instance.GetText("ui_wifi_no"),
						OkMsgBoxOBBFiles,
						NoMsgBoxWifi,
						NoMsgBoxWifi);
				yield break;
			}

			// An incomplete archive count leads to the zip download prompt. Otherwise the flow
			// goes straight to the patch list check.
			if (m_ClientZipCount != c_ZipFileCount)
			{			
				NoticePopup(StartDownloadZipFiles, 
				            SingletonBehaviour<DBManager>.Instance.GetText("ui_wifi_title"),
				            SingletonBehaviour<DBManager>.Instance.GetText("ui_wifi_contents"),
				            SingletonBehaviour<DBManager>.Instance.GetText("ui_wifi_yes"));
			}
			else
			{
				StartServerInfoCheck();
			}
			
			
			AssetApp.Dispose();
		}
	}

	WWW m_OBBFileWWW;
	WWW m_ZipFileWWW;

	/// <summary>
	/// Clears old OBB files, downloads the new one, saves it and records the server OBB version. On
	/// success it launches the activity named in the intent below. On failure it offers a retry
	/// through OkMsgBoxOBBFiles.
	/// </summary>
	IEnumerator DownLoadOBBFile()
	{
		DeleteOBBFiles();

        m_DownloadNotice.text = SingletonBehaviour<DBManager>.Instance.GetText(DownloadNotice);
        string strOBBFileURL = string.Format(OBBFileURL, Util.GetAppVersionCode(), DRATADEXHub2Plugin.DRATADEXHub.APP_ID);

		using(m_OBBFileWWW = new WWW(strOBBFileURL))
		{
			yield return m_OBBFileWWW;

			if (m_OBBFileWWW.error != null)
			{
				Debug.Log(m_OBBFileWWW.error);
				Debug.Log("OBB File DownLoad Failed..");
				
				// 리트라이 팝업
				NoticePopup(OkMsgBoxOBBFiles,"error_network_1_title", "error_network_4", "error_network_btn");
				m_OBBFileWWW.Dispose();
				m_OBBFileWWW = null;
				yield break;
			}

            //save obb file.
            Util.SaveOBB(m_OBBFileWWW.bytes, ActionSaveExeption);

			// 버전정보 저장, Overwite는 YES
			PlayerPrefs.SetInt (c_strSaveOBBVersion, m_ServerObbVersion);

			// The flag and reference are set before leaving the using block. FixedUpdate stops
			// showing progress once m_OBBFileWWW is null.
			m_bCompleteOBBFile = true;
			m_OBBFileWWW.Dispose();
			m_OBBFileWWW = null;


		}

		// Restart the app
		using (AndroidJavaClass unity_player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject current_activity   = unity_player.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject intent             = new AndroidJavaObject("android.content.Intent", current_activity, new AndroidJavaClass("com.galrarex.soccerspirits.normal.freefull.google.global.android.common.PushProxyActivity"));
			current_activity.Call("startActivity", intent);
		}
	}

	IEnumerator DownLoadZipFile()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;	// Slow SD  잠금화면 방지

		// Downloads archives 1..10 in order and starts an Unzip coroutine for each without waiting
		// on it.
		for (int i = 0; i < c_ZipFileCount; i++)
		{
			int nFileIndex = i + 1;

			// 진행상태가 이전꺼면 패스
			if (nFileIndex < m_ClientZipCount)
			{
				continue;
			}

			// 3개까지 다운받고, 1개씩 추가로 다운받을 예정, zip 파일이 작을경우 기아현상이 발생 할수 있다, 저장 후 백그라운드 일때 대기시간 방지
			while (m_ClientZipCount < nFileIndex - 3)
			{
				m_bWaitUnZip = true;
				yield return null;
			}

			m_bWaitUnZip = false;
			//------------------------------------------------------

			string strZipFileURL = UpdateURL + DeviceURL + "/" + string.Format(strZipFileName, nFileIndex);
			m_DownloadNotice.text = SingletonBehaviour<DBManager>.Instance.GetText(DownloadNotice);
			using(m_ZipFileWWW = new WWW(strZipFileURL))
			{
				m_DownloadingZipFile = nFileIndex;

				// Wait for download to complete
				yield return m_ZipFileWWW;

				if (m_ZipFileWWW.error != null)
				{
					Debug.Log(m_ZipFileWWW.error);
					Debug.Log(" Zip File DownLoad Failed..");

					// 리트라이 팝업
					NoticePopup(StartDownloadZipFiles, "error_network_1_title", "error_network_5", "error_network_btn");
					m_ZipFileWWW.Dispose();
					m_ZipFileWWW = null;
					// Breaking out leaves the remaining files undone. The retry notice restarts
					// DownLoadZipFile, which skips the indices already recorded.
					break;
				}
				else
				{
					m_SliderTotal.sliderValue   = 1.0f;
					m_SliderOneFile.sliderValue = 1.0f;
					m_SliderDesc.text           = SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_read");
				}

				yield return null;

				// The bytes are handed to Unzip before the reference is cleared below.
				StartCoroutine(Unzip(m_ZipFileWWW.bytes, nFileIndex));
				yield return null;

				m_ZipFileWWW = null;

			}
		}
	}

	/// <summary>
	/// Extracts every entry under persistentDataPath, then records nFileIndex as the unpacked
	/// count. It sets the completion flag only when that index is the last archive.
	/// </summary>
	IEnumerator Unzip(byte[] stream, int nFileIndex)
	{
		using (MemoryStream memStream = new MemoryStream(stream))
		{
			using (ZipInputStream zipStream = new ZipInputStream(memStream))
			{
				ZipEntry entry;

				string strFileName;                
				string path;

				string rootPath = Application.persistentDataPath + "/";
				switch (Util.GetPlatformScheme())
				{
					case RuntimePlatform.Android:
						{
							// On Android the first character is removed from the root, matching
							// the per-entry path trimming below, so the prefix check compares like
							// with like.
							rootPath = rootPath.Remove(0, 1);
							break;
						}
				}
				string rootFullPath = Path.GetFullPath(rootPath);

				while ((entry = zipStream.GetNextEntry()) != null)
				{
					strFileName = entry.Name;
					strFileName = strFileName.Insert(0, "/");

					path = Application.persistentDataPath + "/" + strFileName;

					switch (Util.GetPlatformScheme())
					{
						// Android는 처음 / 제거   "/" + .... 이 유니티 결과값 경로를 붙임
						case RuntimePlatform.Android:
							{
								path = path.Remove(0, 1);
								break;
							}
					}

					// Entries whose resolved full path does not start with the resolved data
					// folder, such as names climbing out with "..", are skipped.
					if (!Path.GetFullPath(path).StartsWith(rootFullPath, StringComparison.Ordinal))
					{
						Debug.Log("Zip entry outside data folder skipped : " + entry.Name);
						continue;
					}

					if (path.Contains("DB/4/10000_1"))
					{
						Debug.Log(path);
					}

					// Create Folder
	                Stream outputStream = null;
					if (entry.IsDirectory)
					{
						Directory.CreateDirectory(path);
					}
					else // Create File
					{
	                    FileStream output = File.Create(path);
						// The buffer is sized to the entry's uncompressed size. If a read chunk is
						// detected as encrypted, the whole buffer is decrypted and written and
						// reading stops. Otherwise each chunk is written as read.
						byte[] bf = new byte[(int)entry.Size];	
	                    try
	                    {
	                        int n;
						    while ((n = zipStream.Read(bf, 0, bf.Length)) > 0)
						    {
							    if (Util.IsEncryAsset(bf))
						        {
							        using (MemoryStream ms = Util.Decryptsteam(bf))
							        {
								        ms.WriteTo(output);
							        }

							        break;
						        }
	                            else
	                            {
						            output.Write(bf, 0, n);
	                            }

						    }
	                    }                        
	                    catch (Exception e)
	                    {
	                        Util.DeleteDirectory(path);
	                        Debug.Log(e.Message);
	                        ActionSaveExeption();
	                        yield break;
	                    }
	                    finally
	                    {
	                        // The finally block runs even after the yield break above. It flushes
	                        // and disposes the file and forces a collection.
	                        bf = null;

	                        output.Seek(0, SeekOrigin.Begin);
	                        output.Flush();

	                        outputStream = output;
	                        if (outputStream != null) outputStream.Dispose();

	                        output = null;

	                        GC.Collect();
	                    }
					}
				}
			}
		}

		// 다운로드 끝난 주체
		LocalZipFile = nFileIndex;
		m_ClientZipCount = LocalZipFile;
		if (!m_bStopSaveUnZip)
		{
			// Persisting the count lets a later launch resume after this archive.
			PlayerPrefs.SetInt(c_strSaveZipCount, LocalZipFile);
		}

		yield return null;

		// Only the final archive index raises the completion flag. FixedUpdate then reloads the
		// patch version and checks the patch list.
		if (LocalZipFile == c_ZipFileCount)
		{     
			m_bCompleteUnZipFile = true;
		}
	}

	IEnumerator CheckServerInfo()
	{
		Debug.Log("CheckServerInfo");		
		
		// Fetches the patch list with the same cache-busting query as the app info request.
		string url = string.Format("{0}?nocache={1}", UpdateInfoURL, (DateTime.Now - new DateTime()).TotalSeconds);

		using (WWW Asset = new WWW(url))
		{
			// response
			yield return Asset;

			if (Asset.error != null)
			{
				Debug.Log(Asset.error);
				NoticePopup(StartServerInfoCheck, "error_network_1_title", "error_network_1", "ui_ch_button_confirm");
				Asset.Dispose();
				yield break;
			}
			
			using (Stream memStream = new MemoryStream(Asset.bytes))
			{
				XmlSerializer xs = new XmlSerializer(typeof(PatchFiles));
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.XmlResolver = null;
				PatchFiles dataList = (PatchFiles)xs.Deserialize(XmlReader.Create(memStream, settings));

				if (dataList != null)
				{
					foreach (PatchFile data in dataList.DataList)
					{
						// Keeps entries newer than LocalVer, and for a repeated file name only the
						// highest version. With LocalVer 0.5, entries A 0.51 and A 0.53 leave A
						// 0.53.
						float fDataVersion = float.Parse(data.Version);
						if (LocalVer < fDataVersion)
						{
							PatchFile prev;
							if (!m_DicNewUpdateServerInfo.TryGetValue(data.FileName, out prev) || float.Parse(prev.Version) < fDataVersion)
							{
								m_DicNewUpdateServerInfo[data.FileName] = data;
							}
						}
					}
				}
			}

			Asset.Dispose();

			m_bCompleteServerXmlDownload = true;
		}
		yield return null;
	}

	/// <summary>
	/// Downloads each listed file, saves it under its file name and tracks the highest version. A
	/// failure does not stop the other files; it is reported once after the loop.
	/// </summary>
	IEnumerator UpdateNewAssetBundles()
	{
		bool bFailed = false;
		foreach (PatchFile PatchFile in m_DicNewUpdateServerInfo.Values)
		{
			float fPatchVersion = float.Parse(PatchFile.Version);
			
			// 폴더이름에 들어가는 ※ver 앞에 숫자는 버전에 맞게 앱에서 계산해서 보낸다.
			string strDirPath = string.Format("ver{0}/{1}/", fPatchVersion, PatchFile.Path);
			string strFilePath = UpdateURL + DeviceURL + ServicePath + "/" + strDirPath + PatchFile.FileName + ".scab";

			using (WWW Asset = new WWW(strFilePath))
			{
				// response
				yield return Asset;

				if (Asset.error != null)
				{
					Debug.Log(Asset.error);
					Debug.Log(strFilePath);
					bFailed = true;
				}
				else
				{
					// 업데이트 받은 사항을 persistentDataPath에 저장해준다.
					NGUITools.Save(PatchFile.FileName, Asset.bytes, ActionSaveExeption);
					m_fMaxPatchVersion = Mathf.Max(m_fMaxPatchVersion, fPatchVersion);

					UpdateInfo();
					// The per-file slider alternates between 0 and 1 with each saved file.
					m_SliderOneFile.sliderValue = ((UpdateCount % 2) == 0) ? 0 : 1;

					// Encryption File : Asset : DB,
					if (!PatchFile.Path.Equals("DB") || !Util.IsEncAsset(Asset.bytes))
	                {
						Asset.assetBundle.Unload(false);
					}


				}
			}
		}

		yield return null;
		// The list is cleared in both outcomes. A retry re-fetches it through
		// StartServerInfoCheck.
		m_DicNewUpdateServerInfo.Clear();

		if (bFailed)
		{
			NoticePopup(StartServerInfoCheck, "error_network_1_title", "error_network_1", "ui_ch_button_confirm");
			yield break;
		}

		m_SliderTotal.sliderValue   = 1.0f;
		m_SliderOneFile.sliderValue = 1.0f;
		m_SliderDesc.text           = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_update"), 100);


		// The version is saved only when every file succeeded, so a failed batch is fetched again
		// on the next check.
		PlayerPrefs.SetFloat(c_strSavePatchVersion, m_fMaxPatchVersion);
		m_bCompleteNewUpdate = true;
	}

	/// <summary>
	/// Global Load Resource Xml All Operation_User
	/// </summary>
	public bool DontLoadPatchServerXml = true;

	/// <summary>
	/// Waits one frame, then loads the XML data with the loader chosen by DontLoadPatchServerXml.
	/// LoadCompleteAction is passed as the callback that starts GoLogin.
	/// </summary>
	IEnumerator XmlLoadCoroutine()
	{
		yield return null;

		if (DontLoadPatchServerXml)
		{
			SingletonBehaviour<DBManager>.Instance.AllLoadResourceXml(LoadCompleteAction);
		}
		else
		{
			SingletonBehaviour<DBManager>.Instance.LoadAllXml(LoadCompleteAction);
		}
	}

	void UpdateInfo()
	{
		UpdateCount++;
		// For example, 3 saved of 12 listed gives 0.25 on the slider and 25 in the text.
		float per = (float)UpdateCount / (float)m_DicNewUpdateServerInfo.Count;

		m_SliderTotal.sliderValue = per;
		int nPer = (int)(per * 100);
		m_SliderDesc.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_update"), nPer);
	}

	void LoadCompleteAction()
	{	
		StartCoroutine(GoLogin());
	}
	
	/// <summary>
	/// Keeps scheduling the server choice popup until a server is saved, waits for the option box
	/// to close, then loads the login scene.
	/// </summary>
	IEnumerator GoLogin()
	{
		Debug.Log("Begin GoLogin");
		
		Debug.Log (string.Format("Begin Cnt{0},{1}", cntUpdate, cntFUpdate));
		
		yield return new WaitForSeconds(0.1f);
		while (!Singleton<OptionManager>.Instance.IsServerSaved())
		{
			// Repeated scheduling does not stack popups, because ShowServerOptionPopup returns
			// early when a server is saved or the box is already open.
			Invoke("ShowServerOptionPopup", 0.1f);
			yield return new WaitForSeconds(0.5f);
		}

		while (m_MsgBoxOption.gameObject.activeSelf)
		{
			yield return new WaitForSeconds(0.1f);
		}

		SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.LOGIN);
	}

	/// <summary>
	/// Each screen touch advances the character, tip and voice line, then disables the screen
	/// button for 0.1 seconds.
	/// </summary>
	void ExecuteTouchScreen()
	{
		m_nTouchCount++;

		m_SprAnim.gameObject.SetActive(false);
		Updateheroin heroin = SingletonBehaviour<DBManager>.Instance.GetUpdateHeroinIndex(m_nTouchCount);
		m_SprHeroin.spriteName = heroin.mc_illust_face;
		m_LabelHeroin.text = SingletonBehaviour<DBManager>.Instance.GetText(heroin.mc_script);

		m_GameTip.text = Singleton<ResourceManager>.Instance.GetLoadingTip((m_nTouchCount % 30) + 1);
		
		// Sound
		AudioClip aClip = CSoundManager.Instance.GetMentSoundAudioClip(heroin.snd_voice);
		CSoundManager.Instance.UpdateScenePlayMentSound(aClip);

		StartCoroutine(ReEnableScreen(aClip));
	}

	IEnumerator ReEnableScreen(AudioClip HeroinClip)
	{
		m_BtnScreen.enabled = false;
		yield return new WaitForSeconds(0.1f);
		m_BtnScreen.enabled = true;
	}
	
	void LogoTouch()
	{
		m_EndLogoShow = true;
	}
	
	void OkMsgBoxError()
	{
		Application.Quit();
	}

	
	public Transform m_SprAnim;
	public UILabel m_GameTip;

	/// <summary>
	/// Order of the server choices shown in the option box, and the index used to preselect the
	/// default.
	/// </summary>
	eServer[] servers = new eServer[] { eServer.live_ko, eServer.live_global };

	//----------------------Wifi Check...
	/// <summary>
	/// Determines whether this instance is enable wifi.
	/// </summary>
	/// <returns><c>true</c> if this instance is enable wifi; otherwise, <c>false</c>.</returns>
	bool IsEnableWifi()
	{
		bool bWifi = Util.IsWifiConnect();

		return bWifi;
	}

	void ShowServerOptionPopup()
	{
		if (Singleton<OptionManager>.Instance.IsServerSaved())
		{
			return;
		}
		
		if (m_MsgBoxOption.gameObject.activeSelf)
		{
			return;
		}

		string[] options = new string[servers.Length];
		int idx = 0;
        eServer defaultServer = Singleton<OptionManager>.Instance.DefaultServer;
		// A nonzero language setting switches the preselected server to live_global.
		if (Singleton<OptionManager>.Instance.Language != 0)
		{
        	defaultServer = eServer.live_global;
		}

		for (int i = 0; i < servers.Length; ++i)
		{
			eServer server = servers[i];
			options[i] = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("option_server_{0}", server));
			if (server == defaultServer)
			{
				idx = i;
			}
		}
		
		m_MsgBoxOption.Open(
				SaveServerOption, 
				"option_setup_server", 
				"ui_button_confirm",
				options,
				idx);
	}
	
	void SaveServerOption()
	{
        Debug.Log("SaveServerOption " + Singleton<OptionManager>.Instance.IsServerSaved());

        // The option box's Result is cast straight to eServer.
        Singleton<OptionManager>.Instance.SaveServerValue((eServer)m_MsgBoxOption.Result);

        Debug.Log("SaveServerOption " + Singleton<OptionManager>.Instance.IsServerSaved());
	}

	/// <summary>
	/// Storage-failure notice for failed saves. Its only button quits the app.
	/// </summary>
	void ActionSaveExeption()
	{
		m_MsgBoxNotice.Open(
				OkMsgBoxSaveExeption,
				string.Empty,
				"ui_compress_capacity",
				"ui_button_confirm");

		if (m_MsgBoxNotice.m_CloseBtn != null)
		{
			m_MsgBoxNotice.m_CloseBtn.gameObject.SetActive(false);
		}
	}

	void ShowServerStopPopup()
	{
		m_MsgBoxNotice.Open(
				OkMsgBoxServerStop,
				"ui_server_check_title",
				"ui_server_check",
				"ui_server_cafe_check");

		if (m_MsgBoxNotice.m_CloseBtn != null)
		{
			m_MsgBoxNotice.m_CloseBtn.gameObject.SetActive(false);
		}
	}

	void ShowNewAppPopup()
	{
		m_MsgBoxNotice.Open(
				OkMsgBoxNewApp,
				string.Empty,
				"ui_compress_update",
				"ui_button_confirm");

		if (m_MsgBoxNotice.m_CloseBtn != null)
		{
			m_MsgBoxNotice.m_CloseBtn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Hiding the close button leaves the confirm action as the only way out of the notice.
	/// </summary>
	void NoticePopup(Action OkAction, string strTitle, string strDesc, string strBtn)
	{
		m_MsgBoxNotice.Open(
				OkAction,
				strTitle,
				strDesc,
				strBtn);

		if (m_MsgBoxNotice.m_CloseBtn != null)
		{
			m_MsgBoxNotice.m_CloseBtn.gameObject.SetActive(false);
		}
	}

	void OkMsgBoxServerStop()
	{
		Application.OpenURL(Singleton<OptionManager>.Instance.GetCommunityURL());
		Application.Quit();
	}

	void OkMsgBoxNewApp()
	{
		Application.OpenURL("http://m.app-link.example/r?c=7326");
		Application.Quit();
	}

	/// <summary>
	/// Deletes the files directly inside the OBB folder. It does nothing when the folder is
	/// missing.
	/// </summary>
	void DeleteOBBFiles()
	{
		if (!Directory.Exists(Util.GetOBBPath()))
		{
			return;
		}

		string[] deleteFiles = Directory.GetFiles(Util.GetOBBPath());

		for (int i = 0; i < deleteFiles.Length; i++)
		{
			Util.DeleteFile(deleteFiles[i]);

		}
	}

	void OkMsgBoxSaveExeption()
	{
        Application.Quit();
	}

}
#pragma warning restore 0618
