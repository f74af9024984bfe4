/*
 * Owns the single PlayerAsset; its currency, stamina, spirit, globe, level and experience setters
 * notify each registered PlayerAssetUpdater, and Gold and Cash also write the asset to XML when
 * the network manager is not active. FixedUpdate counts down display timers in milliseconds for
 * stamina, spirit and globes and, when one reaches zero below its cap, adds one point and restarts
 * the timer with the refill period. Setting the stamina timer also schedules or cancels local push
 * 1, and expired buffs are pruned before the main menu's buff list is refreshed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System;
using System.Linq;

/// <summary>
/// Pairs a buff definition with the moment it stops applying; FixedUpdate and UpdateBuffItem
/// compare EndTime with DateTime.Now.
/// </summary>
public class BasicBuffInfo
{
	public BasicBuffInfo()
	{
		
	}
	
	public BasicBuff BuffInfo{get;set;}
	public System.DateTime EndTime{get;set;}
}

public class PlayerAssetManager : SingletonBehaviour<PlayerAssetManager>
{
	private HashSet<PlayerAssetUpdater> m_Updaters = new HashSet<PlayerAssetUpdater>();
    public List<BasicBuffInfo> BuffList = new List<BasicBuffInfo>();
	PlayerAsset m_Asset = new PlayerAsset();
	/// <summary>
	/// Refill periods are in milliseconds: 300000 is 5 minutes per stamina point, 180000 is 3
	/// minutes per spirit point, 1800000 is 30 minutes per globe.
	/// </summary>
	public const int c_nSTRefillTime = 300000;
	public const int c_nBPRefillTime = 180000;
	public const int c_nGlobeRefillTime = 1800000;
	public const int c_nMaxGlobe = 4;
	
	private PlayerAssetManager(){}

    public float ShowRemainSPTime { get; set; }
    public float ShowRemainSTTime { get; set; }
    public float ShowRemainGlobeTime { get; set; }

	public Int64 Gold 
	{ 
		get { return m_Asset.Gold; } 
		set 
		{ 
			m_Asset.Gold = value;			
			UpdateUpdater(); 
			Save(); 			
		} 
	}
	
	public Int64 Cash 
	{ 
		get { return m_Asset.Cash; } 
		set 
		{
			m_Asset.Cash = value;

			UpdateUpdater(); 
			Save();
		} 
	}
	
	public Int64 GP 
	{ 
		get { return m_Asset.GP; } 
		set 
		{ 
			m_Asset.GP = value; UpdateUpdater(); 
		} 
	}
	
	public Int64 FP 
	{ 
		get { return m_Asset.FP; } 
		set 
		{
			m_Asset.FP = value; 
			UpdateUpdater(); 
		} 
	}
	
	public int GachaTicket 
	{ 
		get { return m_Asset.GachaTicket; } 
		set 
		{ 
			m_Asset.GachaTicket = value; 
			UpdateUpdater(); 
		} 
	}

	public string NickName
	{
		get { return Util.GetStringTrimNull(m_Asset.NickName, 0, 0); }
	}

	public int ST
	{
		get { return m_Asset.Stamina;}
		set
		{
			m_Asset.Stamina = value;
			// Values at or above MaxStamina are clamped to it, and the stamina push is cancelled
			// because nothing is left to refill.
			if( m_Asset.Stamina >= m_Asset.MaxStamina)
			{
				m_Asset.Stamina = m_Asset.MaxStamina;
				DRATADEXPushManager.Instance.PushPlugin.unRegisterLocalpush(1); 
			}
			UpdateUpdater();
		}
	}
	
	public int BP
	{
		get { return m_Asset.Spirit;}
		set
		{
			m_Asset.Spirit = value;
			if(m_Asset.Spirit >= m_Asset.MaxSpirit) 
			{
				m_Asset.Spirit = m_Asset.MaxSpirit;
			}
			UpdateUpdater();
		}
	}
	
	public int Globe
	{
		get { return m_Asset.Globe; }
		set
		{
			m_Asset.Globe = value;
			if(m_Asset.Globe >= c_nMaxGlobe)
			{
				m_Asset.Globe = c_nMaxGlobe;
			}
			UpdateUpdater();
		}
	}
	
	public ushort Level 
	{ 
		get { return m_Asset.HomeLv; } 
		set 
		{ 
			m_Asset.HomeLv = value; 
			UpdateUpdater ();
		} 
	}

	public uint Exp 
	{ 
		get { return m_Asset.HomeExp; } 
		set { m_Asset.HomeExp = value; UpdateUpdater (); } 
	}

    public BasicBuffInfo GetBasicBuffInfo (int buffid)
    {
        foreach(BasicBuffInfo buffInfo in BuffList)
        {
			BasicBuff buff = buffInfo.BuffInfo;
            if (buff.buff_id == buffid)
                return buffInfo;
        }

        return null;
    }

	int nSP_RemainRefill_Time;
	public int SP_RemainRefill_Time
	{
		get {return nSP_RemainRefill_Time;}
		set
		{
			// The display countdown is reset on every assignment, even when the stored value does
			// not change.
			ShowRemainSPTime = value;
			if( nSP_RemainRefill_Time != value )
			{
				nSP_RemainRefill_Time = value;
			}
		}
	}

	int nST_RemainRefill_Time;
	public int ST_RemainRefill_Time
	{
		get {return nST_RemainRefill_Time;}
		set
		{
			ShowRemainSTTime = value;
			if( nST_RemainRefill_Time != value )
			{
				nST_RemainRefill_Time = value;
			}

			if(ST < AssetInfo.MaxStamina
				&& Singleton<OptionManager>.Instance.PushOn == true)
			{ // 회복되지 않은 스테미나 충전
				// Seconds until full: what is left of the current point plus a full period for
				// each remaining point. Example: 10 of 20 with 120000 ms left gives (120000 + 9 ×
				// 300000) / 1000 = 2820 seconds.
				long remainST = (nST_RemainRefill_Time+ (AssetInfo.MaxStamina-ST-1)*c_nSTRefillTime)/1000;
				DateTime leftTime = DateTime.Now.AddSeconds(remainST);

				// Pushes only when more than 30 minutes remain and the expected fill time falls at
				// 8 o'clock or later in the day; otherwise any pending push is cancelled.
				if( remainST > 1800 && leftTime.Hour >= 8)
				{ // 30분이 남아있는내에 푸시가 가도되면 , 새벽시간은 푸시X
					DRATADEXPushManager.Instance.PushPlugin.registerLocalpush(1, 
					                                                     DBManager.Instance.GetText("ui_pushmessage_title"), 
					                                                     DBManager.Instance.GetText("ui_pushmessage_stamina"), 
					                                                     string.Empty, 
					                                                     "bar", //cancel_button_text 취소버튼 텍스트, iOS Only
					                                                     "app_icon",//header_icon_ios 노티바 아이콘 이름 iOS Only
					                                                     string.Empty,//header_icon_android 노티바 아이콘 이름 Android Only
					                                                     "app", 
					                                                     remainST); // in seconds
				}
				else
				{
					DRATADEXPushManager.Instance.PushPlugin.unRegisterLocalpush(1); 
				}
			}
			else
			{ // 풀전이거나 푸시허용이 사용중이 아니면 
				DRATADEXPushManager.Instance.PushPlugin.unRegisterLocalpush(1); 
			}
		}	
	}

	int nGlobe_RemainRefill_Time;
	public int Globe_RemainRefill_Time
	{
		get {return nGlobe_RemainRefill_Time;}
		set
		{
			ShowRemainGlobeTime = value;
			if( nGlobe_RemainRefill_Time != value )
			{
				nGlobe_RemainRefill_Time = value;
			}
		}
	}

	public PlayerAsset AssetInfo
	{
		get { return m_Asset; }
	}
	
	// 아래는 HomeLevelUpPopup에서만 사용되는 변수
	public int EarnedExp{get;set;}	// 경험치 : 게이지 줄어드는 연출이 끝나고 업데이트해줌. (fillAmountTo?(curVal/MaxVal)_EX : fillAmount?(curVal/MaxVal))
	public Int64 EffectGold{get;set;}		// 골드	: 레벨업 연출이 끝나고 업데이트해줌
	public UInt16 EffectHomeLv{get;set;}	// 레벨	: 바로 업데이트 해줌
	public UInt32 EffectHomeExp{get;set;}	// 경험치 : 바로 업데이트 해줌
	
	void FixedUpdate()
    {
		// Inside FixedUpdate, Time.deltaTime is the fixed step, so each countdown drops by that
		// step in milliseconds per call.
		ShowRemainSTTime -=  Time.deltaTime*1000.0f;
		ShowRemainSPTime -=  Time.deltaTime*1000.0f; 
		ShowRemainGlobeTime -=  Time.deltaTime*1000.0f; 

		if (ST != AssetInfo.MaxStamina && ShowRemainSTTime <= 0)
        {
            RefreshST ();
        }

		if(BP != AssetInfo.MaxSpirit && ShowRemainSPTime <= 0)
		{
			RefreshLP();
		}
		
		if(Globe != c_nMaxGlobe && ShowRemainGlobeTime <= 0)
		{
			RefreshGlobe();
		}

        foreach (BasicBuffInfo buff in BuffList)
        {
            if (DateTime.Now > buff.EndTime)
            {
                UpdateBuffItem();
				// UpdateBuffItem removes from BuffList, and continuing a foreach over a modified
				// List throws, so the loop stops at the first expired buff; UpdateBuffItem itself
				// clears all expired ones.
				break;
            }
        }
	}

	public void RegisterUpdater(PlayerAssetUpdater updater)
	{
		// Duplicates are ignored, so each updater is notified once per change.
		if(m_Updaters.Contains(updater) == false)
		{
			m_Updaters.Add(updater);
		}
	}
	
	public void DeregisterUpdater(PlayerAssetUpdater updater)
	{
		if(m_Updaters.Contains(updater) == true)
		{
			m_Updaters.Remove(updater);
		}
	}
	
	void UpdateUpdater()
	{
		foreach(var item in m_Updaters)
		{
			item.UpdateData();
		}
	}
	
	public void Load()
	{ // 로그인으로 수정됨
		if( NetworkManager.Instance.IsActivated ) return ;
	}
	
	public void Save()
	{
		// Saving is skipped while the network manager is active; otherwise the XML file goes into
		// a Save folder created on demand under the persistent data path.
		if( NetworkManager.Instance.IsActivated ) return ;
		string saveDirPath = Application.persistentDataPath+ "/Save";
		if(Directory.Exists(saveDirPath) == false) {
			Directory.CreateDirectory(saveDirPath);
		}

		using(TextWriter writer = new StreamWriter(saveDirPath + "/PlayerAsset.xml")) {
			XmlSerializer serializer = new XmlSerializer(typeof(PlayerAsset));
			serializer.Serialize(writer, m_Asset);
		}
	}

	void RefreshLP()
	{
		Debug.Log ("Call RefreshLP");
		// The increment goes through the BP setter, which clamps and notifies updaters; the timer
		// then restarts, or drops to 0 once the cap is reached.
		BP ++;
		if(BP >= AssetInfo.MaxSpirit)
		{
			BP = AssetInfo.MaxSpirit;
			SP_RemainRefill_Time = 0;
		}
		else
		{
			SP_RemainRefill_Time = c_nBPRefillTime;
		}
	}

	void RefreshST()
	{
		Debug.Log ("Call RefreshST");
		// ST is raised before the timer is set so the push calculation in ST_RemainRefill_Time
		// sees the new stamina.
		ST ++;
		if(ST >= AssetInfo.MaxStamina)
		{
			ST = AssetInfo.MaxStamina;
			ST_RemainRefill_Time = 0;
		}
		else
		{
			ST_RemainRefill_Time = c_nSTRefillTime;
		}
	}
	
	void RefreshGlobe()
	{
		Debug.Log ("Call RefreshGlobe");
		Globe ++;
		if(Globe >= c_nMaxGlobe)
		{
			Globe = c_nMaxGlobe;
			Globe_RemainRefill_Time = 0;
		}
		else
		{
			Globe_RemainRefill_Time = c_nGlobeRefillTime;
		}
	}

    public void UpdateBuffItem()
    {
        for (int scanIndex = 0; scanIndex < BuffList.Count;)
        {
			// The index advances only when nothing is removed, because removal shifts the next
			// buff into the current slot.
			BasicBuffInfo buff = BuffList.ElementAt(scanIndex);
            if (DateTime.Now > buff.EndTime)
            {
                BuffList.Remove(buff);
            }
            else
            {
                ++scanIndex;
            }
        }

        // Expired buffs are removed in every scene, but the menu list is refreshed only outside
        // battle and when the main menu and its buff list object exist.
        if ( LoadSceneManager.Instance.eLoadScene == eSCENE.BATTLE)
        {
            return;
        }

        if (MenuMain.instance == null || MenuMain.instance.BuffItemListObject == null)
        {
            return;
        }

        var comp = MenuMain.instance.BuffItemListObject.GetComponent<CMainBuffItemList>();
        comp.UpdateMainBuffItemList();
    }
}
