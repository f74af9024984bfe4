/*
 * Holds game-wide constants and one persistent Global object. The instance property finds a Global
 * in the scene, or else creates a GameObject named Global that carries one. It calls init on that
 * first lookup and caches the result. Awake keeps the object through scene loads, and
 * OnApplicationQuit drops the cached reference.
 */
using UnityEngine;

public class Global : MonoBehaviour
{
	public const int MAX_LINE_CARD = 4; 

	/// <summary>
	/// These are products of 60, e.g. 90 * 60 = 5400, 30 * 60 = 1800 and 20 * 60 = 1200.
	/// </summary>
	public const int MAX_TIME = 90 * 60;
	public const int DEFAULT_TIME = 30 * 60;
	public const int PASS_TIME = 20 * 60;

	public const int MAX_STAMINA = 100;
	public const int MIN_STAMINA = 80;
	public const int RECOVERY_STAMINA = 5;

	public const int DEFAULT_MAIN_STAMINA = 20;
	public const int BACKUP_MAX = 10;
	public const int BACKUP_MIN = 5;
	public const int BACKUP_STAMINA = 15;
	public const int SUPPORT_MAX = 40;

	public const int SUPPORT_STAMINA = 20;
	public const int BATTLE_FAIL_STAMINA = 20;
	public const int GOALKEEPER_STAMINA = 40;
	public const int AWAKE_STUN_STAMINA = 30;

	public const int SOLO_STRATEGY_POWER = 2;
	public const int SOLO_STRATEGY_STAMINA = 20;

	public const int TEAM_STRATEGY_TEC = 2;
	public const int TEAM_STRATEGY_STAMINA = 20;

	public const int TEAM_MAX_COUNT = 5;

	public const int SWF_PLAYING_MIN_RARITY = 5;
	public const int NEED_WARNING_MIN_RARITY = 4;

	public const int TRADE_MEDIUM_LOW_RARITY  = 13901;
	public const int TRADE_MEDIUM_HIGH_RARITY = 23901;
	public const int TRADABLE_MAX_RARITY = 6;

	public const int LIMITBREAK_MEDIUM_LOW_RARITY  = 10901;
	public const int LIMITBREAK_MEDIUM_HIGH_RARITY = 20901;
	public const ushort PLUS_MAX_COUNT = 30;

	public const byte MAX_SPECIALIZE_LV = 5;

	public const int MAX_FP = 10000;

	public const int COST_INVEN_EXPANSION = 10;

	public const int CHAR_SOUND_COUNT_BATTLE = 3; //전투 돌입시
	public const int CHAR_SOUND_COUNT_WIN = 3;
	public const int CHAR_SOUND_COUNT_LOSE = 2;
	public const int CHAR_SOUND_COUNT_SKILL = 2;
	public const int CHAR_SOUND_COUNT_IDLE = 3;
	public const int CHAR_SOUND_COUNT_READY = 3;
	public const int CHAR_SOUND_COUNT_ACTION = 3;

	public const int MAIN_CHAR_NUM_MALE = 10101;
	public const int MAIN_CHAR_NUM_FEMALE = 10201;

	public string nextScene;

	static Global _instance=null;
	
	public static Global instance{
		get{
			//if instance variable is null, find the instance in the scene 
			if (_instance== null){
				// The lookup runs only while nothing is cached, so later calls return the stored
				// reference without searching.
				_instance = FindObjectOfType(typeof(Global)) as Global;
				
				//if instance doesn't exist in the scene, then create a new game object and add the AppState component
				if(_instance == null) {
					GameObject appStateObj = new GameObject("Global");
					_instance = appStateObj.AddComponent(typeof(Global)) as Global;
				}
				
				// Unity's object truth test, which is false for a missing or destroyed object.
				if (_instance)
				{
					_instance.init();
				}
			}
			return _instance;
		}
	}
	
	

	void init(){
	}

	void OnApplicationQuit()
	{
		// Drops the cached reference, so any later access looks the object up again.
		_instance = null;
	}

	// Use this for initialization
	void Awake () {
		// Keeps this object alive through scene loads, so the cached instance stays valid.
		DontDestroyOnLoad(this);
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
