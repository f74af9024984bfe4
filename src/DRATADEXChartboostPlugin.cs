/*
 * Android bridge for the ad interface. The constructor takes the current activity from UnityPlayer
 * and builds the Java plugin object around it. Every other method forwards to the Java method of
 * the same name through AndroidJavaObject.Call, so each name string must match a method on that
 * Java class.
 */
using UnityEngine;

public class DRATADEXChartboostPlugin : DRATADEXChartboostPluginInterface 
{
	private AndroidJavaObject chartboost;
	
	public DRATADEXChartboostPlugin()
	{
		Debug.Log("DRATADEXChartboostPlugin()");
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		// The Java class name must resolve at run time, or construction fails and no plugin object
		// exists.
		chartboost  = new AndroidJavaObject("com.galrarex.cpi.chartboost.plugin.ChartboostUnityPlugin",currentActivity);
	}

	public override int getVersion()
	{
		// Call<int> expects the Java method to return an int.
		return chartboost.Call<int>("getVersion");
	}

	public override void setLog(bool isLog)
	{
		chartboost.Call("setLog", isLog);
	}

	public override void setEnable(bool isEnable)
	{
		chartboost.Call("setEnable", isEnable);
	}
	
	public override void setNotifier(string unityObjName, string unityFuncName)
	{
		chartboost.Call("setNotifier", unityObjName ,unityFuncName);
	}

	public override void install(string appID, string appSignature)
	{
		chartboost.Call("install", appID, appSignature);
	}

	public override void loadInterstitial()
	{
		 chartboost.Call("loadInterstitial");
	}

	public override void showInterstitial()
	{
		chartboost.Call("showInterstitial");
	}
	
	public override void pause()
	{
		chartboost.Call("pause");
	}
	
	public override void resume()
	{
		chartboost.Call("resume");
	}
}
