using UnityEngine;

/// <summary>
/// 오퍼월 매니져
/// OfferwallManager
/// </summary>
public class DRATADEXOfferwallManager : SingletonBehaviour<DRATADEXOfferwallManager>
{
	/// <summary>
	/// The offerwall callback.
	/// </summary>
	private class OfferwallCallback : DRATADEXOfferwallCallback
	{
		/// <summary>
		/// on offerwall call back.
		/// </summary>
		/// Error
		/// OFFERWALL_OPEN				-11		| 오퍼월 창이 정상 Open 되었습니다.					
		/// OFFERWALL_CLOSE				-12		| 오퍼월 창이 정상 Close 되었습니다. 
		/// OFFERWALL_NETWORK_DISCONNECT	-13		| 유저에게 재시도(Retry)를 요청합니다.
		/// 
		/// <param name="result">Result.</param>
		public void onOfferwallCallback(int result)
		{
			// Case labels must be compile-time constants, so these plugin fields are const values.
			// Any other result goes to default.
			switch (result)
			{
				case DRATADEXOfferwallPlugin.OFFERWALL_OPEN:
                     Singleton<LogMsgBoxManager>.Instance.AddLog("onOfferwallCallback result : OFFERWALL_OPEN " + result, false);
                    break;
				case DRATADEXOfferwallPlugin.OFFERWALL_CLOSE:
                     Singleton<LogMsgBoxManager>.Instance.AddLog("onOfferwallCallback result : OFFERWALL_CLOSE " + result, false);
					break;
				case DRATADEXOfferwallPlugin.OFFERWALL_NETWORK_DISCONNECT:
					Singleton<LogMsgBoxManager>.Instance.AddLog("onOfferwallCallback result : OFFERWALL_NETWORK_DISCONNECT " + result, false);
					break;
				default:
                    Singleton<LogMsgBoxManager>.Instance.AddLog("onOfferwallCallback result : error " + result, false);
					break;
			}
		}
	}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="DRATADEXOfferwallManager"/> class.
	/// </summary>
	public DRATADEXOfferwallManager(): base()
	{
	}

	/// <summary>
	/// 오퍼월 플러그인 객체
	/// </summary>
	/// <value>The offerwall plugin.</value>
	public DRATADEXOfferwallPlugin OfferwallPlugin
	{
		get;
		private set;
	}
	
	/// <summary>
	/// 오퍼월 콜백 객체
	/// </summary>
	/// <value>The offerwall cb.</value>
	private OfferwallCallback OfferwallCb
	{
		get;
		set;
	}
	
	/// <summary>
	/// 초기화.
	/// </summary>	
	/// <!--KOREAN-->
	/// <par>설  명 : 초기화</par>
	public override void Init()
	{
		// A set plugin marks Init as done, so repeat calls are ignored.
		if (OfferwallPlugin != null)
		{
			return;
		}

		// Created first because initialize takes the callback directly, with no separate setter
		// call.
		OfferwallCb = new OfferwallCallback();
		OfferwallPlugin = gameObject.AddComponent<DRATADEXOfferwallPlugin>();
		OfferwallPlugin.createPlugin();
		OfferwallPlugin.setLogged(false);

		// The UID is read once, here.
		OfferwallPlugin.initialize(SingletonBehaviour<DRATADEXHubManager>.Instance.UID, false, OfferwallCb);

	}

	private void OnApplicationPause(bool isPause) 
	{ 
		// OfferwallPlugin is null until Init, so pause events before then are ignored.
		if (OfferwallPlugin == null)
            {
                return;
            }
            
			if(isPause) 
			{
				OfferwallPlugin.onActivityPaused();
			} 
			else 
			{
			OfferwallPlugin.onActivityResumed();
		}

	}
}
