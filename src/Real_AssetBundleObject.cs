/*
 * Holds plain data for texture bundle loading: a pending bundle with its file name, a White flag
 * and a list of objects waiting on it, and a wrapper pairing a loaded AssetBundle with its name.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaitTextureAssetBundleObject
{
	public string						FileName = null ;
	public bool							White = false ;
	
	public List<WaitTextureAssetBundleChildObject>	WaitList = new List<WaitTextureAssetBundleChildObject> ();
	
	public WaitTextureAssetBundleObject ( string filename , bool _White )
	{
		FileName			= filename ;
		White				= _White ;
	}
}

public class WaitTextureAssetBundleChildObject
{
	public GameObject					WaitObject	= null ;
	public bool							White		= false ;
	
	public WaitTextureAssetBundleChildObject ( GameObject Obj , bool _White )
	{
		WaitObject		= Obj ;
		White			= _White ;
	}
}

public class AssetBundleBase
{
    private UnityEngine.AssetBundle thisAssetBundle;
	private string						bundleName;
	
	public UnityEngine.AssetBundle ThisAssetBundle
	{
		get
		{
			return thisAssetBundle ;
		}
		set
		{
			thisAssetBundle = value ;
		}
	}
	
	
	public string BundleName
	{
		get
		{
			return bundleName;
		}
		set
		{
			bundleName = value ;
		}
	}
	
	public void Unload ()
	{
		// Passing true also unloads objects already loaded from the bundle; thisAssetBundle must
		// be set first.
		thisAssetBundle.Unload(true) ;
	}
}
