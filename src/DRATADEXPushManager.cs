using UnityEngine;

public class DRATADEXPushManager : SingletonBehaviour<DRATADEXPushManager>
{    
    public const int PUSH_ID_FULL_STAMINA = 1;

    public DRATADEXPushPlugin PushPlugin { get; private set; }

	/// <summary>
	/// Start creates the plugin, so OnOff and GetOnOffState must not be called before it runs.
	/// </summary>
	void Start()
    {
        PushPlugin = gameObject.AddComponent<DRATADEXPushPlugin>();
        PushPlugin.createPlugin();

		///
		/// 로그 출력 설정
		///
		PushPlugin.setLogged(false);
		///
		/// 각각의 Push 명령에 대하여 StartActivity 할때,
		/// 실행 중인 App 이 foreground 상태라면, 
		/// Activity 실행 여부에 대한 세팅
		///
		PushPlugin.setOperationLocalPushOnRunning(false);
	   	PushPlugin.setOperationGCMPushOnRunning(false);
    }

    public void OnOff(bool flag)
    {
		if (flag == true)
		{
        	PushPlugin.setPush(DRATADEXPushPlugin.USER_TRUE);
		}
		else
		{
			PushPlugin.setPush(DRATADEXPushPlugin.USER_FALSE);
		}
    }

    public bool GetOnOffState()
    {
       	var state = PushPlugin.getPush();
        // States 1 and 3 count as on, whether set by default or by the user. States 0 and 2 count
        // as off.
        return (state == DRATADEXPushPlugin.DEFAULT_TRUE || state == DRATADEXPushPlugin.USER_TRUE);
    }
}
