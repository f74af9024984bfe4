/*
 * Abstract contract for the ad plugin. It defines the event codes and the calls that every
 * platform implementation must provide.
 */
using UnityEngine;



public abstract class DRATADEXChartboostPluginInterface
{
	/// <summary>
	/// These are the numbers that the callbacks convert from the native message text and match in
	/// their switch.
	/// </summary>
	public const int CB_REQUEST = 0;
	public const int CB_CANCEL_SUCCESS = 1;
	public const int CB_CANCEL_FAILED = 2;
	public const int CB_LOAD_SUCCESS = 3;
	public const int CB_LOAD_FAILED = 4;
	public const int CB_CLOSE = 5;
	public const int CB_CLICK = 6;


	public abstract int getVersion();
	
	public abstract void setLog(bool isLog);
	
	public abstract void setEnable(bool isEnable);
	
	public abstract void setNotifier(string unityObjName, string unityFuncName);
	
	public abstract void install(string appID, string appSignature);
	
	public abstract void loadInterstitial();
	
	public abstract void showInterstitial();

	public abstract void pause();

	public abstract void resume();
}
