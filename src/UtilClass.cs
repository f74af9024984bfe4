/*
 * Gathers static helpers for a Unity game client, along with shared enums, callback interfaces and
 * message ids. The Util methods fall into groups: toggling and counting a Transform's children,
 * converting between UTF-8 bytes and strings with NUL trimming, random success rolls, and writing,
 * checking and deleting files under Application.persistentDataPath. Others unpack zip archives or
 * call through JNI into the running Android activity for version, network and link data. SaveOBB
 * combines several of them: GetAndroidPath, GetAppName and GetAppVersionCode build the expansion
 * file path before the bytes are written. IsEncAsset's header check decides whether a patch file
 * is a plain bundle, and Decryptsteam refuses the rest.
 */
using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

/// <summary>
/// Every member shown is static or const, so callers use Util.Method() directly even though the
/// class derives from MonoBehaviour.
/// </summary>
public class Util : MonoBehaviour
{
    public const int c_n2DGUILayer = 8;
    /// <summary>
    /// This is an inclusive threshold for IsWeakWifiSignal. An RSSI of -80 or lower counts as weak,
    /// while -79 does not.
    /// </summary>
    public const int c_nWeakWifiSignal = -80;
    /// <summary>
    /// This is an exclusive bound for IsWeakMobileSignal. A reading of -105 itself is not weak, but
    /// -106 is.
    /// </summary>
    public const int c_nWeakMobileSignal = -105;

    public enum NumberAlign
    {
        left = 1,
        center = 2,
        right = 3
    }

    public enum eWifiStatusIOS
    {
        no_connect = 0,
        cellular_connect = 1,
        wifi_connect = 2
    }

    /// <summary>
    /// Counts only direct children whose own activeSelf flag is set. A child switched on beneath an
    /// inactive parent still counts, and grandchildren are never counted.
    /// </summary>
    public static int GetActiveChildCount(Transform Parent)
    {
        int activeCount = 0;
        for (int i = 0; i < Parent.GetChildCount(); i++)
        {
            Transform child = Parent.GetChild(i);
            if (child.gameObject.activeSelf)
                activeCount++;
        }
        return activeCount;
    }

    /// <summary>
    /// Sets the flag on direct children only. Deeper descendants keep their own activeSelf values,
    /// though their activeInHierarchy still follows these children.
    /// </summary>
    public static void AllActiveChildObject(Transform Parent, bool bActive)
    {
        for (int i = 0; i < Parent.GetChildCount(); i++)
        {
            Parent.GetChild(i).gameObject.SetActive(bActive);
        }
    }

    public static string GetString(byte[] szStr, int index = 0, int count = 0)
    {
        // An index of 0 with a count of 0 means decode the whole array. A request for zero bytes
        // at the start therefore returns the full text, not an empty string.
        if (index == 0 && count == 0)
            return Encoding.UTF8.GetString(szStr);

        return Encoding.UTF8.GetString(szStr, index, count);
    }

    /// <summary>
    /// Decodes like GetString, then drops everything from the first NUL onward, which suits
    /// zero-padded fixed-width buffers. For example, bytes 'A','B',0,'C' give "AB".
    /// </summary>
    public static string GetStringTrimNull(byte[] szStr, int index = 0, int count = 0)
    {
        string text = GetString(szStr, index, count);
        int nullIndex = text.IndexOf('\0');
        if (nullIndex > -1)
            text = text.Substring(0, nullIndex);
        return text;
    }

    /// <summary>
    /// Cuts at the first occurrence of trimChar rather than trimming the ends. StringTrim("a_b_c",
    /// '_') returns "a", and a string without the char comes back unchanged.
    /// </summary>
    public static string StringTrim(string str, char trimChar)
    {
        int trimIndex = str.IndexOf(trimChar);
        if (trimIndex > -1)
            str = str.Substring(0, trimIndex);
        return str;
    }

    public static byte[] GetBytes(string strString)
    {
        return Encoding.UTF8.GetBytes(strString);
    }

    /// <summary>
    /// Splits the integer by decimal digits: the part above four digits, then the next two, then
    /// the last two, with no zero padding or range checks. For 123456 the steps are 123456 / 10000
    /// = 12, 123456 / 100 % 100 = 34 and 123456 % 100 = 56, giving "12/34/56".
    /// </summary>
    public static string GetDateByInt(int nDate, string strAttach = "/")
    {
        StringBuilder builder = new StringBuilder();
        int year = nDate / 10000;
        builder.Append(year);
        builder.Append(strAttach);
        int month = nDate / 100 % 100;
        builder.Append(month);
        builder.Append(strAttach);
        int day = nDate % 100;
        builder.Append(day);
        return builder.ToString();
    }

    /// <summary>
    /// Maps to three-letter ISO 639-2 codes in their bibliographic form, such as "ger", "fre" and
    /// "chi". SerboCroatian, Unknown and any language not listed all return string.Empty, so
    /// callers must treat empty as meaning no code.
    /// </summary>
    public static string GetISO639_2LangCode(SystemLanguage lang)
    {
        switch (lang)
        {
            case SystemLanguage.Afrikaans: return "afr";
            case SystemLanguage.Arabic: return "ara";
            case SystemLanguage.Basque: return "baq";
            case SystemLanguage.Belarusian: return "bel";
            case SystemLanguage.Bulgarian: return "bul";
            case SystemLanguage.Catalan: return "cat";
            case SystemLanguage.Chinese: return "chi";
            case SystemLanguage.Czech: return "cze";
            case SystemLanguage.Danish: return "dan";
            case SystemLanguage.Dutch: return "dut";
            case SystemLanguage.English: return "eng";
            case SystemLanguage.Estonian: return "est";
            case SystemLanguage.Faroese: return "fao";
            case SystemLanguage.Finnish: return "fin";
            case SystemLanguage.French: return "fre";
            case SystemLanguage.German: return "ger";
            case SystemLanguage.Greek: return "gre";
            case SystemLanguage.Hebrew: return "heb";
            case SystemLanguage.Icelandic: return "ice";
            case SystemLanguage.Indonesian: return "ind";
            case SystemLanguage.Italian: return "ita";
            case SystemLanguage.Japanese: return "jpn";
            case SystemLanguage.Korean: return "kor";
            case SystemLanguage.Latvian: return "lav";
            case SystemLanguage.Lithuanian: return "lit";
            case SystemLanguage.Norwegian: return "nor";
            case SystemLanguage.Polish: return "pol";
            case SystemLanguage.Portuguese: return "por";
            case SystemLanguage.Romanian: return "rum";
            case SystemLanguage.Russian: return "rus";
            case SystemLanguage.SerboCroatian: return string.Empty;
            case SystemLanguage.Slovak: return "slo";
            case SystemLanguage.Slovenian: return "slv";
            case SystemLanguage.Spanish: return "spa";
            case SystemLanguage.Swedish: return "swe";
            case SystemLanguage.Thai: return "tha";
            case SystemLanguage.Turkish: return "tur";
            case SystemLanguage.Ukrainian: return "ukr";
            case SystemLanguage.Vietnamese: return "vie";
            case SystemLanguage.Unknown: return string.Empty;
            case SystemLanguage.Hugarian: return "hun";
            default: return string.Empty;
        }
    }

    public static bool IsSuccessProbability(int Max, int SuccessRate)
    {
        // Random.Range with int arguments excludes the upper bound, so roll lies in 0..Max-1 and
        // the chance of success is SuccessRate/Max. With Max 100 and SuccessRate 30, rolls 0 to 29
        // win, which is 30 of 100.
        int roll = UnityEngine.Random.Range(0, Max);
        if (roll < SuccessRate)
            return true;
        return false;
    }

    public static bool IsSuccessProbabilityMinMax(int Min, int Max, int SuccessRate)
    {
        // Here roll lies in Min..Max-1, so the win rate is (SuccessRate - Min)/(Max - Min) while
        // SuccessRate is inside that range. With Min 10, Max 20 and SuccessRate 15, rolls 10 to 14
        // win, which is 5 of 10.
        int roll = UnityEngine.Random.Range(Min, Max);
        if (roll < SuccessRate)
            return true;
        return false;
    }

    /// <summary>
    /// File.Create replaces any existing file at the path. The method returns false and calls
    /// ActionFail only when the file cannot be created.
    /// </summary>
    public static bool Save(string fileName, byte[] bytes, Action ActionFail = null)
    {
        string path = Application.persistentDataPath + "/" + fileName;
        // A null array means remove the saved file. This still reports success when no file
        // existed.
        if (bytes == null)
        {
            if (File.Exists(path))
                File.Delete(path);
            return true;
        }

        FileStream stream = null;
        try
        {
            stream = File.Create(path);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            if (ActionFail != null)
                ActionFail();
            return false;
        }
        stream.Write(bytes, 0, bytes.Length);
        stream.Close();
        return true;
    }

    /// <summary>
    /// Copies only the zip stream's current entry into the file, so the caller must first move to
    /// that entry with GetNextEntry. ZipInputStream.Read returns 0 at the end of that entry, which
    /// ends the loop.
    /// </summary>
    public static bool Save(string fileName, ZipInputStream zipStream, ref bool bStopSave, Action ActionFail = null)
    {
        string path = Application.persistentDataPath + "/" + fileName;
        FileStream stream = null;
        try
        {
            stream = File.Create(path);
            int readSize = 0;
            byte[] buffer = new byte[65536];
            while (true)
            {
                readSize = zipStream.Read(buffer, 0, buffer.Length);
                if (readSize > 0)
                    stream.Write(buffer, 0, readSize);
                else
                    break;
            }
            buffer = null;
            stream.Close();
            stream.Dispose();
            stream = null;
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            if (ActionFail != null)
                ActionFail();
            // Set through ref so that a caller looping over entries can see the failure and stop
            // saving the rest.
            bStopSave = true;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Writes the bytes as main.&lt;version code&gt;.&lt;app name&gt;.obb inside &lt;Android
    /// folder&gt;/obb/&lt;app name&gt;, the same folder GetOBBPath returns.
    /// </summary>
    public static bool SaveOBB(byte[] bytes, Action ActionFail = null)
    {
        string obbRootPath = GetAndroidPath() + "/obb";
        // Directory.CreateDirectory leaves an existing folder untouched. Both folders therefore
        // exist before File.Create runs.
        if (!File.Exists(obbRootPath))
            Directory.CreateDirectory(obbRootPath);

        string obbAppPath = obbRootPath + "/" + GetAppName();
        if (!File.Exists(obbAppPath))
            Directory.CreateDirectory(obbAppPath);

        // GetAppVersionCode goes through JNI, so the file name depends on what the running
        // activity reports.
        string obbPrefix = string.Format("main.{0}.", GetAppVersionCode());
        string obbFilePath = obbAppPath + "/" + obbPrefix + GetAppName() + ".obb";
        Debug.Log(obbFilePath);

        FileStream stream = null;
        try
        {
            stream = File.Create(obbFilePath);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            if (ActionFail != null)
                ActionFail();
            return false;
        }
        stream.Write(bytes, 0, bytes.Length);
        stream.Close();
        return true;
    }

    /// <summary>
    /// Builds the same folder path that SaveOBB writes into, from the same pieces.
    /// </summary>
    public static string GetOBBPath()
    {
        return GetAndroidPath() + "/obb/" + GetAppName();
    }

    /// <summary>
    /// This fixed identifier serves both as the obb folder name and as part of the obb file name.
    /// </summary>
    public static string GetAppName()
    {
        return "com.galrarex.soccerspirits.normal.freefull.google.global.android.common";
    }

    /// <summary>
    /// The array must hold at least 8 bytes, or Buffer.BlockCopy throws. The header is decoded, cut
    /// at its first NUL and compared ordinally, and anything other than an exact match is treated
    /// as encrypted.
    /// </summary>
    public static bool IsEncAsset(byte[] XmlAssetBytes)
    {
        byte[] header = new byte[8];
        Buffer.BlockCopy(XmlAssetBytes, 0, header, 0, header.Length);
        return !GetStringTrimNull(header, 0, 0).Equals("UnityWeb");
    }

    /// <summary>
    /// 패치 zip에서 푼 파일의 암호화 여부: IsEncAsset과 같은 헤더 검사 ("UnityWeb"으로 시작하지 않으면 암호화).
    /// </summary>
    public static bool IsEncryAsset(byte[] bytes)
    {
        return IsEncAsset(bytes);
    }

    /// <summary>
    /// 암호화된 패치 파일은 풀지 않는다 (Cipher.DecrpytAsset과 같이 거부). The caller deletes the file and stops unzipping.
    /// </summary>
    public static MemoryStream Decryptsteam(byte[] bytes)
    {
        // This always throws, so no caller ever receives a stream. The message carries only the
        // byte count.
        throw new NotSupportedException(string.Format("Encrypted patch file refused ({0} bytes, not a plain UnityWeb bundle)", bytes.Length));
    }

    public static void DeleteFile(string Path)
    {
        // A missing file is ignored, so deleting the same path twice does no harm.
        if (File.Exists(Path))
            File.Delete(Path);
    }

    /// <summary>
    /// Removes what lies at Path, a folder with everything under it or a single file.
    /// </summary>
    public static void DeleteDirectory(string Path)
    {
        if (Directory.Exists(Path))
            Directory.Delete(Path, true);
        else if (File.Exists(Path))
            File.Delete(Path);
    }

    /// <summary>
    /// The platform the player runs on; path rules differ per platform (Android drops the leading "/").
    /// </summary>
    public static RuntimePlatform GetPlatformScheme()
    {
        return Application.platform;
    }

    public static bool IsFileExists(string FileName)
    {
        // Uses the same persistentDataPath folder and "/" join that Save uses, so it checks the
        // names passed there.
        string path = Application.persistentDataPath + "/" + FileName;
        return File.Exists(path);
    }

    public static string GetAndroidPath()
    {
        // Climbs three levels from persistentDataPath. For /x/Android/data/pkg/files the parent is
        // pkg, then data, then Android, so /x/Android is returned.
        DirectoryInfo androidDir = Directory.GetParent(Application.persistentDataPath).Parent.Parent;
        return androidDir.FullName;
    }

    public static void UnZip(string strZipFilePath, string UnZipPath)
    {
        // Each entry's target is UnZipPath plus entry.Name, joined without a separator, so
        // UnZipPath should end with one.
        ZipInputStream zipStream = new ZipInputStream(File.OpenRead(strZipFilePath));
        // Appending "_" makes GetDirectoryName return the folder itself when UnZipPath ends with a
        // separator. "/d/patch/" becomes "/d/patch/_", whose directory is "/d/patch", and adding
        // the separator gives "/d/patch/". Without a trailing separator, "/d/patch" yields "/d".
        string baseFolder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(UnZipPath + "_"));
        if (!baseFolder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            baseFolder += System.IO.Path.DirectorySeparatorChar;
        ZipEntry entry;
        while ((entry = zipStream.GetNextEntry()) != null)
        {
            string entryPath = UnZipPath + entry.Name;
            // An entry whose resolved path falls outside baseFolder, such as a name starting with
            // "../", is skipped. GetNextEntry then moves past its unread data.
            if (!System.IO.Path.GetFullPath(entryPath).StartsWith(baseFolder, StringComparison.Ordinal))
                continue;
            string directoryName = System.IO.Path.GetDirectoryName(entryPath);
            string fileName = System.IO.Path.GetFileName(entryPath);

            if (!Directory.Exists(directoryName))
                Directory.CreateDirectory(directoryName);

            // Directory entries end with a separator, so their file name is empty and only the
            // folder above is created.
            if (fileName != string.Empty)
            {
                FileStream stream = File.Create(entryPath);
                int readSize = 2048;
                byte[] buffer = new byte[2048];
                while (true)
                {
                    // Read returns 0 at the end of the current entry, not of the whole archive, so
                    // each file receives only its own bytes in 2048-byte chunks.
                    readSize = zipStream.Read(buffer, 0, buffer.Length);
                    if (readSize > 0)
                        stream.Write(buffer, 0, readSize);
                    else
                        break;
                }
                buffer = null;
                stream.Close();
            }
        }
        zipStream.Close();
    }

    /// <summary>
    /// Fetches the activity's "wifi" system service and returns its isWifiEnabled result, which is
    /// the on/off state of the Wi-Fi radio.
    /// </summary>
    public static bool IsWifiConnect()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject wifiManager = activity.Call<AndroidJavaObject>("getSystemService", new object[] { "wifi" });
        bool isEnabled = wifiManager.Call<bool>("isWifiEnabled", new object[0]);
        return isEnabled;
    }

    public static bool SendKakaoAppLink()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // AndroidJavaObject.Call chooses the Java method from these argument types. The activity
        // must therefore offer a method of this name taking (String, String, String, int, int) and
        // returning boolean, with arguments in this order.
        return activity.Call<bool>("SendKakaoAppLink", new object[]
        {
            Singleton<ResourceManager>.Instance.GetAppInviteMsg(),
            SingletonBehaviour<DBManager>.Instance.GetText("app_connect"),
            "http://cdn-dn.example/game19/soccerspirits/kakao_img.png",
            246,
            286
        });
    }

    public static string GetAppVersion()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // The activity is passed as the argument to its own method, and the string comes back
        // unchanged.
        return activity.Call<string>("GetAppVersion", new object[] { activity });
    }

    public static string GetAppVersionCode()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // The result becomes part of the obb file name in SaveOBB.
        return activity.Call<string>("GetAppVersionCode", new object[] { activity });
    }

    public static bool CheckPercent(int percent)
    {
        // The roll is 0..99, so percent 30 wins on rolls 0 to 29. A percent of 0 or below never
        // wins, and 100 or above always wins.
        return percent > UnityEngine.Random.Range(0, 100);
    }

    public static string GetCurrencySymbolPrice(string formatString)
    {
        // The expected input is a three-character symbol, one separator character, then the price,
        // so "ABC|9.99" yields "ABC 9.99". Null or shorter input is replaced by a blank
        // placeholder, and the result is then eight spaces.
        if (formatString == null || formatString.Length < 4)
            formatString = "   |    ";

        string symbol = formatString.Substring(0, 3);
        // Substring(4) skips the separator at index 3, whatever character it is.
        string price = formatString.Substring(4);
        return string.Format("{0} {1}", symbol, price);
    }

    public static bool IsWeakNetworkSignal()
    {
        return false;
    }

    public static bool IsWeakWifiSignal()
    {
        if (GetWifiRssi() <= c_nWeakWifiSignal)
            return true;
        return false;
    }

    public static bool IsWeakMobileSignal()
    {
        int dbm = GetMobileDbm();
        // Readings below -105 count as weak. Zero and any positive value also count as weak, so a
        // non-negative return from GetMobileDbm is reported as a weak signal.
        if (dbm < c_nWeakMobileSignal || dbm >= 0)
            return true;
        return false;
    }

    public static int GetWifiRssi()
    {
        int rssi = 0;
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // The activity receives itself as the argument, and the result is logged before it is
        // returned.
        rssi = activity.Call<int>("GetWifiRssi", new object[] { activity });
        Debug.Log(string.Format("Wifi Rssi : {0}", rssi));
        return rssi;
    }

    public static int GetMobileDbm()
    {
        int dbm = -1;
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // The -1 start value is always replaced by the JNI result before the method returns.
        dbm = activity.Call<int>("GetMobileDbm", new object[] { activity });
        Debug.Log(string.Format("MobileDbm : {0}", dbm));
        return dbm;
    }
}

public enum eATTACKSTATUS
{
    ATTACK,
    STEAL,
    ATTACKED,
    STOLEN,
    COUNTERWIN,
    COUNTERLOSE,
    /// <summary>
    /// MAX equals 6, the number of members declared before it.
    /// </summary>
    MAX
}

public enum ACTIONSTATUS
{
    NONE,

    ATTACK,
    STEAL,
    SHOOT,
    PASS,
    LONGPASS,
    BLOCK,

    WAIT,

    SKILL,

    MAX
}

/// <summary>
/// The values are distinct powers of two, so states combine bitwise: ACTIONEND | DIE is 10. Without
/// a [Flags] attribute, a combined value prints as its number.
/// </summary>
public enum CARDSTATUS
{
    NONE        = 0,
    ACTIONORDER = 1,
    ACTIONEND   = 2,
    TARGETEND   = 4,
    DIE         = 8,
    LINEPUSH    = 16,
    VALIDTARGET    = 32,
}

public enum eBATTLELOG
{
    LOG_Critical,
    LOG_Counter,
    LOG_ElementBonus,
    LOG_ShootChance,
    LOG_GKDown,
    LOG_SkillPassive,
    LOG_SkillActive
}

public enum eCARD_STATE
{
    STATE_UNSELECT,
    STATE_SELECT_MAIN,
    STATE_SELECT_SUB,
    STATE_SELECT_BACKUP,
    STATE_ROTATE_BACKUP,
    STATE_AUTO_BACKUP_READY,
    STATE_AUTO_BACK,
    STATE_AI_BACKUP,
    STATE_AI_MAIN,
    STATE_AI_SUB
}


public enum eBATTLEPLAY_POSITION
{
    POS_FW = 0,
    POS_MF,
    POS_DF,
    POS_GK,
    /// <summary>
    /// POS_FW is fixed at 0, so MAX_POS is 4, the count of positions.
    /// </summary>
    MAX_POS
}

public enum eBATTLESWFSTATE
{
    SWF_NORMAL,
    SWF_SHOOT,
    SWF_GOAL,
    SWF_FIGHT,
    SWF_LONGPASS,
}

public enum eCARDPLAYERINDEX
{
    IDX_USER = 0,
    IDX_RIVAL = 1,
    /// <summary>
    /// IDX_MAX is 2, one past the rival index.
    /// </summary>
    IDX_MAX
}

public enum eCHAPTER
{
    NOTHING,
    FREE,
    NORMAL,
    SPECIAL,
    ALLSTAR,
    COLOSSEUM,
    LEAGUE,

    /// <summary>
    /// MAX is 7, the count of members before it, NOTHING included.
    /// </summary>
    MAX

};

public enum FormationType
{
    f433,
    f343,
    f334,
    X1,     // MainView, TeaminformationMain: 2-4-4-1 slot layout
    X2
}

public enum GameContentType
{
    normal,
    special,
    story,
    league
}

public interface IMercuryCallback
{
    void onMercuryResult(int result);
}

public interface DRATADEXPushCallback
{
    void onReceivedGCMPush(int pushID, int remainPushCallback);
    void onReceivedLocalPush(int pushID, int remainPushCallback);
}

public interface DRATADEXOfferwallCallback
{
    void onOfferwallCallback(int result);
}

public interface ILicenseCallback
{
    void AUTHORIZE_LICENSE_SUCCESS(object stateValue);
    void AUTHORIZE_LICENSE_FAILED(object stateValue);
}

public interface IInAppCallback
{
    /// <summary>
    /// All five callbacks share the same parameter list of product id, quantity, hubuid, order key
    /// and state value.
    /// </summary>
    void GET_ITEM_LIST(string pid, int quantity, string hubuid, string orderKey, object stateValue);
    void BUY_SUCCESS(string pid, int quantity, string hubuid, string orderKey, object stateValue);
    void BUY_FAILED(string pid, int quantity, string hubuid, string orderKey, object stateValue);
    void BUY_CANCELED(string pid, int quantity, string hubuid, string orderKey, object stateValue);
    void RESTORE_SUCCESS(string pid, int quantity, string hubuid, string orderKey, object stateValue);
}

public interface ISelectTargetCallback
{
    void TARGETING_SUCCESS(int target);
    void TARGETING_FAILED( int error );
}

/// <summary>
/// T must implement IData&lt;K&gt;, so every element in DataList exposes a Key of type K.
/// </summary>
public interface IDataList<T, K> where T : IData<K>
{
    System.Collections.Generic.List<T> DataList { get; }
}

public interface IData<T>
{
    T Key { get; }
}

/// <summary>
/// The underlying type is ushort, so every value must fit in 0 to 65535, and 40001 does. Numbers do
/// not follow declaration order: 401 sits among 172 to 182, and 40001 to 40003 come before 301.
/// Each member is defined by its explicit number, not its position.
/// </summary>
public enum MSG_COMMAND : ushort
{
    CS_LOGIN = 1,
    SC_LOGIN = 2,
    SC_ALL_BASIC_DATA = 3,
    SC_ALL_TEAM_DATA = 4,
    SC_FLAG = 5,
    CS_BOX = 6,
    SC_BOX = 7,
    SC_CARD = 8,
    CS_UPDATE_TEAM = 9,
    SC_UPDATE_TEAM = 10,
    SC_ALL_NORMAL_MATCH = 11,
    SC_UPDATE_MATCH = 12,
    CS_MATCH_COMPLETE = 13,
    SC_MATCH_COMPLETE = 14,
    SC_UPDATE_USER_EXP = 15,
    SC_USER_LEVEL_UP = 16,
    CS_MATCH_START = 17,
    SC_MATCH_START = 18,
    CS_ENCHANT = 19,
    SC_ENCHANT = 20,
    SC_ENCHANT_FAIL = 21,
    SC_UPDATE_CARD_EXP = 22,
    SC_CARD_LEVEL_UP = 23,
    SC_UPDATE_MONEY = 24,
    CS_UPDATE_MANAGER = 25,
    SC_UPDATE_MANAGER = 26,
    CS_USE_SKILL = 27,
    SC_USE_SKILL = 28,
    SC_USE_SKILL_FAIL = 29,
    SC_UPDATE_STSP = 30,
    SC_MISSION_REWARD = 31,
    CS_SELL_CARD = 32,
    SC_SELL_CARD = 33,
    CS_EVOLUTION = 34,
    SC_EVOLUTION = 35,
    SC_EVOLUTION_FAIL = 36,
    CS_DUMMY_LOGIN = 37,
    CS_REQUEST_STSP = 38,
    SC_REQUEST_STSP = 39,
    SC_DUMMY_LOGIN = 40,
    SC_MATCHSTART_FAIL = 41,
    CS_CHEAT = 42,
    CS_MISSION_REWARD = 43,
    SC_MISSION_REWARD_FAIL = 44,
    SC_SPECIAL_MATCH = 45,
    SC_ALL_SPECIAL_MATCH = 46,
    CS_REFRESH_SPECIAL_MATCH = 47,
    CS_SPONSOR_LIST = 48,
    SC_SPONSOR_LIST = 49,
    CS_SPONSOR_CHANGE = 50,
    SC_SPONSOR_CHANGE = 51,
    CS_SPONSOR_ADD = 52,
    SC_SPONSOR_ADD = 53,
    CS_SPONSOR_MISSION_REWARD = 54,
    SC_SPONSOR_MISSION_REWARD = 55,
    SC_SPONSOR_MISSION_REWARD_FAIL = 56,
    CS_CHAIN_MISSION_LIST = 57,
    SC_CHAIN_MISSION_LIST = 58,
    SC_ADD_CHAIN_MISSION = 59,
    SC_CLEAR_CHAIN_MISSION = 60,
    CS_CHAIN_MISSION_REWARD = 61,
    SC_CHAIN_MISSION_REWARD = 62,
    SC_CHAIN_MISSION_REWARD_FAIL = 63,
    SC_SPONSOR_CHANGE_FAIL = 64,
    CS_FRIEND_AND_RECOMMEND = 65,
    SC_FRIEND_AND_RECOMMEND = 66,
    CS_FRIEND = 67,
    SC_FRIEND = 68,
    CS_FRIEND_REQUEST = 69,
    SC_FRIEND_REQUEST = 70,
    CS_FRIEND_RESPONSE = 71,
    SC_FRIEND_RESPONSE = 72,
    CS_FRIEND_DELETE = 73,
    SC_FRIEND_DELETE = 74,
    CS_UPDATE_PASSIVE = 75,
    SC_UPDATE_PASSIVE = 76,
    CS_ALLSTAR_CREATE = 77,
    SC_ALLSTAR_CREATE = 78,
    CS_ALLSTAR_LIST = 79,
    SC_ALLSTAR_LIST = 80,
    CS_MY_ALLSTAR = 81,
    SC_MY_ALLSTAR = 82,
    CS_ALLSTAR_JOIN = 83,
    SC_ALLSTAR_JOIN = 84,
    CS_ENTER_ROOM = 85,
    SC_ENTER_ROOM = 86,
    SC_ALLSTAR_JOIN_FAIL = 87,
    CS_ALLSTAR_MATCH_START = 88,
    SC_ALLSTAR_MATCH_START = 89,
    SC_ALLSTAR_MATCH_START_FAIL = 90,
    CS_ALLSTAR_MATCH_COMPLETE = 91,
    SC_ALLSTAR_MATCH_COMPLETE = 92,
    CS_ALLSTAR_REWARD = 93,
    SC_ALLSTAR_REWARD = 94,
    CS_ALLSTAR_GET_REWARD = 95,
    SC_ALLSTAR_GET_REWARD = 96,
    CS_ALLSTAR_JOIN_CANCEL = 97,
    CS_FLAG = 98,
    CS_DEFAULT_CARD = 99,
    SC_DEFAULT_CARD = 100,
    SC_TRANSFER_MARKET = 101,
    CS_TRANSFER_MARKET = 102,
    SC_UPDATE_GP = 103,
    SC_TRANSFER_RELOAD = 104,
    CS_TRANSFER_RELOAD = 105,
    SC_TRANSFER_SLOT_PLUS = 106,
    CS_TRANSFER_SLOT_PLUS = 107,
    SC_TRANSFER_BUY = 108,
    CS_TRANSFER_BUY = 109,
    SC_TRANSFER_UPDATE = 110,
    SC_UPDATE_COST = 111,
    CS_MAIL_LOAD = 112,
    CS_MAIL_OPEN = 113,
    CS_MAIL_DELETE = 114,
    CS_MAIL_ITEM_RECEIVE = 115,
    SC_MAIL_LOAD = 116,
    SC_MAIL_OPEN = 117,
    SC_MAIL_DELETE = 118,
    SC_MAIL_ITEM_RECEIVE = 119,
    CS_MAIL_ITEM_RECEIVE_ALL = 120,
    CS_MAIL_DELETE_ALL = 121,
    SC_MAIL_ITEM_RECEIVE_ALL = 122,
    SC_MAIL_DELETE_ALL = 123,
    CS_MAIL_WRITE = 124,
    SC_MAIL_WRITE = 125,
    CS_FRIEND_FIND = 126,
    SC_FRIEND_FIND = 127,
    SC_MAIL_COUNT = 128,
    CS_SHOP_ST = 129,
    CS_SHOP_LP = 130,
    SC_SHOP_ST = 131,
    SC_SHOP_LP = 132,
    CS_EXTEND_INVEN = 133,
    SC_EXTEND_INVEN = 134,
    CS_EXTEND_FRIEND = 135,
    SC_EXTEND_FRIEND = 136,
    CS_BUY_STONE = 137,
    SC_BUY_STONE = 138,
    SC_MAIL_OPEN_FAIL = 139,
    SC_CASH_LIST = 140,
    SC_UPDATE_BUDDY_POINT = 141,
    SC_DUP_LOGIN = 142,
    CS_SET_NICKNAME = 143,
    SC_SET_NICKNAME = 144,
    CS_SPONSOR_MISSION_REWARD_ALL = 145,
    SC_SPONSOR_MISSION_REWARD_ALL = 146,
    CS_MISSION_REWARD_ALL = 147,
    SC_MISSION_REWARD_ALL = 148,
    CS_REVIEW = 149,
    SC_REVIEW = 150,
    CS_MEMO_UPDATE = 153,
    SC_MEMO_UPDATE = 154,
    CS_GACHA = 155,
    SC_GACHA = 156,
    SC_GACHA_FAIL = 157,
    SC_INVITE_COUNT = 158,
    CS_RECOMMEND_COUNT = 159,
    SC_RECOMMEND_COUNT = 160,
    SC_UPDATE_GACHA_TICKET = 161,
    SC_FRIEND_REQUEST_COUNT = 162,
    CS_COLLECTION_LIST = 163,
    SC_COLLECTION_LIST = 164,
    CS_COLLECTION_REWARD = 165,
    SC_COLLECTION_REWARD = 166,
    SC_COLLECTION_REWARD_FAIL = 167,
    CS_TUTORIAL = 168,
    SC_TUTORIAL = 169,
    CS_DISPLAY = 170,
    SC_DISPLAY = 171,
    SC_COLOSSEUM_REMAIN_COUNT = 401,
    CS_COLOSSEUM_INFO = 172,
    CS_COLOSSEUM_START = 173,
    CS_COLOSSEUM_COMPLETE = 174,
    CS_COLOSSEUM_RESET = 175,
    CS_COLOSSEUM_REWARD = 176,
    SC_COLOSSEUM_INFO = 177,
    SC_COLOSSEUM_START = 178,
    SC_COLOSSEUM_COMPLETE = 179,
    SC_COLOSSEUM_RESET = 180,
    SC_COLOSSEUM_REWARD = 181,
    SC_COLOSSEUM_ENDSESSION = 182,
    CS_COLOSSEUM_CHANGE_RANK_PAGE = 183,
    SC_COLOSSEUM_CHANGE_RANK_PAGE = 184,
    CS_BUY_GOLD = 185,
    SC_BUY_GOLD = 186,
    CS_CARD_LOCK = 187,
    SC_CARD_LOCK = 188,
    SC_UPDATE_INVEN_COUNT = 189,
    SC_UPDATE_CHAIN_MISSION = 190,
    SC_UPDATE_SPONSOR_MISSION = 191,
    SC_UPDATE_GACHA_SAVED_POINT = 192,
    CS_TUTORIAL_RESET = 193,
    SC_TUTORIAL_RESET = 194,
    SC_DISCONNECT = 195,
    SC_UPDATE_FRIEND_COUNT = 196,
    CS_BUY_STONE_FOR_IOS = 197,
    CS_PURCHASE_TRANSACTION = 198,
    SC_PURCHASE_TRANSACTION = 199,
    SC_PURCHASE_UNKNOWN = 200,
	CS_GUEST_BIND = 201,
    SC_GUEST_BIND = 202,
    CS_GUEST_EXIST_DATA = 203,
    SC_GUEST_EXIST_DATA=204,
    CS_GACHA_PAGE = 205,
    SC_GACHA_PAGE = 206,
    CS_REGISTER_SUPPORT = 207,
    SC_REGISTER_SUPPORT = 208,
    CS_GALAXY_INFO = 209,
    SC_GALAXY_INFO = 210,
    SC_GALAXY_INFO_ERROR = 211,
    CS_GALAXY_MATCH_TARGET = 212,
    SC_GALAXY_MATCH_TARGET = 213,
    CS_GALAXY_MATCH_START = 214,
    SC_GALAXY_MATCH_START = 215,
    CS_GALAXY_MATCH_COMPLETE = 216,
    SC_GALAXY_MATCH_COMPLETE = 217,
    SC_GALAXY_LEAGUE_COMPLETE = 218,
    CS_GALAXY_LEAGUE_REWARD = 219,
    SC_GALAXY_LEAGUE_REWARD = 220,
    CS_GALAXY_LEAGUE_RESET = 221,
    SC_GALAXY_LEAGUE_RESET = 222,
    SC_GALAXY_AWAY_REWARD = 223,
    CS_GALAXY_RANK = 224,
    SC_GALAXY_RANK = 225,
    SC_PREPARE_DAILY_EVENT = 226,
    SC_UPDATE_GLOBE = 227,
    CS_SHOP_GLOBE = 228,
    SC_SHOP_GLOBE = 229,
    SC_USE_GIFTBOX = 230,
    SC_UPDATE_GIFTBOX = 231,
    CS_USE_GIFTBOX = 232,
    SC_BUFF = 233,
    SC_BUFF_LIST = 234,
	CS_BUY_STONE_FOR_NORRITEC = 235,


    CS_PROFILE = 40001,
    SC_PROFILE = 40002,
    SC_PROFILE_FAIL = 40003,
    SC_ITEM_ADD = 301,
    SC_ITEM_UPDATE = 302,
    SC_ITEM_REMOVE = 303,

    CS_ITEM_LIST = 304,
    SC_ITEM_LIST = 305,

    CS_ITEM_ENCHANT = 306,
    SC_ITEM_ENCHANT = 307,

    CS_ITEM_SELL = 308,
    SC_ITEM_SELL = 309,

    CS_ITEM_EVOL = 310,
    SC_ITEM_EVOL = 311,

    CS_ITEM_EQUIP = 312,
    SC_ITEM_EQUIP = 313,

    SC_ITEM_COUNT = 314,

    SC_GACHA_COOLTIME_UPDATE = 315
}

/// <summary> SC_MatchStartFail.reason (1 - 스테미나 모자람; same codes as SC_AllStarMatchStartFail.error_code) </summary>
public enum enumMatchStartFailReason : byte
{
    /// <summary>
    /// No member has the value 0, so a default-initialised value of this enum matches no named
    /// reason.
    /// </summary>
    NOSTAMINA = 1,
    NOHAVEENTER = 2,
    NOHAVEENTER_FOR_SMATCH = 3,
}

/// <summary> SC_MissionRewardFail / SC_SponsorMissionRewardFail.fail_reason (error_0001 ~ error_0004) </summary>
public enum eMissionRewardFailReason : byte
{
    /// <summary>
    /// Stored as a byte. Like the other reason enums here, it has no member for 0.
    /// </summary>
    NOTFOUNDSID = 1,
    NOTALLCLEAR = 2,
    ALREADYGET = 3,
    NOTHAVEMISSION = 4,
}

/// <summary> SC_SponsorChangeFail.error_code, SC_SponsorAdd.return_code (0 = 성공; texts "Error_code_1", "3") </summary>
public enum enumSponsorFailReason : byte
{
    HAVING_MISSION = 1,
    CONDITION_FAIL = 2,
    CHAPTER_CLEAR = 3,
}

/// <summary> SC_ChainMissionRewardFail.error_code </summary>
public enum enumSponsorChainMissionFailReason : byte
{
    NOT_FOUND_SID = 1,
    NOT_ALL_CLEAR = 2,
    ALREADY_GET = 3,
}

/// <summary> CS_Gacha.type: 0은 다이아, 1은 일반 가챠티켓(튜토리얼), 2는 고급 가챠티켓, 3은 초고급 가챠티켓, then the free/mileage/friend draws </summary>
public enum CS_GachaType
{
    /// <summary>
    /// The underlying type is int, unlike the byte-based reason enums above. No member has the
    /// value 1 or 3, so either value cast to this type prints as a number.
    /// </summary>
    REAL = 0,
    SPECIAL = 2,
    FREERARE = 4,
    SAVERARE = 5,
    FRIEND = 6,
    FREEFRIEND = 7,
}
