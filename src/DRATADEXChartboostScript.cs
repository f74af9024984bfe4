/*
 * Demo screen for the ad plugin. Start creates its own plugin, logs its version, installs it and
 * names "Main Camera" as the callback target, so events reach ChartboostCallback only when this
 * component is on a GameObject with that name. OnGUI draws four stacked buttons plus a text area.
 * The message in it is set by button presses and by native callbacks.
 */
using UnityEngine;
using System;

public class DRATADEXChartboostScript : MonoBehaviour {

	private DRATADEXChartboostPlugin chartboost;
	
	/// <summary>
	/// Layout in pixels: the text area starts at startPosY, and button rows follow it with an
	/// offsetY gap.
	/// </summary>
	private int startPosY = 100;
	private int offsetY = 10;
	
	private int height = 100;
	private int width = 320;
	
	private string message = "Enable Chartboost!";
	private bool isEnable = true;
	
	void Start () 
	{
		chartboost = new DRATADEXChartboostPlugin ();
		chartboost.setLog (true);
		Debug.Log ("ver : " + chartboost.getVersion ());
		chartboost.install("YOUR_CHARTBOOST_APP_ID" ,"YOUR_CHARTBOOST_APP_SIGNATURE" );
		chartboost.setNotifier("Main Camera" ,"ChartboostCallback");
	}
	
	private void OnApplicationPause (bool isPause) 
	{
		Debug.Log ("isPause : " + isPause);
		if(isPause)
		{
			chartboost.pause ();
		}
		else
		{
			chartboost.resume ();
		}
	}
	
	void Update () 
	{

	}

	/// <summary>
	/// Row i starts at 100 + 100·i + 10, so rows 1–4 start at 210, 310, 410 and 510.
	/// </summary>
	private int computePosY(int i)
	{
		return startPosY + height * i + offsetY;
	}

	void OnGUI()
	{
		// Counting starts at 1 because row 0 is taken by the text area, which spans 100–200.
		int i = 1;
		int v = 0;
		
		v = computePosY (i++);
		if (GUI.Button (new Rect(200, v, width, height), "Enable or Disable")) 
		{
			// Flips the local flag and sends the new value to the native side, so the two stay in
			// step.
			isEnable = !isEnable;
			chartboost.setEnable(isEnable);
			if(isEnable)
			{
				message = "Enable";
			}
			else
			{
				message = "Disable";
			}
		}
		
		v = computePosY (i++);
		if (GUI.Button (new Rect(200, v, width, height), "Load Chartboost")) 
		{
			message = "Load Chartboost";
			chartboost.loadInterstitial();
		}
		
		v = computePosY (i++);
		if (GUI.Button (new Rect(200, v, width, height), "Show Chartboost")) 
		{
			message = "Show Chartboost";
			chartboost.showInterstitial();
		}
		
		v = computePosY (i++);
		if (GUI.Button (new Rect(200, v, width, height), "Exit")) 
		{
			Application.Quit();
		}
		
		GUI.TextArea (new Rect (200, startPosY, width, height), message);
	}
	
	private void ChartboostCallback(string callbackMsg) {
		
		// Convert.ToInt32 throws on non-numeric text. An unknown code keeps the previous message.
		int code = Convert.ToInt32(callbackMsg);
		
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
