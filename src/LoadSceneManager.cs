/*
 * Maps scene enum values to scene names and starts a scene change by recording the target scene,
 * then loading the level named "loading". The target stays in eLoadScene, so GetCurLoadSceneName
 * can later report which registered scene was requested. Before leaving, an unfinished tutorial is
 * hidden and detached from its NGUI anchor, and singleton children are detached from their parent.
 */
using System.Collections.Generic;

using UnityEngine;


public class SceneData
{
	public eSCENE		eScene;
	public string		Name;
	public SceneData(eSCENE scene , string name)
	{
		eScene = scene;
		Name = name;
	}
}
public class LoadSceneManager : SingletonBehaviour<LoadSceneManager>
{
	public Dictionary< eSCENE, SceneData >	SceneDataDic;
	public eSCENE								eLoadScene;
	public LoadSceneManager()
	{
		// LOGIN is the target until the first LoadScene call.
		eLoadScene = eSCENE.LOGIN;
		SceneDataDic = new Dictionary<eSCENE, SceneData>();

		SceneDataDic.Add(eSCENE.LOGIN,new SceneData(eSCENE.LOGIN,"Login"));
		SceneDataDic.Add(eSCENE.MAIN,new SceneData(eSCENE.MAIN,"main"));
		SceneDataDic.Add(eSCENE.BATTLE,new SceneData(eSCENE.BATTLE,"Battle"));
	}

	public void LoadScene(eSCENE Scene)
	{
        eLoadScene = Scene;

        // The tutorial is touched only when an instance exists and it has not ended.
        if (TutorialManager.CreateInstance) {
            if (TutorialManager.EndTutorial == false) {                
                TutorialManager.Instance.GetCurState().ShowState(false);
                TutorialManager.Instance.SetActiveCurrentObject(false);
                TutorialManager.Instance.DetachNGUIAnchor();
            }
        }
        SingletonBehaviourChildList.DetachParent();
        Application.LoadLevel("loading");        
	}

	public string GetCurLoadSceneName()
	{
		SceneData Data = null;
		if ( SceneDataDic.TryGetValue( eLoadScene, out Data ) == true )
		{
			return Data.Name;
		}
		// Any enum value other than the three registered scenes yields an empty string.
		return string.Empty;
	}

	public string GetLoadSceneName( eSCENE Scene )
	{
		SceneData Data = null;
		if ( SceneDataDic.TryGetValue( Scene, out Data ) == true )
		{
			return Data.Name;
		}
		return string.Empty;
	}
}
