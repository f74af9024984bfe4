/*
 * Singleton that starts the native ad plugin. Start creates the plugin, installs it with the app
 * ID and signature, and registers this GameObject's name and the ChartboostCallback method, so the
 * native side can send back event codes as text. Pause and resume events are passed on to the
 * plugin, and each callback is logged along with its code name.
 */
using UnityEngine;
using System;

public class DRATADEXChartboostManager : SingletonBehaviour<DRATADEXChartboostManager>
{

	private DRATADEXChartboostManager(){}

	public DRATADEXChartboostPlugin ChartboostPlugin{get;private set;}

	private void Start () 
	{
		ChartboostPlugin = new DRATADEXChartboostPlugin ();
		ChartboostPlugin.install("YOUR_CHARTBOOST_APP_ID" ,"YOUR_CHARTBOOST_APP_SIGNATURE" );
		// The function name passed here must match the callback method below.
		ChartboostPlugin.setNotifier(gameObject.name ,"ChartboostCallback");
	}
	
	private void OnApplicationPause (bool isPause) 
	{
		// OnApplicationPause can arrive before Start has created the plugin, so a null plugin is
		// skipped.
		if (ChartboostPlugin == null) {
				return;
		}
				
		Debug.Log ("ChartboostPlugin is Pause : " + isPause);

		if (isPause) {
			ChartboostPlugin.pause ();
		} else {
			ChartboostPlugin.resume ();
		}
	}
	
	private void ChartboostCallback(string callbackMsg) {
		
		// Convert.ToInt32 throws FormatException on non-numeric text. A code outside 0–6 leaves
		// message empty.
		int code = Convert.ToInt32(callbackMsg);
		string message = string.Empty;
		
		switch (code) {
		case DRATADEXChartboostPlugin.CB_REQUEST :
			message = "CB_REQUEST";
			break;
		case DRATADEXChartboostPlugin.CB_CANCEL_SUCCESS :
			message = "CB_CANCEL_SUCCESS";
			break;
		case DRATADEXChartboostPlugin.CB_CANCEL_FAILED :
			message = "CB_CANCEL_FAILED";
			break;
		case DRATADEXChartboostPlugin.CB_LOAD_SUCCESS :
			message = "CB_LOAD_SUCCESS";
			break;
		case DRATADEXChartboostPlugin.CB_LOAD_FAILED :
			message = "CB_LOAD_FAILED";
			break;
		case DRATADEXChartboostPlugin.CB_CLOSE :
			message = "CB_CLOSE";
			break;
		case DRATADEXChartboostPlugin.CB_CLICK :
			message = "CB_CLICK";
			break;
		}
		
		Debug.Log ("ChartboostCallback : " +  code);
		Debug.Log ("ChartboostCallback message : " +  message);
		
	}
}
