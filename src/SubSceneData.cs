/*
 * Data holders for sub scene loading: SubSceneData describes a sub scene by id, name, component
 * type and async flag. SubSceneLoadData carries the parent transform and the object to hide, both
 * of which SubScene.Awake reads.
 */
using System;
using UnityEngine;

public class SubSceneData
{
    public SubSceneData(eSUBSCENE subScene, string name, Type subSceneType, bool isAsync = false)
    {
        eSubScene = subScene;
        Name = name;
        SubSceneType = subSceneType;
        IsAsync = isAsync;
    }

    public eSUBSCENE eSubScene { get; private set; }
    public string Name { get; private set; }
    public Type SubSceneType { get; private set; }
    public bool IsAsync { get; private set; }
}

public class SubSceneLoadData
{
    public SubSceneLoadData(Transform parent, GameObject hideSceneObj)
    {
        SetData(parent, hideSceneObj);
    }

    public Transform Parent { get; private set; }
    public GameObject HideSceneObj { get; private set; }

    /// <summary>
    /// Replaces both values, so one instance can be reused for another load.
    /// </summary>
    public void SetData(Transform parent, GameObject hideSceneObj)
    {
        Parent = parent;
        HideSceneObj = hideSceneObj;
    }
}
